/*
 * Inserts one fixed menu row into tb_menu, with parentMenu 1, returning true when a row was
 * written and false on zero rows or any error.
 */
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

namespace DAL
{
    public class CustomerProgramService
    {
        public bool AddMenu()
        {
            bool b = false;
            try
            {
                // All values are literals, so each call inserts the same row again; nothing here
                // checks for an existing copy.
                string sql = string.Format("insert into tb_menu(menuName,menuUrl,parentMenu) values('热门关键词','key_words_list.aspx',1)");

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql) > 0) b = true;
            }
            catch { }
            return b;
        }
    }
}
