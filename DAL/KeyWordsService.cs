/*
 * Manages tb_keyWords rows holding a keyword text, a click count and a show flag, using SqlHelper
 * on SqlConnectionString.conn. Reads return DataTables, and writes return true only when the
 * database reports at least one affected row. Every method swallows exceptions, so errors surface
 * as an empty table or false. There are two insert paths: AddKeyWords passes only the keyword and
 * language version to the stored procedure pro_keyWordsAdd, while AdminAddKeyWords inserts every
 * column directly with plain SQL.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 关键词数据库访问类
    /// </summary>
    public class KeyWordsService
    {
        /// <summary>
        /// 根据编号获取关键词
        /// </summary>
        /// <param name="id">编号</param>
        public DataTable GetKeyWordsById(int id)
        {
            // An id matching no row returns an empty table with the four selected columns; an
            // exception returns a table with no columns.
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select id,keyWord,clickCount,isShow from tb_keyWords where id=@id");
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
        /// 根据显示前多少条和是否显示获取关键词
        /// </summary>
        /// <param name="top">显示前多少条</param>
        /// <param name="isShow">是否显示</param>
        public DataTable GetKeyWordsByTopAndIsShow(int top, int isShow)
        {
            DataTable dt = new DataTable();
            try
            {
                // Ranks shown keywords by click count, highest first, and keeps the first @top
                // rows. For example, top=5 with isShow=1 returns at most five keyword strings, and
                // top=0 returns none. A negative top makes SQL Server raise an error, which is
                // caught, giving a table with no columns.
                string sql = string.Format("select top(@top) keyWord from tb_keyWords where isShow=@isShow order by clickCount desc");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@top",top),
                    new SqlParameter("@isShow",isShow)
				};
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 新增关键词
        /// </summary>
        /// <param name="keywords">关键词类</param>
        public bool AddKeyWords(KeyWords keywords)
        {
            bool flag = false;
            try
            {
                // For a stored procedure these names are bound by name, so they must match the
                // parameters declared by pro_keyWordsAdd; ClickCount and IsShow are not sent.
                SqlParameter[] parameters = {
					new SqlParameter ("@kewWord",keywords.KeyWord),
                    new SqlParameter ("@languageVersion",keywords.LanguageVersion)
				};
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_keyWordsAdd", parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 管理员新增关键词
        /// </summary>
        /// <param name="keywords">关键词类</param>
        public bool AdminAddKeyWords(KeyWords keywords)
        {
            bool flag = false;
            try
            {
                // The values clause refers to @kewWord, so the first parameter below must keep
                // that exact name for the keyword to bind.
                string sql = string.Format("insert into tb_keyWords(keyWord,clickCount,isShow,languageVersion) values(@kewWord,@clickCount,@isShow,@languageVersion)");
                SqlParameter[] parameters = 
                {
                    new SqlParameter ("@kewWord",keywords.KeyWord),
                    new SqlParameter ("@clickCount",keywords.ClickCount),
                    new SqlParameter ("@isShow",keywords.IsShow),
                    new SqlParameter ("@languageVersion",keywords.LanguageVersion)
				};
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 修改关键词
        /// </summary>
        /// <param name="keywords">关键词类</param>
        public bool ModifyKeyWords(KeyWords keywords)
        {
            bool flag = false;
            try
            {
                // Overwrites keyword, click count and show flag together for the row matching
                // keywords.Id, so a caller changing one field must pass the current values of the
                // other two; languageVersion is left as stored.
                string sql = string.Format("update tb_keyWords set keyWord=@keyWord,clickCount=@clickCount,isShow=@isShow where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@keyWord",keywords.KeyWord),
                    new SqlParameter ("@clickCount",keywords.ClickCount),
                    new SqlParameter ("@isShow",keywords.IsShow),
                    new SqlParameter ("@id",keywords.Id)
				};
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 修改关键词是否显示
        /// </summary>
        /// <param name="keywords">关键词类</param>
        public bool ModifyKeyWordsIsShow(KeyWords keywords)
        {
            bool flag = false;
            try
            {
                // Only IsShow and Id are read from the passed object, so a caller can toggle
                // visibility without loading the keyword text or click count.
                string sql = string.Format("update tb_keyWords set isShow=@isShow where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@isShow",keywords.IsShow),
                    new SqlParameter ("@id",keywords.Id)
				};
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 删除关键词
        /// </summary>
        /// <param name="id">编号</param>
        public bool DeleteKeyWords(int id)
        {
            bool flag = false;
            try
            {
                string sql = string.Format("delete from tb_keyWords where id=@id");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id",id)			
				};
                // An id matching no row affects zero rows and returns false, the same result as a
                // failed command.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }
    }
}
