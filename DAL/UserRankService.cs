/*
 * Reads and maintains member ranks in tb_userRank, each with a name, a points value, a discount
 * and a default flag. Reads and deletes use plain SQL, while adding and modifying go through the
 * stored procedures pro_userRankAdd and pro_userRankModify. Every method runs on
 * SqlConnectionString.conn via SqlHelper and swallows exceptions, so failures come back as an
 * empty DataTable or false.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 会员等级数据库访问类
    /// </summary>
    public class UserRankService
    {
        /// <summary>
        /// 获取所有会员等级
        /// </summary>
        public DataTable GetAllUserRank()
        {
            DataTable dt = new DataTable();
            try
            {
                // Selects only id, name and default flag for listing; points and discount come
                // from GetUserRankById.
                string sql = string.Format("select id,rankName,isDefault from tb_userRank");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 根据Id获取会员等级
        /// </summary>
        /// <param name="id">编号</param>
        public DataTable GetUserRankById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Adds points and discount to the listing columns; an unknown id yields an empty
                // table with these five columns.
                string sql = string.Format("select id,rankName,points,discount,isDefault from tb_userRank where id=@id");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id",id)			
				};
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 获取默认会员等级id
        /// </summary>
        public DataTable GetDefaultUserRank()
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns every rank flagged isDefault=1; nothing here limits the count, so the
                // result may hold no rows or several.
                string sql = string.Format("select id,rankName from tb_userRank where isDefault=1");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 新增会员等级
        /// </summary>
        /// <param name="userRank">会员等级类</param>
        public bool AddUserRank(UserRank userRank)
        {
            bool flag = false;
            try
            {
                // Bound by name to the parameters declared by pro_userRankAdd; the rank's Id is
                // not sent.
                SqlParameter[] parameters = {
					new SqlParameter("@rankName",userRank.RankName),
					new SqlParameter("@points",userRank.Points),
					new SqlParameter("@discount",userRank.Discount),
					new SqlParameter("@isDefault",userRank.IsDefault),
                     new SqlParameter("@languageVersion",userRank.LanguageVersion)
				};
                // The result depends on the affected-row count the procedure reports: any count
                // above zero gives true, and zero or a negative count gives false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_userRankAdd", parameters) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 修改会员等级
        /// </summary>
        /// <param name="userRank">会员等级类</param>
        public bool ModifyUserRank(UserRank userRank)
        {
            bool flag = false;
            try
            {
                // Same values as AddUserRank plus the rank's Id, sent to pro_userRankModify.
                SqlParameter[] parameters = {
					new SqlParameter("@id",userRank.Id),
					new SqlParameter("@rankName",userRank.RankName),
					new SqlParameter("@points",userRank.Points),
					new SqlParameter("@discount",userRank.Discount),
					new SqlParameter("@isDefault",userRank.IsDefault),
                    new SqlParameter("@languageVersion",userRank.LanguageVersion)
				};
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_userRankModify", parameters) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 删除会员等级
        /// </summary>
        public bool DeleteUserRank(int id)
        {
            bool flag = false;
            try
            {
                string sql = string.Format("delete from tb_userRank where id=@id");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id",id)			
				};
                // An id with no matching row and a delete that the database rejects with an
                // exception both return false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }
    }
}
