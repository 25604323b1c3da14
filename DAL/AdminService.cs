/*
 * Reads and writes administrator rows in the tb_admin table through SqlHelper, using the shared
 * SqlConnectionString.conn and parameterized text commands. The class holds no fields, so no state
 * carries between calls and the methods can be called in any order. Lookups return a DataTable,
 * while checks and writes turn a row count or scalar count into a bool. Every method catches all
 * exceptions and returns its starting value instead: an empty DataTable, false, or true in
 * DetectionAdmin.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;
namespace DAL
{
    /// <summary>
    /// 管理员数据层
    /// </summary>
    public class AdminService
    {
        #region 获取管理员信息
        /// <summary>
        /// 根据编号获取管理员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetAdminById(int id)
        {
            // If anything below throws, this table is returned as is, with no columns and no rows,
            // so the caller sees an empty result rather than an error.
            DataTable dt = new DataTable();
            try
            {
                // userPwd is left out of the selected columns, so the returned table never carries
                // the password.
                string sql = string.Format("select id,adminGroup,userName,email,[name],depart,state from tb_admin where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // Tables[0] is the single result set of the select; an id with no matching row
                // gives a table with no rows.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            { 
            }
            return dt;
        }

        /// <summary>
        /// 根据用户名获取管理员
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public DataTable GetAdminByUserName(string userName)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same columns as GetAdminById; since userName is only a filter here, several rows
                // sharing a name would all be returned.
                string sql = string.Format("select id,adminGroup,userName,email,[name],depart,state from tb_admin where userName=@userName"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@userName",userName)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {
 
            }
            return dt;
        } 
        #endregion

        #region 增删改查管理员
        /// <summary>
        /// 管理员注册
        /// </summary>
        /// <param name="admin">管理员信息</param>
        /// <returns></returns>
        public bool AdminRegister(Admin admin)
        {
            bool result = false;
            try
            {
                // UserPwd is stored exactly as the model holds it, so AdminLogin must later be
                // given the password in the same form to match.
                string sql = string.Format(
                    "insert into tb_admin(adminGroup,userName,userPwd,email,[name],depart,registerIP,state) values(@adminGroup,@userName,@userPwd,@email,@name,@depart,@registerIP,@state)"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@adminGroup",admin.GroupId),
                    new SqlParameter("@userName",admin.UserName),
                    new SqlParameter("@userPwd",admin.UserPwd),
                    new SqlParameter("@email",admin.Email),
                    new SqlParameter("@name",admin.Name),
                    new SqlParameter("@depart",admin.Depart),
                    new SqlParameter("@registerIP",admin.RegisterIP),
                    new SqlParameter("@state",admin.State)
                };
                // ExecuteNonQuery returns the number of affected rows, so a successful single-row
                // insert gives 1 and true; an insert that throws is swallowed and leaves false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 检测管理员
        /// </summary>
        /// <param name="userName"></param>
        /// <returns>存在返回false</returns>
        public bool DetectionAdmin(string userName)
        {
            // Starts as true, meaning the name is free; because the catch keeps this value, a
            // failed query also reports the name as available.
            bool result = true;
            try
            {
                string sql = string.Format(
                    "select count(id) as [count] from tb_admin where userName=@userName"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@userName",userName)
                };
                // The scalar is the count column, e.g. two rows named "admin" give 2, which is
                // above 0, so the method returns false.
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    result = false;
            }
            catch
            { }
            return result;
        }
         
        /// <summary>
        /// 验证管理员登录
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public bool AdminLogin(Admin admin)
        {
            bool result = false;
            try
            {
                // The state=1 filter means a correct name and password on a row whose state is not
                // 1 counts 0 rows and returns false.
                string sql=string.Format(
                    "select count(id) as [count] from tb_admin where userName=@userName and userPwd=@userPwd and state=1"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@userName",admin.UserName),
                    new SqlParameter("@userPwd",admin.UserPwd)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 修改管理员信息
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public bool ModifyAdminInfo(Admin admin)
        {
            bool result = false;
            try
            {
                string sql = "";
                SqlParameter[] parameters;
                // A null UserPwd selects the second statement, which omits userPwd so the stored
                // password is kept; any non-null value, even an empty string, overwrites it.
                if (admin.UserPwd != null)
                    sql = string.Format("update tb_admin set adminGroup=@adminGroup,userPwd=@userPwd,email=@email,[name]=@name,depart=@depart,modifyTime=@modifyTime,state=@state where id=@id"
                    );
                else
                    sql = string.Format("update tb_admin set adminGroup=@adminGroup,email=@email,[name]=@name,depart=@depart,modifyTime=@modifyTime,state=@state where id=@id"
                    );
                // One array serves both statements; the second statement simply does not reference
                // @userPwd, and modifyTime is taken from the application's clock via DateTime.Now.
                parameters = new SqlParameter[]
                {
                    new SqlParameter("@adminGroup",admin.GroupId),
                    new SqlParameter("@userPwd",admin.UserPwd),
                    new SqlParameter("@email",admin.Email),
                    new SqlParameter("@name",admin.Name),
                    new SqlParameter("@depart",admin.Depart),
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@state",admin.State),
                    new SqlParameter("@id",admin.Id)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    result = true;
            }
            catch
            {
 
            }
            return result;
        }
        /// <summary>
        /// 修改管理员的登录信息
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public bool ModifyAdminLoginInfo(Admin admin)
        {
            bool result = false;
            try
            { 
                // Increments the counter inside the database, e.g. loginCount 4 becomes 5, and
                // stamps lastLoginTime with the database server's getdate(); rows are matched by
                // userName, so every row with that name is updated.
                string sql = string.Format("update tb_admin set loginCount=loginCount+1,lastLoginTime=getdate(),lastLoginIP=@lastLoginIP where userName=@userName");
                SqlParameter[] parameters=new SqlParameter[] 
                {
                    new SqlParameter("@lastLoginIP",admin.LastLoginIP),
                    new SqlParameter("@userName",admin.UserName)
                };
                // Returns true when at least one row was updated; an unknown userName updates
                // nothing and gives false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 删除管理员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteAdmin(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_admin where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // Deleting an id that does not exist affects 0 rows and returns false, the same
                // result as a command that failed.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        } 
        #endregion
    }
}
