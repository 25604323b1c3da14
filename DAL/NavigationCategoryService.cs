/*
 * Stores navigation categories, keyed by navigation type and language version, in
 * tb_navigationCategory. The read returns the id and category of every row matching both values.
 * Add inserts one row with all three columns, and delete removes one row by id. Each call swallows
 * exceptions, so an empty table or false covers both no match and failure.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class NavigationCategoryService
    {
        /// <summary>
        /// 根据导航栏类型和语言版本获取导航栏分类
        /// </summary>
        /// <param name="navigationType"></param>
        /// <param name="languageVersion"></param>
        /// <returns></returns>
        public DataTable GetNavigationCategoryByNavigationTypeAndLanguageVersion(int navigationType,string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Both filters must match exactly, so a category stored under another language
                // version does not appear, even for the same type.
                string strSql = string.Format("select id,category from tb_navigationCategory where navigationType=@navigationType and languageVersion=@languageVersion");
                SqlParameter[] parameters = {
									  new SqlParameter("@navigationType",navigationType),
                                      new SqlParameter("@languageVersion",languageVersion)
					           };

                // If the statement returns no result set, Tables[0] throws and the catch hands
                // back the empty table created above.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, parameters).Tables[0];
            }
            catch{}
            return dt;
        }

        /// <summary>
        /// 新增导航分类
        /// </summary>
        /// <param name="navigationCategory"></param>
        /// <returns></returns>
        public bool AddNavigationCategory(NavigationCategory navigationCategory)
        {
            bool flag = false;
            try
            {
                // languageVersion is stored as given, and the read later finds this row only when
                // it is passed the same value.
                string strSql = string.Format("insert into tb_navigationCategory(category,navigationType,languageVersion) values(@category,@navigationType,@languageVersion)");
                SqlParameter[] parameters = {
					  new SqlParameter("@category",navigationCategory.Category),
					   new SqlParameter("@navigationType",navigationCategory.NavigationType),
					   new SqlParameter("@languageVersion",navigationCategory.LanguageVersion)

					           };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters)) > 0) flag = true;
            }
            catch { }
            return flag;
        }

        /// <summary>
        /// 删除导航分类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteNavigationCategory(int id)
        {
            bool flag = false;
            try
            {
                string strSql = string.Format("delete from tb_navigationCategory where id=@id");
                SqlParameter[] parameters = {
					  new SqlParameter("@id",id)
					           };

                // False when no row has the id or when the delete fails.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters)) > 0) flag = true;
            }
            catch { }
            return flag;
        }

    }
}
