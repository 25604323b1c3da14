/*
 * Queries and edits brand rows in SQL Server through SqlHelper and the shared
 * SqlConnectionString.conn. Lookups run parameterized SQL against tb_brand or the
 * view_categoryBrand view and return the first table of the resulting DataSet. Changes run insert,
 * update or delete text commands and report whether any row was affected. Brand lists are ordered
 * by sortOrder, so that column decides display order. Every method catches any exception and
 * returns its initial value, an empty DataTable or false, which makes a failure look the same as
 * an empty result.
 */
using System.Data;

using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;

using Models;
namespace DAL
{
	/// <summary>
	/// 品牌数据访问
	/// </summary>
	public class BrandService
	{
        /// <summary>
        /// 根据语言获取所有品牌
        /// </summary>
        /// <param name="languageVersion"></param>
        /// <returns></returns>
        public DataTable GetBrandByLanguage(string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Filters to one language and sorts by sortOrder ascending, the SQL default. Only
                // the columns needed to show a brand link with its logo are returned.
                string sql = string.Format(@"select id,brandName,brandLogo,brandUrl from tb_brand where languageVersion=@languageVersion order by sortOrder");

                SqlParameter[] parameters = { 
			           new SqlParameter("@languageVersion",languageVersion)
                                            };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 获取分类的所有品牌languageVersion及parentId
        /// </summary>
        /// <param name="languageVersion"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public DataTable GetBrandByLanguageVersionAndParentId(string languageVersion,string parentId)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "";
                // parentId is compared as a string. When it exactly equals this fixed identifier,
                // the query ignores category and returns every brand of the language; otherwise it
                // reads the view rows for that categoryId. Because the comparison is exact, the
                // same value with surrounding whitespace or braces takes the view branch.
                if(parentId=="00000000-0000-0000-0000-000000000000")
                    sql=string.Format(@"select id,brandName from tb_brand where languageVersion=@languageVersion order by sortOrder asc");
                else
                    sql = string.Format(@"select id,brandName from view_categoryBrand where languageVersion=@languageVersion and categoryId=@parentId order by sortOrder asc");

                // Both parameters are always supplied, and the tb_brand query simply leaves
                // @parentId unused.
                SqlParameter[] parameters = { 
			           new SqlParameter("@languageVersion",languageVersion)
					    ,new SqlParameter("@parentId",parentId)};
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 根据分类栏目获取所有可用的品牌
        /// </summary>
        /// <param name="categoryIdentity">栏目标识</param>
        /// <returns></returns>
        public DataTable GetBrandByCategoryIdentity(int categoryIdentity)
        {
            DataTable dt = new DataTable();
            try
            {
                // Filters the view by the integer categoryIdentity rather than the categoryId
                // string used by GetBrandByLanguageVersionAndParentId. There is no language
                // filter, so brands in every language that are linked to that category are
                // returned.
                string sql = string.Format(@"select id,brandName from view_categoryBrand where categoryIdentity=@categoryIdentity order by sortOrder asc");

                SqlParameter[] parameters = { 
			           new SqlParameter("@categoryIdentity",categoryIdentity)
					    };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 根据Id返回品牌
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetBrandById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns the brand columns that AddBrand and ModifyBrand write, apart from
                // languageVersion, so the result can fill an edit form.
                string sql = string.Format(@"select id,brandName,brandLogo,brandDescription,brandUrl,sortOrder from tb_brand where id=@id");

                SqlParameter[] parameters = { 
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
        /// 添加品牌
        /// </summary>
        /// <param name="brand"></param>
        /// <returns></returns>
        public bool AddBrand(Brand brand)
        {
            bool success = false;
            try
            {
                // The id column is not listed in the insert, and this method is the only place in
                // this class that sets languageVersion on a brand.
                string sql = string.Format(@"insert into tb_brand(brandName,brandLogo,brandDescription,brandUrl,sortOrder,languageVersion) values(@brandName,@brandLogo,@brandDescription,@brandUrl,@sortOrder,@languageVersion)");

                SqlParameter[] parameters = {				  
					 			   new SqlParameter("@brandName",brand.BrandName)
                                  ,new SqlParameter("@brandLogo",brand.BrandLogo)
                                  ,new SqlParameter("@brandDescription",brand.BrandDescription)
                                  ,new SqlParameter("@brandUrl",brand.BrandUrl)
                                  ,new SqlParameter("@sortOrder",brand.SortOrder)
                                  ,new SqlParameter("@languageVersion",brand.LanguageVersion)
                                            };
                // A one-row insert reports 1, which sets success to true. Any exception, such as a
                // constraint violation, leaves it false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                {
                    success = true;
                }
            }
            catch
            {

            }
            return success;
        }

        /// <summary>
        /// 修改品牌
        /// </summary>
        /// <param name="brand"></param>
        /// <returns></returns>
        public bool ModifyBrand(Brand brand)
        {
            bool success = false;
            try
            {
                // languageVersion is absent from the SET list, so a brand keeps the language it
                // was created with.
                string sql = string.Format(@"update tb_brand set brandName=@brandName,brandLogo=@brandLogo,brandDescription=@brandDescription,brandUrl=@brandUrl,sortOrder=@sortOrder where id=@id");
                SqlParameter[] parameters = {
					 			   new SqlParameter("@brandName",brand.BrandName)
                                  ,new SqlParameter("@brandLogo",brand.BrandLogo)
                                  ,new SqlParameter("@brandDescription",brand.BrandDescription)
                                  ,new SqlParameter("@brandUrl",brand.BrandUrl)
                                  ,new SqlParameter("@sortOrder",brand.SortOrder)
                                  ,new SqlParameter("@id",brand.Id)
                                            };
                // An id that matches no row updates nothing, so ExecuteNonQuery returns 0 and the
                // method reports false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                {
                    success = true;
                }
            }
            catch
            {

            }
            return success;
        }
        /// <summary>
        /// 删除品牌
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteBrand(int id)
        {
            bool success = false;
            try
            {
                // This statement touches only tb_brand.
                string sql = string.Format(@"delete from tb_brand where id=@id");
                SqlParameter[] parameters = {
					 			   new SqlParameter("@id",id)
                                            };
                // Returns true when at least one row was removed, so deleting the same id a second
                // time returns false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                {
                    success = true;
                }
            }
            catch
            {

            }
            return success;
        }
	}
}
