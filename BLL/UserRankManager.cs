/*
 * Forwards user-rank listing, lookup, default-rank lookup, insert, edit and delete to
 * UserRankService. Most methods hold the new service in a local named dal, while
 * GetDefaultUserRank and ModifyUserRank call it inline; both forms behave the same, with no state
 * kept. The file imports only System.Data and DAL and names the model type in full as
 * Models.UserRank.
 */
using System.Data;
using DAL;

namespace BLL
{
    public class UserRankManager
    {
        #region 获取所有用户级
        /// <summary>
        /// 获取所有用户级
        /// </summary>
        /// <returns>返回所有用户级</returns>
        public DataTable GetAllUserRank()
        {
            // Takes no arguments and returns the whole table the service gives.
            UserRankService dal = new UserRankService();
            return dal.GetAllUserRank();
        }
        #endregion
        #region 根据编号获取用户级
        /// <summary>
        /// 根据编号获取用户级
        /// </summary>
        /// <param name="id">表中的编号</param>
        /// <returns>返回指定的一条记录</returns>
        public DataTable GetUserRankById(int id)
        {
            UserRankService dal = new UserRankService();
            return dal.GetUserRankById(id);
        }
        #endregion

        #region 获取最低级的会员
        /// <summary>
        /// 获取最低级的会员
        /// </summary>
        /// <returns>返回最低级的会员</returns>
        public DataTable GetDefaultUserRank()
        {
            // Creates and uses the service in one expression; the instance is dropped as soon as
            // the call returns.
            return new UserRankService().GetDefaultUserRank();
        }
        #endregion

        #region 添加用户级
        /// <summary>
        /// 添加用户级
        /// </summary>
        /// <param name="userRank">传入用户级的实体类</param>
        /// <returns>添加成功返回true，否则返回fase</returns>
        public bool AddUserRank(Models.UserRank userRank)
        {
            UserRankService dal = new UserRankService();
            return dal.AddUserRank(userRank);
        }
        #endregion

        #region 修改用户级
        /// <summary>
        /// 修改用户级
        /// </summary>
        /// <param name="userRank">传入用户级的实体类</param>
        /// <returns>修改成功返回true，否则返回fase</returns>
        public bool ModifyUserRank(Models.UserRank userRank)
        {
            return new UserRankService().ModifyUserRank(userRank);
        }
        #endregion

        #region 删除用户级
        /// <summary>
        /// 删除用户级
        /// </summary>
        /// <param name="id">表中的编号</param>
        /// <returns>删除成功返回true，否则返回false</returns>
        public bool DeleteUserRank(int id)
        {
            // Deletes by int id; this layer does not check whether any user still holds the rank.
            UserRankService dal = new UserRankService();
            return dal.DeleteUserRank(id);
        }
        #endregion
    }
}
