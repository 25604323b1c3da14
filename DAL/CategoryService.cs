/*
 * Reads and writes tb_category rows through SqlHelper on the shared SqlConnectionString.conn. It
 * offers lookups by id, by categoryIdentity, by parent and by navigation entry, plus a count of
 * goods under a category subtree. Queries are parameterized text commands, while add, modify and
 * delete call stored procedures. Every method wraps its work in a catch-all, so a database or
 * conversion error leaves the initialized default: an empty string, an empty DataTable, 0 or
 * false. Two keys coexist: the id, passed around as a string, and the integer categoryIdentity,
 * which tb_goodsCategory and tb_navigationCategory join on.
 */
using Microsoft.ApplicationBlocks.Data;
using Models;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class CategoryService
    {
        /// <summary>
        /// 根据类别标识获取类别编号
        /// </summary>
        /// <param name="categoryIdentity"></param>
        /// <returns></returns>
        public string GetCategoryIdByCategoryIdentity(int categoryIdentity)
        {
            // Stays empty when no row matches: ExecuteScalar then yields null, calling ToString on
            // it throws, and the catch leaves this value in place.
            string flag = "";
            try
            {
                string strSql = string.Format("select id from tb_category where categoryIdentity=@categoryIdentity");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@categoryIdentity", categoryIdentity)
                };

                // A NULL id in a matching row comes back as DBNull, whose ToString is also an
                // empty string.
                flag = SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).ToString();
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 根据类别编号获取类别
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetCategoryById(string id)
        {
            // On failure this column-less table is returned as is; a query that simply finds no id
            // returns a table with the eight selected columns and zero rows.
            DataTable dt = new DataTable();
            try
            {
                string strSql = string.Format("select id,categoryIdentity,parentId,categoryName,sortOrder,keywords,description,isShow from tb_category where id=@id");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@id", id)
                };

                // Tables[0] is the only result set the select produces.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 根据类别标识获取类别
        /// </summary>
        /// <param name="categoryIdentity"></param>
        /// <returns></returns>
        public DataTable GetCategoryByCategoryIdentity(int categoryIdentity)
        {
            // Same shape and failure behaviour as GetCategoryById, but keyed on the integer
            // categoryIdentity instead of the id string.
            DataTable dt = new DataTable();
            try
            {
                string strSql = string.Format("select id,categoryIdentity,parentId,categoryName,sortOrder,keywords,description,isShow from tb_category where categoryIdentity=@categoryIdentity");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@categoryIdentity", categoryIdentity)
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 根据导航类型、语言版本和是否显示获取类别
        /// </summary>
        /// <param name="navigationType"></param>
        /// <param name="languageVersion"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        public DataTable GetCategoryByNavigationTypeAndLanguageVersionAndIsShow(int navigationType, string languageVersion, int isShow)
        {
            DataTable dt = new DataTable();
            try
            {
                string strSql = "";
                // -1 means any visibility: the second query drops the isShow filter. For example,
                // isShow 1 returns only shown categories, and isShow -1 returns shown and hidden
                // ones alike; both are sorted by sortOrder.
                if (isShow != -1)
                    strSql = string.Format("select a.id,categoryIdentity,categoryName,depth from tb_category a left join tb_navigationCategory b on a.categoryIdentity=b.category where navigationType=@navigationType and b.languageVersion=@languageVersion and isShow=@isShow order by sortOrder");
                else
                    strSql = string.Format("select a.id,categoryIdentity,categoryName,depth from tb_category a left join tb_navigationCategory b on a.categoryIdentity=b.category where navigationType=@navigationType and b.languageVersion=@languageVersion order by sortOrder");
                // @isShow is added in both branches; the -1 query simply never references it.
                // Because the WHERE clause tests b.languageVersion, categories with no
                // tb_navigationCategory row drop out despite the left join.
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@navigationType", navigationType),
                    new SqlParameter("@languageVersion", languageVersion),
                    new SqlParameter("@isShow", isShow)
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 根据类别、类别版本、语言版本和是否推荐获取商品数量
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="languageVersion"></param>
        /// <param name="isPromote"></param>
        /// <returns></returns>
        public int GetCountByCaterotyAndLanguageVersionAndIsShowAndisPromote(string cid, string languageVersion, int isPromote)
        {
            // Stays 0 when nothing matches or when the call throws.
            int flag = 0;
            try
            {
                // The subquery collects goods linked to the category itself (b.id), to its direct
                // children (b.parentId), or to any category whose parentIdStr contains the id
                // text; group by goods lists each product once. The outer query then keeps only
                // goods with isShelves=1 and the given isPromote and languageVersion.
                string strSql = string.Format("select count(*) from tb_goods where id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id=@cid or b.parentId=@cid or parentIdStr like @parentIdStr group by goods) and isPromote=@isPromote and languageVersion=@languageVersion and isShelves=1");
                // @parentIdStr wraps cid in wildcards, so cid "12" becomes "%12%" and matches any
                // parentIdStr that contains the characters 12 anywhere.
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@cid",cid),
                    new SqlParameter("@parentIdStr","%"+cid+"%"),
                    new SqlParameter("@isPromote", isPromote),
                    new SqlParameter("@languageVersion", languageVersion)
                };

                // count(*) always returns one row, so a result of 0 means either no matching goods
                // or a swallowed exception.
                flag = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams));
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 根据上级编号获取类别
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public DataTable GetCategoryByParentIdAndLanguageVersionAndIsShow(string parentId, string languageVersion, int isShow)
        {
            DataTable dt = new DataTable();
            try
            {
                string strSql = "";
                // As in the navigation lookup, -1 drops the visibility filter. Here
                // languageVersion is a column of tb_category itself, so no join is involved and
                // the children come back in sortOrder.
                if (isShow != -1)
                    strSql = string.Format("select id,categoryIdentity,categoryName,depth from tb_category where parentId=@parentId and languageVersion=@languageVersion and isShow=@isShow order by sortOrder");
                else
                    strSql = string.Format("select id,categoryIdentity,categoryName,depth from tb_category where parentId=@parentId and languageVersion=@languageVersion order by sortOrder");
                // @isShow is passed even when the -1 query does not use it.
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@parentId", parentId),
                    new SqlParameter("@languageVersion", languageVersion),
                    new SqlParameter("@isShow", isShow)
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        ///添加类别
        /// </summary>
        /// <param name="category"></param>
        public int AddCategory(Category category)
        {
            // Becomes the value of the @categoryIdentity output parameter only after the procedure
            // reports affected rows; otherwise 0 is returned.
            int flag = 0;
            try
            {
                // Array order matters: the output parameter must stay at index 8, because the
                // lines below read it back by position.
                SqlParameter[] sqlParams ={
                                      new SqlParameter("@id", category.Id),
                                      new SqlParameter("@parentId",category.ParentId),
                                      new SqlParameter("@categoryName", category.CategoryName),
                                      new SqlParameter("@sortOrder", category.SortOrder),
                                      new SqlParameter("@keywords", category.Keywords),
                                      new SqlParameter("@description",category.Description),
                                      new SqlParameter("@isShow",category.IsShow),
                                      new SqlParameter("@languageVersion", category.LanguageVersion),
                                      new SqlParameter("@categoryIdentity",SqlDbType.Int)
                                  };

                // Marking index 8 as output lets pro_categoryAdd return a value through
                // @categoryIdentity. That value becomes the method's result, and it is read only
                // after a positive row count.
                sqlParams[8].Direction = ParameterDirection.Output;
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_categoryAdd", sqlParams)) > 0)
                    flag = Convert.ToInt32(sqlParams[8].Value);
            }
            catch { }

            return flag;
        }

        /// <summary>
        ///修改类别
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public bool ModifyCategory(Category category)
        {
            bool flag = false;
            try
            {
                // Only these seven fields are sent; languageVersion and categoryIdentity are not
                // passed to pro_categoryModify.
                SqlParameter[] sqlParams ={
                                      new SqlParameter("@id", category.Id),
                                      new SqlParameter("@parentId",category.ParentId),
                                      new SqlParameter("@categoryName", category.CategoryName),
                                      new SqlParameter("@sortOrder", category.SortOrder),
                                      new SqlParameter("@keywords", category.Keywords),
                                      new SqlParameter("@description",category.Description),
                                      new SqlParameter("@isShow",category.IsShow)
                                  };

                // True only when the procedure reports at least one affected row; an exception
                // also leaves false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_categoryModify", sqlParams) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 删除类别
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteCategory(string id)
        {
            bool flag = false;
            try
            {
                // The id is passed as a string to pro_categoryDelete, matching how the other
                // id-based methods here take it.
                SqlParameter[] sqlParams ={
                                      new SqlParameter("@id", id)
                                  };

                // A row count of zero, for instance an id with no row, gives false just like a
                // thrown exception.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_categoryDelete", sqlParams) > 0)
                    flag = true;

            }
            catch { }
            return flag;
        }
    }
}
