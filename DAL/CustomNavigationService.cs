/*
 * Manages tb_customNavigation rows: it lists all entries, fetches one by id, inserts, updates and
 * deletes. Each operation is a standalone parameterized command run through SqlHelper on
 * SqlConnectionString.conn. Exceptions are caught, so reads return an empty DataTable and writes
 * return false.
 */
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;


namespace DAL
{
    /// <summary>
    /// 描述：自定义服务类
    /// time:2011-09-06
    /// </summary>
    public class CustomNavigationService
    {
        /// <summary>
        /// 描述：获得所有自定义导航
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCustomNavigation()
        {
            DataTable dt = new DataTable();
            try
            {
                // There is no filter, so every row is returned, whatever its languageVersion,
                // ordered by ascending sortOrder. sortOrder itself is not selected, so callers get
                // only the ordering.
                string sql = string.Format(@"select id,title,url from tb_customNavigation order by sortOrder");
                // This query has no parameters, so the overload without a parameter array is used.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch { }
            return dt;
        }
       
        /// <summary>
        /// 描述：根据id获得自定义导航
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public DataTable GetCustomNavigationById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Also returns sortOrder, which the list query leaves out. An unknown id yields a
                // table with zero rows.
                string sql = string.Format(@"select id,title,url,sortOrder
                                             from tb_customNavigation where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 描述：添加自定义导航
        /// </summary>
        /// <param name="customNavigation">实体类</param>
        /// <returns></returns>
        public bool AddCustomNavigation(CustomNavigation customNavigation)
        {
            bool result = false;
            try
            {
                // Returns only success, not the new id. A caller that needs the id has to read the
                // rows back separately.
                string sql = string.Format("insert into tb_customNavigation(title,url,sortOrder,languageVersion) values(@title,@url,@sortOrder,@languageVersion)");
                SqlParameter[] parameters = { new SqlParameter("@title",customNavigation.Title),new SqlParameter("@url",customNavigation.Url),
                                        new SqlParameter("@sortOrder",customNavigation.SortOrder),new SqlParameter("@languageVersion",customNavigation.LanguageVersion)};
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }


        /// <summary>
        /// 描述：修改自定义导航
        /// </summary>
        /// <param name="customNavigation">实体类</param>
        /// <returns></returns>
        public bool ModifyCustomNavigation(CustomNavigation customNavigation)
        {
            bool result = false;
            try
            {
                // modifyTime is stamped with the database server clock through getdate(), not with
                // a value from the application. languageVersion keeps the value set at insert.
                string sql = string.Format("update tb_customNavigation set title=@title,url=@url,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                SqlParameter[] parameters = { 
                                        new SqlParameter("@title",customNavigation.Title),
                                        new SqlParameter("@url",customNavigation.Url),
                                        new SqlParameter("@sortOrder",customNavigation.SortOrder),
                                        new SqlParameter("@id",customNavigation.Id)
                                        };
                // True only when a row with customNavigation.Id existed and was updated.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }
        /// <summary>
        /// 描述：根据id删除自定义导航
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public bool DeleteCustomNavigation(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format(@"delete from tb_customNavigation where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                // An unknown id gives zero affected rows, and both that and an exception return
                // false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }
    }
}
