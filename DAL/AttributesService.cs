/*
 * Reads and writes rows of tb_attributes through SqlHelper, using parameterized text commands on
 * the shared SqlConnectionString.conn connection string. Each method builds and runs its own
 * command, so the methods share no state and can be called in any order. Reads return a DataTable,
 * the insert returns the new id, and the update and delete return whether any row changed. Every
 * method catches all exceptions and falls back to an empty table, 0 or false, so a failure looks
 * the same as an empty result.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;


namespace DAL
{
    /// <summary>
    /// 描述：属性服务类
    /// time:2011-08-01
    /// </summary>
    public class AttributesService
    {
        /// <summary>
        /// 描述：根据id获得属性信息
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public DataTable GetAtrributesById(int id)
        {
            // Starts as an empty table with no columns, and the caller gets this table if the
            // query throws. A successful query replaces it with Tables[0] of the returned DataSet.
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format(@"select id,goodsType,attributeName,attributeInputType,sortOrder,isRequired,state from tb_attributes where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql,parameters).Tables[0];
            }
            catch { }
            return dt;
        }
       
        /// <summary>
        ///根据商品类型和状态,获得属性信息
        /// </summary>
        /// <param name="goodsType">商品类型</param>
        /// <param name="state">状态</param>
        /// <returns></returns>
        public DataTable GetAtrributesByGoodsTypeAndState(int goodsType, int state)
        {
            DataTable dt = new DataTable();
            try
            {
                // Both goodsType and state must match, and rows come back by ascending id rather
                // than by sortOrder. sortOrder, goodsType and state are not in the selected
                // columns.
                string sql = string.Format(@"select id,attributeName,attributeInputType,isRequired from tb_attributes where goodsType=@goodsType and state=@state order by id");
                SqlParameter[] parameters = { new SqlParameter("@goodsType", goodsType), new SqlParameter("@state", state) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 描述：添加属性
        /// </summary>
        /// <param name="attributes">实体类</param>
        /// <returns></returns>
        public int AddAtrributes(Attributes attributes)
        {
            int result = 0;
            try
            {
                // Runs as one batch. The insert produces no result set, so ExecuteScalar returns
                // the first column of the following select, which is the identity value generated
                // for the new row. languageVersion is written only here, because the update below
                // does not touch it.
                string sql = string.Format("insert into tb_attributes(goodsType,attributeName,attributeInputType,sortOrder,isRequired,state,languageVersion)values(@goodsType,@attributeName,@attributeInputType,@sortOrder,@isRequired,@state,@languageVersion) select @@identity as id");
                SqlParameter[] parameters = { 
                                        new SqlParameter("@goodsType",attributes.GoodsTypeId),
                                        new SqlParameter("@attributeName",attributes.AttributeName),
                                        new SqlParameter("@attributeInputType",attributes.AttributeInputType),
                                        new SqlParameter("@sortOrder",attributes.SortOrder),
                                        new SqlParameter("@isRequired",attributes.IsRequired),
                                        new SqlParameter("@state",attributes.State),
                                        new SqlParameter("@languageVersion",attributes.LanguageVersion)
                                        };
                // A returned id such as 42 passes through Convert.ToInt32 unchanged. Any exception
                // skips this assignment and leaves result at 0.
                result = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters));
            }
            catch { }
            return result;
        }
        /// <summary>
        /// 描述：修改属性
        /// </summary>
        /// <param name="attributes">实体类</param>
        /// <returns></returns>
        public bool ModifyAtrributes(Attributes attributes)
        {
            bool result = false;
            try
            {
                // Overwrites every editable column from the entity and matches the row on
                // attributes.Id. Any field the caller leaves at its default replaces the stored
                // value.
                string sql = string.Format("update tb_attributes set goodsType=@goodsType,attributeName=@attributeName,attributeInputType=@attributeInputType,sortOrder=@sortOrder,isRequired=@isRequired,state=@state where id=@id");
                SqlParameter[] parameters = { 
                                        new SqlParameter("@goodsType",attributes.GoodsTypeId),
                                        new SqlParameter("@attributeName",attributes.AttributeName),
                                        new SqlParameter("@attributeInputType",attributes.AttributeInputType),
                                        new SqlParameter("@sortOrder",attributes.SortOrder),
                                        new SqlParameter("@isRequired",attributes.IsRequired),
                                        new SqlParameter("@state",attributes.State),
                                        new SqlParameter("@id",attributes.Id)
                                        };
                // True only when at least one row matched the id. An id that does not exist gives
                // false without any exception.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 描述：根据id删除属性
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public bool DeleteAtrributes(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format(@"delete from tb_attributes where id=@id");
                SqlParameter[] parameters = { new SqlParameter("@id", id) };
                // Deleting an id that is already gone affects zero rows and returns false, which
                // is the same value returned on an exception.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0) result = true;
            }
            catch { }
            return result;
        }
    }
}
