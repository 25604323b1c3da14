/*
 * Reads and writes rows of tb_articleType, which holds article types arranged under parent types.
 * Lookups run parameterised text queries through SqlHelper against the connection string in
 * SqlConnectionString.conn. Add, modify and delete go through the stored procedures
 * pro_articleTypeAdd, pro_articleTypeModify and pro_articleTypeDelete instead. The class keeps no
 * state, so its methods can be called in any order and each one issues a single independent
 * command. Every method swallows all exceptions and returns a default instead: an empty string for
 * ID lookups, an empty DataTable for row queries and false for writes.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 文章类型操作服务
    /// </summary>
    public class ArticleTypeService
    {
        /// <summary>
        /// 取出在相同父类下的指定类型的ID
        /// </summary>
        /// <param name="typeName">类型别名</param>
        /// <param name="parentId">父类型别名</param>
        /// <param name="languageVersion">语言版式</param>
        /// <param name="isShow">是否显示（1：显示，0：隐藏）</param>
        public string GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow(string typeName, string parentId, string languageVersion, int isShow)
        {
            // Stays as the empty string when the query fails or finds no row, because the empty
            // catch below leaves it untouched.
            string data = "";
            try
            {
                string sql = string.Format("select id from tb_articleType where typeName=@typeName and parentId=@parentId and languageVersion=@languageVersion and isShow=@isShow");
                SqlParameter[] paras = 
                { 
                    new SqlParameter("@typeName",typeName),
                    new SqlParameter("@parentId",parentId),
                    new SqlParameter("@languageVersion",languageVersion),
                    new SqlParameter("@isShow",isShow)
                };
                // ExecuteScalar yields the first column of the first row, so with several matching
                // rows only one id comes back, and with no ORDER BY which one is not fixed. When
                // nothing matches it returns null, ToString then throws, and the catch turns that
                // into the empty string.
                data = SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, paras).ToString();
            }
            catch
            {
            }
            return data;
        }

        /// <summary>
        /// 根据ID取出文章类型的数据表
        /// </summary>
        /// <param name="id">文章类型编号</param>
        /// <returns>返回文章类型数据表</returns>
        public DataTable GetArticleTypeById(string id)
        {
            // Starts as a table with no columns, which is what callers get if the query throws; a
            // query that runs but matches no id instead returns the eight selected columns with
            // zero rows.
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select id,typeIdentity,parentId,typeName,sortOrder,keywords,description,isShow from tb_articleType where id=@id");
                SqlParameter[] paras ={ new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
        /// <summary>
        /// 根据父类型和语言版式取出文章类型
        /// </summary>
        public DataTable GetArticleTypeByParentTypeAndLanguageVersion(string parentId, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Unlike the other row queries, this one returns depth but neither sortOrder nor
                // isShow, and it has no ORDER BY, so row order is left to the database.
                string sql = string.Format("select id,typeIdentity,typeName,depth from tb_articleType where parentId=@parentId and languageVersion=@languageVersion");
                SqlParameter[] paras =
                {
                    new SqlParameter("@parentId",parentId),
                    new SqlParameter("@languageVersion",languageVersion)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
        /// <summary>
        /// 根据父类型和IsShow取出文章类型
        /// </summary>
        /// <param name="parentId">父类型</param>
        /// <param name="isShow">是否显示</param>
        public DataTable GetArticleTypeByParentTypeAndIsShow(string parentId, int isShow)
        {
            DataTable dt = new DataTable();
            try
            {
                // The only query in this class with an explicit ORDER BY, so rows come back in
                // ascending sortOrder.
                string sql = string.Format("select id,typeIdentity,typeName from tb_articleType where parentId=@parentId and isShow=@isShow order by sortOrder");
                SqlParameter[] paras = 
                {
                    new SqlParameter("@parentId",parentId),
                    new SqlParameter("@isShow",isShow)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据文章类型标识取出文文章类型数据表
        /// </summary>
        /// <param name="typeIdentity">文章类型标识</param>
        public DataTable GetArticleByTypeIdenity(int typeIdentity)
        {
            DataTable dt = new DataTable();
            try
            {
                // Filters on typeIdentity rather than id and returns the same eight columns as
                // GetArticleTypeById; despite the method name it reads tb_articleType, not
                // articles.
                string sql = string.Format("select id,typeIdentity,parentId,typeName,sortOrder,keywords,description,isShow from tb_articleType where typeIdentity=@typeIdentity");
                SqlParameter[] paras = 
                {
                    new SqlParameter("@typeIdentity",typeIdentity)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
        /// <summary>
        /// 取出相同父类下相同语言版式的类型ID
        /// </summary>
        /// <param name="typeName">类型名称</param>
        /// <param name="parentId">父类型ID</param>
        /// <param name="languageVersion">语言版式</param>
        public string GetArticleTypeByTypeNameAndParentIdAndLanguageVersion(string typeName, string parentId, string languageVersion)
        {
            string data = "";
            try
            {
                // Same lookup as GetIdByTypeNameAndParentIdAndLanguageVersionAndIsShow but without
                // the isShow filter, so hidden types match too; the result is the id as a string,
                // not a row.
                string sql = string.Format("select id from tb_articleType where typeName=@typeName and parentId=@parentId and languageVersion=@languageVersion");
                SqlParameter[] paras = 
                { 
                    new SqlParameter("@typeName",typeName),
                    new SqlParameter("@parentId",parentId),
                    new SqlParameter("@languageVersion",languageVersion)
                };
                data = SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, paras).ToString();
            }
            catch
            {

            }
            return data;
        }
        /// <summary>
        /// 添加新类型
        /// </summary>
        /// <param name="articleType">新文章类型实体</param>
        public bool AddArticleType(ArticleType articleType)
        {
            // Becomes true only when the procedure reports at least one affected row.
            bool blog = false;
            try
            {
                // Id is sent as @id, so the procedure receives the key from the caller;
                // typeIdentity and depth are not passed.
                SqlParameter[] paras ={ 
                                        new SqlParameter("@id",articleType.Id),
                                        new SqlParameter("@parentId",articleType.ParentId),
                                        new SqlParameter("@typeName",articleType.TypeName),
                                        new SqlParameter("@sortOrder",articleType.SortOrder),
                                        new SqlParameter("@keywords",articleType.Keywords),
                                        new SqlParameter("@description",articleType.Description),
                                        new SqlParameter("@isShow",articleType.IsShow),
                                        new SqlParameter("@languageVersion",articleType.LanguageVersion)
                                     };
                // ExecuteNonQuery returns the affected-row count that the procedure reports; if
                // the procedure suppresses row counts the value is -1, which the check below reads
                // the same as zero rows.
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_articleTypeAdd", paras));
                if (count > 0) blog = true;
            }
            catch
            {

            }
            return blog;
        }

        /// <summary>
        /// 修改文章类型
        /// </summary>
        /// <param name="articleType">修改过的文章类型视图实体</param>
        public bool ModifyArticleType(ArticleType articleType)
        {
            bool blog = false;
            try
            {
                // Sends the same fields as AddArticleType except languageVersion, so no language
                // value reaches the procedure on modify.
                SqlParameter[] paras ={ 
                                       new SqlParameter("@id",articleType.Id),
                                       new SqlParameter("@parentId",articleType.ParentId),
                                       new SqlParameter("@typeName",articleType.TypeName),
                                       new SqlParameter("@sortOrder",articleType.SortOrder),
                                       new SqlParameter("@keywords",articleType.Keywords),
                                       new SqlParameter("@description",articleType.Description),
                                       new SqlParameter("@isShow",articleType.IsShow)
                                    };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_articleTypeModify", paras));
                if (count > 0) blog = true;
            }
            catch
            {

            }
            return blog;
        }
        /// <summary>
        /// 删除指定编号的类型
        /// </summary>
        /// <param name="id">类型编号</param>
        public bool DeleteArticleType(string id)
        {
            bool blog = false;
            try
            {
                // Only the id is sent; whatever happens to rows beneath this type is decided
                // inside pro_articleTypeDelete.
                SqlParameter[] paras = { new SqlParameter("@id", id) };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_articleTypeDelete", paras));
                // An id that matches nothing affects no rows and gives false, the same result as
                // an exception.
                if (count > 0) blog = true;
            }
            catch
            {

            }
            return blog;
        }

    }
}
