using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 管理员（表 DB_Adminlogin）
    /// </summary>
    public class adminlogin
    {
        /// <summary>
        /// 按用户名取管理员编号，不存在时为 0
        /// </summary>
        public int GetIdByName(string adminUser)
        {
            object id = SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select AdminId from DB_Adminlogin where AdminUser=@AdminUser",
                new SqlParameter("@AdminUser", adminUser));
            return id == null || id is DBNull ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// 按用户名取管理员的内线电话
        /// </summary>
        public object GetInphoneNumberByName(string adminUser)
        {
            return SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select InphoneNumber from DB_Adminlogin where AdminUser=@AdminUser",
                new SqlParameter("@AdminUser", adminUser));
        }

        public DB_adminlogin GetModel(int adminId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select AdminId,AdminUser,AdminPwd from DB_Adminlogin where AdminId=@AdminId",
                new SqlParameter("@AdminId", adminId)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            DB_adminlogin model = new DB_adminlogin();
            model.AdminId = Convert.ToInt32(dt.Rows[0]["AdminId"]);
            model.AdminUser = dt.Rows[0]["AdminUser"].ToString();
            model.AdminPwd = dt.Rows[0]["AdminPwd"].ToString();
            return model;
        }

        /// <summary>
        /// 添加管理员，返回其编号
        /// </summary>
        public int Add(DB_adminlogin model)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "insert into DB_Adminlogin(AdminUser,AdminPwd) values(@AdminUser,@AdminPwd);select @@IDENTITY",
                new SqlParameter("@AdminUser", model.AdminUser), new SqlParameter("@AdminPwd", model.AdminPwd)));
        }

        public void Update(DB_adminlogin model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update DB_Adminlogin set AdminUser=@AdminUser,AdminPwd=@AdminPwd where AdminId=@AdminId",
                new SqlParameter("@AdminUser", model.AdminUser), new SqlParameter("@AdminPwd", model.AdminPwd), new SqlParameter("@AdminId", model.AdminId));
        }
    }
}
