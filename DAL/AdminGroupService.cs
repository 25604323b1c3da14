/*
 * Reads and writes rows of tb_adminGroup through SqlHelper. Each method runs its own command
 * against the shared SqlConnectionString.conn, so the methods need no call order. Reads return a
 * DataTable, the add returns the new id, and modify and delete report whether a row changed. Each
 * method catches every exception, so a database error shows up only as an empty table, 0 or false.
 */
using System;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using Models;
namespace DAL
{
    public class AdminGroupService
    {
        /// <summary>
        /// 获取所有管理员组
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllAdminGroup()
        {
            // Created up front so that a column-less empty table, not null, is returned when the
            // query throws.
            DataTable dt = new DataTable();
            try
            {
                // string.Format with no arguments leaves the text unchanged. This list omits
                // remark, which GetAdminGroupById does return.
                string sql = string.Format("select id,isSupplier,groupName from tb_adminGroup");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch
            { 
            }
            return dt;
        }

        /// <summary>
        /// 根据编号获取管理组
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetAdminGroupById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // An unknown id yields a table with these columns but no rows.
                string sql = string.Format("select id,isSupplier,groupName,remark from tb_adminGroup where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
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

        public int AddAdminGroup(AdminGroup adminGroup)
        {
            // Stays 0 when the insert or the read-back throws, which is how callers can tell
            // nothing was added.
            int result = 0;
            try
            {
                // Two statements run in one batch: after the insert, select @@identity returns the
                // identity value generated on this connection, which ExecuteScalar hands back from
                // the first row and column.
                string sql = string.Format("insert into tb_adminGroup(groupName,isSupplier,remark) values(@groupName,@isSupplier,@remark) select @@identity as id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@groupName",adminGroup.GroupName),
                    new SqlParameter("@isSupplier",adminGroup.IsSupplier),
                    new SqlParameter("@remark",adminGroup.Remark)
                };
                // @@identity comes back as a numeric value, and Convert.ToInt32 turns it into the
                // id; for example, an identity of 12 returns 12.
                result = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters));
            }
            catch
            {
            }
            return result;
        }

        public bool ModifyAdminGroup(AdminGroup adminGroup)
        {
            bool result = false;
            try
            {
                // modifyTime is stamped by the database server clock through getdate().
                string sql = string.Format("update tb_adminGroup set groupName=@groupName,isSupplier=@isSupplier,remark=@remark,modifyTime=getdate() where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@groupName",adminGroup.GroupName),
                    new SqlParameter("@isSupplier",adminGroup.IsSupplier),
                    new SqlParameter("@remark",adminGroup.Remark),
                    new SqlParameter("@id",adminGroup.Id)
                };
                // ExecuteNonQuery counts affected rows, so an id with no row gives false, the same
                // as an exception.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {
 
            }
            return result;
        }

        public bool DeleteAdminGroup(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_adminGroup where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // Deleting an id that is already gone affects 0 rows and returns false.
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
