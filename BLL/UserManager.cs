/*
 * Forwards user-account work to UserService: email listing by language version, login,
 * registration, existence checks, lookups, several narrow profile updates and deletion. Every
 * method constructs its own UserService and returns its result unchanged, so the manager holds no
 * state. One method is also exposed through AjaxPro for calls from client-side script.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class UserManager
    {
        /// <summary>
        /// languageVersion passes straight through; no default is filled in when it is null or
        /// empty.
        /// </summary>
        public DataTable GetAllUserEmailByLanguageVersion(string languageVersion)
        {
            UserService userService = new UserService();
            return userService.GetAllUserEmailByLanguageVersion(languageVersion);
        }

        #region 用户登陆
        /// <summary>
        /// 用户登陆
        /// </summary>
        /// <param name="user">用户实体类</param>
        /// <returns>返回登陆用户的记录集</returns>
        public DataTable UserLogin(User user)
        {
            // Login hands back the service's DataTable, not a yes-or-no result, so the caller
            // works from the table itself.
            UserService userService = new UserService();
            return userService.UserLogin(user);
        }
        #endregion

        #region 用户注册
        /// <summary>
        /// 用户注册
        /// </summary>
        /// <param name="user">用户实体类</param>
        /// <returns>返回注册结果</returns>
        public int UserRegister(User user)
        {
            // UserRegister returns an int, while AddUser below returns bool; the two are separate
            // service methods taking the same User type.
            UserService userService = new UserService();
            return userService.UserRegister(user);
        }
        #endregion

        public bool AddUser(User user)
        {
            UserService userService = new UserService();
            return userService.AddUser(user);
        }
        #region 检测用户是否存在
        /// <summary>
        /// 检测用户是否存在
        /// </summary>
        /// <param name="userName">登陆账号</param>
        /// <returns>存在返回true，否则返回false</returns>
        [AjaxPro.AjaxMethod]
        public bool DetectionUser(object userName)
        {
            // The AjaxPro attribute above lets page script call this method. The object argument
            // is turned into a string with ToString, so a null userName throws a
            // NullReferenceException before the service is reached.
            UserService userService = new UserService();
            return userService.DetectionUser(userName.ToString());
        }
        #endregion

        public DataTable GetUserById(int id)
        {
            UserService userService = new UserService();
            return userService.GetUserById(id);
        }

        /// <summary>
        /// Money and pay points are updated together in one service call from the same User object.
        /// </summary>
        public bool ModifyUserMoneyAndPayPoints(User user)
        {
            UserService userService = new UserService();
            return userService.ModifyUserMoneyAndPayPoints(user);
        }

        /// <summary>
        /// ModifyUser, ModifyUserInfo, ModifyUserLoginInfo, ModifyUserQuestion and ModifyUserPwd
        /// all take a whole User but call different service methods; pick by the update wanted, as
        /// this layer does not choose.
        /// </summary>
        public bool ModifyUser(User user)
        {
            UserService userService = new UserService();
            return userService.ModifyUser(user);
        }

        #region 修改用户信息
        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="user">用户实体类</param>
        /// <returns>修改成功返回true，否则返回false</returns>
        public bool ModifyUserInfo(User user)
        {
            UserService userService = new UserService();
            return userService.ModifyUserInfo(user);
        }
        #endregion

        #region 修改用户登录信息
        /// <summary>
        /// 修改用户登录信息
        /// </summary>
        /// <param name="user">用户实体类</param>
        /// <returns>修改成功返回true，否则返回false</returns>
        public bool ModifyUserLoginInfo(User user)
        {
            UserService userService = new UserService();
            return userService.ModifyUserLoginInfo(user);
        }
        #endregion

        #region 修改用户问题
        /// <summary>
        /// 修改用户问题
        /// </summary>
        /// <param name="user">用户实体类</param>
        /// <returns>修改成功返回true，否则返回false</returns>
        public bool ModifyUserQuestion(User user)
        {
            UserService userService = new UserService();
            return userService.ModifyUserQuestion(user);
        }
        #endregion

        #region 修改用户密码
        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="user">用户实体类</param>
        /// <returns>修改成功返回true，否则返回false</returns>
        public bool ModifyUserPwd(User user)
        {
            UserService userService = new UserService();
            return userService.ModifyUserPwd(user);
        }
        #endregion

        #region 根据编号删除用户
        /// <summary>
        /// 根据编号删除用户
        /// </summary>
        /// <param name="id">表中的编号</param>
        /// <returns>删除成功返回true，否则返回false</returns>
        public bool DeleteUser(int id)
        {
            UserService userService = new UserService();
            return userService.DeleteUser(id);
        }
        #endregion
    }
}
