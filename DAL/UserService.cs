/*
 * Reads and writes member rows in tb_user through SqlHelper, joining tb_userRank where a rank name
 * is needed, with every statement sent as parameterized SQL on the connection string
 * SqlConnectionString.conn. The class has no fields, so no state carries from one call to the next
 * and no call order is enforced; the summaries pair DetectionUser with registration and UserLogin
 * with ModifyUserLoginInfo. Each method runs its statement inside a try with an empty catch, so a
 * database error reaches the caller only as the method's starting value: an empty DataTable, 0, or
 * the initial flag.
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
    /// 会员数据库访问类
    /// </summary>
    public class UserService
    {
        /// <summary>
        /// 根据语言版本获取所有会员Email和用户名
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        public DataTable GetAllUserEmailByLanguageVersion(string languageVersion)
        {
            // Starts as an empty table so that a failed query and a language version with no
            // members look the same to the caller: zero rows.
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select id,userName,email from tb_user where languageVersion=@languageVersion");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@languageVersion",languageVersion)			
				};
                // ExecuteDataset fills a DataSet, and the single SELECT yields exactly one table,
                // so Tables[0] holds the id, userName and email rows.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 会员登录
        /// </summary>
        /// <param name="user">会员类</param>
        public DataTable UserLogin(User user)
        {
            DataTable dt = new DataTable();
            try
            {
                // A row comes back only when name, password and language version all match, so an
                // empty table means the login failed. The LEFT JOIN keeps a member whose userRank
                // has no tb_userRank row, returning rankName as NULL. The id column is qualified
                // as a.id because both tables have an id. userRank is renamed rankId for the
                // caller.
                string sql = string.Format("select a.id,userRank as rankId,rankName,userName,userPwd,email,[money],payPoints,state from tb_user a left join tb_userRank b on a.userRank=b.id where userName=@userName and userPwd=@userPwd and a.languageVersion=@languageVersion");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@userName",user.UserName),
                    new SqlParameter("@userPwd",user.UserPwd),
                    new SqlParameter("@languageVersion",user.LanguageVersion)
				};
                // Callers test the row count: one row means a match. The password is compared as
                // stored, so UserRegister and ModifyUserPwd must write it in the same form that
                // UserLogin receives.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 会员注册
        /// </summary>
        /// <param name="user">会员类</param>
        public int UserRegister(User user)
        {
            int id = 0;
            try
            {
                // The INSERT returns no result set, so the trailing SELECT @@identity is the first
                // result ExecuteScalar sees. It carries the identity value just generated for the
                // new row.
                string sql = string.Format("insert into tb_user(userRank,userName,userPwd,email,registerIP,languageVersion) values(@userRank,@userName,@userPwd,@email,@registerIP,@languageVersion) select @@identity as id");                
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@userRank",user.RankId),
                    new SqlParameter("@userName",user.UserName),
                    new SqlParameter("@userPwd",user.UserPwd),
                    new SqlParameter("@email",user.Email),
                    new SqlParameter("@registerIP",user.RegisterIP),
                    new SqlParameter("@languageVersion",user.LanguageVersion)
				};
                // @@identity comes back as a numeric value, and Convert.ToInt32 turns it into the
                // new member id. If the insert throws, id stays 0, so 0 means registration failed.
                id = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters));
            }
            catch
            {

            }
            return id;
        }

        /// <summary>
        /// 新增会员
        /// </summary>
        /// <param name="user">会员类</param>
        public bool AddUser(User user)
        {
            bool flag = false;
            try
            {
                // Unlike UserRegister, this also sets money, payPoints and state at creation. The
                // appended SELECT does not change ExecuteNonQuery's result, which counts only the
                // rows affected.
                string sql = string.Format("insert into tb_user(userRank,userName,userPwd,email,registerIP,[money],payPoints,state,languageVersion) values(@userRank,@userName,@userPwd,@email,@registerIP,@money,@payPoints,@state,@languageVersion) select @@identity as id");                
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@userRank",user.RankId),
                    new SqlParameter("@userName",user.UserName),
                    new SqlParameter("@userPwd",user.UserPwd),
                    new SqlParameter("@email",user.Email),
                    new SqlParameter("@registerIP",user.RegisterIP),
                    new SqlParameter("@money",user.Money),
                    new SqlParameter("@payPoints",user.PayPoints),
                    new SqlParameter("@state",user.State),
                    new SqlParameter("@languageVersion",user.LanguageVersion)
				};
                // A successful single-row insert reports 1 affected row, which sets the flag to
                // true. An exception leaves it false.
                if(Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters))>0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 会员注册时检测用户名是否已存在(为真时为不存在，为假时为存在)
        /// </summary>
        /// <param name="userName">用户名</param>
        public bool DetectionUser(string userName)
        {
            // The flag is inverted: true means the name is free. It starts true, so an exception
            // during the check also reports the name as available.
            bool flag = true;
            try
            {
                // The count is not filtered by languageVersion, so a name taken under any language
                // version counts as taken.
                string sql = string.Format("select count(id) as [count] from tb_user where userName=@userName");
                SqlParameter[] parameters =
                {
                    new SqlParameter("@userName",userName)
                };
                // For example, one existing row gives a count of 1, which is greater than 0, so
                // the flag becomes false and the name is treated as in use.
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = false;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 根据编号获取会员信息
        /// </summary>
        /// <param name="id">编号</param>
        public DataTable GetUserById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Style 121 formats the date as yyyy-mm-dd hh:mi:ss.mmm, and nvarchar(10) keeps
                // only the first ten characters, the yyyy-mm-dd date part. userPwd is not
                // selected, unlike in UserLogin.
                string sql = string.Format("select a.id,userRank,rankName,userName,email,convert(nvarchar(10),registerTime,121) as registerTime,registerIP,[money],payPoints,question,answer,nickName,sex,telephone,fax,mobile,address,qq,msn,wangwang,state from tb_user a left join tb_userRank b on a.userRank=b.id where a.id=@id");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id",id)			
				};
                // An unknown id yields an empty table, not an error, so callers should check the
                // row count before reading row 0.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 修改会员余额和金币
        /// </summary>
        /// <param name="user">会员类</param>
        public bool ModifyUserMoneyAndPayPoints(User user)
        {
            bool flag = false;
            try
            {
                // Writes absolute values, not increments, so the caller must compute the new
                // balance and points before calling.
                string sql = string.Format("update tb_user set [money]=@money,payPoints=@payPoints where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@money",user.Money),
                    new SqlParameter ("@payPoints",user.PayPoints),
                    new SqlParameter ("@id",user.Id)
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
        /// 修改会员
        /// </summary>
        /// <param name="user">会员类</param>
        public bool ModifyUser(User user)
        {
            bool flag = false;
            try
            {
                string sql = "";
                // A null UserPwd selects the statement that leaves the stored password untouched.
                // Any non-null value, including an empty string, overwrites it.
                if (user.UserPwd != null)
                    sql = string.Format("update tb_user set userRank=@userRank,userPwd=@userPwd,email=@email,modifyTime=@modifyTime,[money]=@money,payPoints=@payPoints,state=@state where id=@id");
                else
                    sql = string.Format("update tb_user set userRank=@userRank,email=@email,modifyTime=@modifyTime,[money]=@money,payPoints=@payPoints,state=@state where id=@id");
                // The parameter array always includes @userPwd. The second statement does not
                // reference it, so one array serves both forms. modifyTime is taken from the web
                // server's clock through DateTime.Now, not from the database.
                SqlParameter[] parameters = {
					new SqlParameter ("@userRank",user.RankId),
                    new SqlParameter ("@email",user.Email),
                    new SqlParameter ("@userPwd",user.UserPwd),
                    new SqlParameter ("@modifyTime",DateTime.Now),
                    new SqlParameter ("@money",user.Money),
                    new SqlParameter ("@payPoints",user.PayPoints),
                    new SqlParameter ("@state",user.State),
                    new SqlParameter ("@id",user.Id)
				};
                // True when the id matched a row. A missing id affects 0 rows and returns false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 修改会员个人信息
        /// </summary>
        /// <param name="user">会员类</param>
        public bool ModifyUserInfo(User user)
        {
            bool flag = false;
            try
            {
                // Updates only the profile and contact columns. Rank, money, password and state
                // are left to ModifyUser and the other dedicated methods.
                string sql = string.Format("update tb_user set email=@email,modifyTime=@modifyTime,nickName=@nickName,sex=@sex,telephone=@telephone,fax=@fax,mobile=@mobile,address=@address,qq=@qq,msn=@msn,wangwang=@wangwang where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@email",user.Email),
                    new SqlParameter ("@modifyTime",DateTime.Now),
                    new SqlParameter ("@nickName",user.NickName),
                    new SqlParameter ("@sex",user.Sex),
                    new SqlParameter ("@telephone",user.Telephone),
                    new SqlParameter ("@fax",user.Fax),
                    new SqlParameter ("@mobile",user.Mobile),
                    new SqlParameter ("@address",user.Address),
                    new SqlParameter ("@qq",user.Qq),
                    new SqlParameter ("@msn",user.Msn),
                    new SqlParameter ("@wangwang",user.Wangwang),                
                    new SqlParameter ("@id",user.Id)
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
        /// 修改会员登录信息
        /// </summary>
        /// <param name="user">会员类</param>
        public bool ModifyUserLoginInfo(User user)
        {
            bool flag = true;
            try
            {
                // loginCount is incremented inside the UPDATE itself, so no prior read is needed
                // and concurrent logins each add one. In SQL, a NULL loginCount stays NULL after
                // +1.
                string sql = string.Format("update tb_user set lastLoginTime=@lastLoginTime,lastLoginIP=@lastLoginIP,loginCount=loginCount+1 where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@lastLoginTime",user.LastLoginTime),
                    new SqlParameter ("@lastLoginIP",user.LastLoginIP),
                    new SqlParameter ("@id",user.Id)
				};
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = false;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 修改会员密码找回问题
        /// </summary>
        /// <param name="user">会员类</param>
        public bool ModifyUserQuestion(User user)
        {
            bool flag = false;
            try
            {
                // Stores the question and answer exactly as given. A missing id changes nothing
                // and yields false.
                string sql = string.Format("update tb_user set question=@question,answer=@answer where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@question",user.Question),
                    new SqlParameter ("@answer",user.Answer),
                    new SqlParameter ("@id",user.Id)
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
        /// 修改会员密码
        /// </summary>
        /// <param name="user">会员类</param>
        public bool ModifyUserPwd(User user)
        {
            bool flag = false;
            try
            {
                // Only the password column changes. The caller supplies UserPwd in the same form
                // that UserLogin compares against.
                string sql = string.Format("update tb_user set userPwd=@userPwd where id=@id");
                SqlParameter[] parameters = {
					new SqlParameter ("@userPwd",user.UserPwd),
                    new SqlParameter ("@id",user.Id)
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
        /// 删除会员
        /// </summary>
        /// <param name="id">编号</param>
        public bool DeleteUser(int id)
        {
            bool flag = false;
            try
            {
                // Removes the tb_user row only. No other table is touched here.
                string sql = string.Format("delete from tb_user where id=@id");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id",id)			
				};
                // True only when a row was actually deleted. Deleting an id that does not exist,
                // or deleting the same id twice, returns false.
                if(Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters))>0)
                    flag = true;
            }
            catch
            {
  
            }
            return flag;   
        }
    }
}
