/*
 * Stores outgoing mail accounts in tb_mail: sender address and name, server host and port, login
 * name and password, and an enabled flag. GetAllEnabledMail returns only rows with isEnabled=1 and
 * leaves the flag out. GetMailById returns a row of any state along with its flag, so a disabled
 * account can still be loaded for editing. Add, modify and delete use parameterized commands on
 * the shared SqlConnectionString.conn and return true only when a row was affected. Any exception
 * is caught inside each method and becomes an empty table or false.
 */
using System;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using Models; 
namespace DAL
{
    public class MailService
    {
        /// <summary>
        /// 获取所有启用的邮箱
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllEnabledMail()
        {
            // Stays empty, without columns, if the query throws.
            DataTable dt = new DataTable();
            try
            {
                // The list holds only enabled accounts, and no parameters are needed because the
                // filter is fixed in the text.
                string sql = string.Format("select id,FromAddress,fromName,mailDomain,mailDomainPort,mailServerUserName,mailServerPassWord from tb_mail where isEnabled=1");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch
            {
 
            }
            return dt;
        }

        /// <summary>
        /// 获取邮箱
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetMailById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Unlike the enabled list, this adds isEnabled and does not filter on it.
                string sql = string.Format("select id,fromAddress,fromName,mailDomain,mailDomainPort,mailServerUserName,mailServerPassWord,isEnabled from tb_mail where id=@id");
                SqlParameter[] parameters = new SqlParameter[]
                    {
                    new SqlParameter("@id",id)
                    };
                // An unknown id gives a table with these columns and no rows.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            { 
            }
            return dt;
        }

        /// <summary>
        /// 添加邮箱
        /// </summary>
        /// <param name="mail"></param>
        /// <returns></returns>
        public bool AddMail(Mail mail)
        {
            // Stays false when the insert throws or inserts nothing.
            bool result = false;
            try
            {
                string sql = string.Format("insert into tb_mail(fromAddress,fromName,mailDomain,mailDomainPort,mailServerUserName,mailServerPassWord,isEnabled) values(@fromAddress,@fromName,@mailDomain,@mailDomainPort,@mailServerUserName,@mailServerPassWord,@isEnabled)");
                // Each parameter name must match a placeholder in the text above; the trailing
                // comma after the last entry is allowed in a C# array initializer.
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@fromAddress",mail.FromAddress),
                    new SqlParameter("@fromName",mail.FromName),
                    new SqlParameter("@mailDomain",mail.MailDomain),
                    new SqlParameter("@mailDomainPort",mail.MailDomainPort),
                    new SqlParameter("@mailServerUserName",mail.MailServerUserName),
                    new SqlParameter("@mailServerPassWord",mail.MailServerPassWord),
                    new SqlParameter("@isEnabled",mail.IsEnabled),
                };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {
 
            }
            return result;
        }

        /// <summary>
        /// 修改邮箱
        /// </summary>
        /// <param name="mail"></param>
        /// <returns></returns>
        public bool ModifyMail(Mail mail)
        {
            bool result = false;
            try
            {
                // Every column is overwritten, so the caller must pass a fully populated Mail,
                // including the password, or the stored values are replaced by whatever the object
                // holds.
                string sql = string.Format(
                    "update tb_mail set fromAddress=@fromAddress,fromName=@fromName,mailDomain=@mailDomain,mailDomainPort=@mailDomainPort,mailServerUserName=@mailServerUserName,mailServerPassWord=@mailServerPassWord,modifyTime=@modifyTime,isEnabled=@isEnabled where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@fromAddress",mail.FromAddress),
                    new SqlParameter("@fromName",mail.FromName),
                    new SqlParameter("@mailDomain",mail.MailDomain),
                    new SqlParameter("@mailDomainPort",mail.MailDomainPort),
                    new SqlParameter("@mailServerUserName",mail.MailServerUserName),
                    new SqlParameter("@mailServerPassWord",mail.MailServerPassWord),
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@isEnabled",mail.IsEnabled),
                    new SqlParameter("@id",mail.Id)
                };
                // An id that matches no row affects 0 rows and returns false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 删除邮箱
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteMail(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_mail where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // Deleting a missing id returns false, the same as a failed command.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        }
    }
}
