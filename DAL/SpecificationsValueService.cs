/*
 * Maintains specification values. Reads go through view_specificationsValue, which supplies
 * specificationsType alongside the stored name and image, while inserts, updates and deletes act
 * directly on tb_specificationsValue. Each method runs one parameterized command through SqlHelper
 * on SqlConnectionString.conn and catches every exception, returning an empty DataTable or false
 * instead.
 */
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;


namespace DAL
{
    /// <summary>
    /// 描述：规格值服务类
    /// time:2011-08-02
    /// </summary>
    public class SpecificationsValueService
    {
        /// <summary>
        /// 描述：根据id获得规格值
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public DataTable GetSpecificationsValueById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Reads from the view, so specificationsType appears in the result even though the
                // insert and update below never write it. An unknown id returns an empty table.
                string sql = string.Format(@"select id,specificationsType,specificationsValueName,specificationsValueImage from view_specificationsValue where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                // Tables[0] holds the single result set of the select, with the view's column
                // names for callers that index columns by name.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 描述：根据规格id获得规格值
        /// </summary>
        /// <param name="specifications">规格id</param>
        /// <returns></returns>
        public DataTable GetSpecificationsValueBySpecifications(int specifications)
        {
            DataTable dt = new DataTable();
            try
            {
                // Filters on the view's specifications column and sets no ORDER BY, so rows come
                // back in whatever order the database returns them.
                string sql = string.Format(@"select id,specificationsType,specificationsValueName,specificationsValueImage from view_specificationsValue where specifications=@specifications");
                SqlParameter[] parameters = { new SqlParameter("@specifications", specifications) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }   
        /// <summary>
        /// 描述：添加规格值
        /// </summary>
        /// <param name="specificationsValue">实体类</param>
        /// <returns></returns>
        public bool AddSpecificationsValue(SpecificationsValue specificationsValue)
        {
            bool result = false;
            try
            {
                // Returns only success. The new row's id is not read back, unlike the attribute
                // insert, which selects @@identity.
                string sql = string.Format("insert into tb_specificationsValue(specifications,specificationsValueName,specificationsValueImage) values(@specifications,@specificationsValueName,@specificationsValueImage)");
                SqlParameter[] parameters = { 
                                        new SqlParameter("@specifications",specificationsValue.Specifications),
                                        new SqlParameter("@specificationsValueName",specificationsValue.SpecificationsValueName),
                                        new SqlParameter("@specificationsValueImage",specificationsValue.SpecificationsValueImage)};
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }
        /// <summary>
        /// 描述：修改规格值
        /// </summary>
        /// <param name="specificationsValue">实体类</param>
        /// <returns></returns>
        public bool ModifySpecificationsValue(SpecificationsValue specificationsValue)
        {
            bool result = false;
            try
            {
                // Overwrites the specifications, name and image columns from the entity in one
                // statement, matching the row on Id. Changing specifications can move a value
                // under a different parent.
                string sql = string.Format("update tb_specificationsValue set specifications=@specifications,specificationsValueName=@specificationsValueName,specificationsValueImage=@specificationsValueImage where id=@id");
                SqlParameter[] parameters = { 
                                        new SqlParameter("@specifications",specificationsValue.Specifications),
                                        new SqlParameter("@specificationsValueName",specificationsValue.SpecificationsValueName),
                                        new SqlParameter("@specificationsValueImage",specificationsValue.SpecificationsValueImage),
                                        new SqlParameter("@id",specificationsValue.Id)
                                        };

                // True only when a row with that id was updated.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }
        /// <summary>
        /// 描述：根据id删除规格值
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public bool DeleteSpecificationsValue(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format(@"delete from tb_specificationsValue where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                // Removes one value by id. Zero affected rows and an exception both return false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }
    

    }
}
