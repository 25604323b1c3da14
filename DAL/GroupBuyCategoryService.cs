/*
 * Data access for group-buy categories: listing them by language, with or without visibility and a
 * per-category item count, fetching one by id, and inserting, updating and deleting rows in
 * tb_groupBuyCategory. Every method uses parameterized SQL through SqlHelper and
 * SqlConnectionString.conn. Failures are swallowed: readers return an empty DataTable with no
 * columns, and writers return false, the same result as when no row was affected.
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Models;

namespace DAL
{
    public class GroupBuyCategoryService
    {
        /// <summary>
        /// Returns at most top visible categories for a language, lowest sortOrder first, each with
        /// a count of its tb_groupBuy rows whose isShelves equals isShelves.
        /// </summary>
        public DataTable GetGroupBuyCategoryByTopAndIsShowAndLanguageAndIsShelves(int top, int isShow, string languageVersion, int isShelves)
        {
            DataTable dataTable = new DataTable();
            try
            { 
                // The count is a correlated subquery per category, so a category with no matching
                // group-buy rows gets count 0 rather than being dropped. TOP is applied after
                // ORDER BY: with 8 matching categories and top 5, the 5 smallest sortOrder values
                // come back; top 0 gives no rows.
                string sql = string.Format(@"select top(@top) id,categoryName,(select count(*) from tb_groupBuy where groupBuyCategory=tb_groupBuyCategory.id and isShelves=@isShelves) as count from tb_groupBuyCategory where languageVersion=@languageVersion and isShow=@isShow order by sortOrder");
                SqlParameter[] pms ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isShow",isShow),
                                     new SqlParameter("@languageVersion",languageVersion),
                                     new SqlParameter("@isShelves",isShelves)
                                   };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Unlike the method above, isShow is not filtered, so hidden categories are included; used
        /// where every category for a language is needed.
        /// </summary>
        public DataTable GetGroupBuyCategoryByLanguage(string languageVersion)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,categoryName from tb_groupBuyCategory where languageVersion=@languageVersion order by sortOrder");
                SqlParameter[] sqlPms ={ 
                                        new SqlParameter("@languageVersion",languageVersion)
                                   };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, sqlPms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Returns the editable fields of one category; languageVersion is not selected.
        /// </summary>
        public DataTable GetGroupBuyCategoryById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,categoryName,sortOrder,isShow,keywords,description from tb_groupBuyCategory where id=@id");
                SqlParameter[] sqlPms ={ new SqlParameter("@id", id) };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, sqlPms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// modifyTime is not set on insert; id is left to the database.
        /// </summary>
        public bool AddGroupBuyCategory(GroupBuyCategory groupBuyCategory)
        {
            bool b = false;
            try
            {
                string sql = string.Format("insert into tb_groupBuyCategory(categoryName,sortOrder,isShow,keywords,description,languageVersion) values(@categoryName,@sortOrder,@isShow,@keywords,@description,@languageVersion)");

                SqlParameter[] pms ={ 
                                        new SqlParameter("@categoryName",groupBuyCategory.CategoryName),
                                        new SqlParameter("@sortOrder",groupBuyCategory.SortOrder),
                                        new SqlParameter("@isShow",groupBuyCategory.IsShow),
                                        new SqlParameter("@keywords",groupBuyCategory.Keywords),
                                        new SqlParameter("@description",groupBuyCategory.Description),
                                        new SqlParameter("@languageVersion",groupBuyCategory.LanguageVersion)
                                   };

                // true means exactly the inserted row was reported; a constraint or conversion
                // error is caught and gives false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;
            }
            catch { }
            return b;
        }

        /// <summary>
        /// Overwrites name, sort order, visibility, keywords and description of the row with
        /// groupBuyCategory.Id, stamping modifyTime with the database server's clock via getdate().
        /// </summary>
        public bool ModifyGroupBuyCategory(GroupBuyCategory groupBuyCategory)
        {
            bool b = false;
            try
            {
                // languageVersion is not in the SET list, so a category keeps its language across
                // edits.
                string sql = string.Format("update tb_groupBuyCategory set categoryName=@categoryName,sortOrder=@sortOrder,isShow=@isShow,keywords=@keywords,description=@description,modifyTime=getdate() where id=@id");

                SqlParameter[] pms ={

                                        new SqlParameter("@categoryName",groupBuyCategory.CategoryName),
                                        new SqlParameter("@sortOrder",groupBuyCategory.SortOrder),
                                        new SqlParameter("@isShow",groupBuyCategory.IsShow),
                                        new SqlParameter("@keywords",groupBuyCategory.Keywords),
                                        new SqlParameter("@description",groupBuyCategory.Description),
                                        new SqlParameter("@languageVersion",groupBuyCategory.LanguageVersion),
                                        new SqlParameter("@id",groupBuyCategory.Id)
                                   };

                // An Id that matches no row updates nothing and returns false, the same as an
                // error.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;
            }
            catch { }
            return b;
        }

        public bool DeleteGroupBuyCategory(int id)
        {
            bool b = false;
            try
            {              
                // Only the category row is deleted; the tb_groupBuy rows whose groupBuyCategory
                // refers to it are not touched here.
                string sql = string.Format("delete from tb_groupBuyCategory where id=@id");
                SqlParameter[] pms ={ new SqlParameter("@id", id) };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;
            }
            catch { }
            return b;
        }
    }
}
