/*
 * Keeps a user's delivery addresses in tb_userAddress: listing all or only the default ones,
 * fetching one, adding, editing, deleting, and setting the isDefault flag per user or per address.
 * Every operation is inline parameterized SQL run through SqlHelper on its own connection, so no
 * two calls share a transaction. A single default address depends only on the order of callers'
 * calls. They clear the flag for the whole user with ModifyUserAddressIsDefaultByUser, then set it
 * on one row with ModifyUserAddressIsDefaultById. Any exception comes back as an empty table or
 * false.
 */
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 配送地址数据服务类
    /// </summary>
    public class UserAddressService
    {
        /// <summary>
        /// 按用户获取收货地址
        /// </summary>
        /// <param name="user">用户ID</param>
        /// <returns></returns>
        public DataTable GetUserAddressByUser(int user)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // There is no ORDER BY, so the server picks the listing order. [user] is bracketed
                // because USER is a T-SQL keyword.
                string sql = string.Format("select id,consignee,region,address,zipcode,telephone,mobile,isDefault from tb_userAddress where [user]=@user");
                SqlParameter[] parms =
                {
                    new SqlParameter("@user",user)
                };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql,parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 按用户获取默认收货地址
        /// </summary>
        /// <param name="user">用户ID</param>
        /// <returns></returns>
        public DataTable GetDefaultUserAddressByUser(int user)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Nothing in these statements limits isDefault=1 to one row per user. This can
                // return several rows, or none when no address is flagged, so callers reading
                // Rows[0] need to check the count first.
                string sql = string.Format("select id,consignee,region,address,zipcode,telephone,mobile,isDefault from tb_userAddress where [user]=@user and isDefault=1");
                SqlParameter[] parms =
                {
                    new SqlParameter("@user",user)
                };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 按收货地址ID获取收货地址
        /// </summary>
        /// <param name="id">收货地址ID</param>
        /// <returns></returns>
        public DataTable GetUserAddressById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Unlike the per-user queries, this also returns [user], so a caller can compare
                // the owner with the expected user before acting on the address.
                string sql = string.Format("select id,[user],consignee,region,address,zipcode,telephone,mobile,isDefault from tb_userAddress where id=@id");
                SqlParameter[] parms =
                {
                    new SqlParameter("@id",id)
                };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 新增收货地址
        /// </summary>
        /// <param name="userAddress">收货地址实体类</param>
        /// <returns></returns>
        public bool AddUserAddress(UserAddress userAddress)
        {
            bool ret = false;
            try
            {
                // isDefault is written as given. Adding a default address does not clear the flag
                // on the user's other addresses; that takes a separate
                // ModifyUserAddressIsDefaultByUser call first.
                string sql = string.Format("insert into tb_userAddress([user],consignee,region,address,zipcode,telephone,mobile,isDefault) values(@user,@consignee,@region,@address,@zipcode,@telephone,@mobile,@isDefault)");

                // The owner comes from UserId. A null property gives a parameter with no value, so
                // SqlClient fails the statement as a missing parameter and the method returns
                // false.
                SqlParameter[] parms =
                {
                    new SqlParameter("@user",userAddress.UserId),
                    new SqlParameter("@consignee",userAddress.Consignee),
                    new SqlParameter("@region",userAddress.Region),
                    new SqlParameter("@address",userAddress.Address),
                    new SqlParameter("@zipcode",userAddress.Zipcode),
                    new SqlParameter("@telephone",userAddress.Telephone),
                    new SqlParameter("@mobile",userAddress.Mobile),
                    new SqlParameter("@isDefault",userAddress.IsDefault)
                };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 按用户更改是否默认收货地址
        /// </summary>
        /// <param name="user">用户ID</param>
        /// <param name="isDefault">是否默认</param>
        /// <returns></returns>
        public bool ModifyUserAddressIsDefaultByUser(int user, int isDefault)
        {
            bool ret = false;
            try
            {
                // Sets the flag on every address of the user at once: with isDefault 0 and three
                // addresses, all three rows change and true is returned. A user with no addresses
                // affects nothing and gets false, which looks the same as an error.
                string sql = string.Format("update tb_userAddress set isDefault=@isDefault where [user]=@user");

                SqlParameter[] parms =
                {
                    new SqlParameter("@isDefault",isDefault),
                    new SqlParameter("@user",user)
                };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 按收货地址ID更改是否默认收货地址
        /// </summary>
        /// <param name="id">收货地址ID</param>
        /// <param name="isDefault">是否默认</param>
        /// <returns></returns>
        public bool ModifyUserAddressIsDefaultById(int id, int isDefault)
        {
            bool ret = false;
            try
            {
                // Changes one row by id without checking its owner. When used after the per-user
                // clear, the two statements run separately, so another call can land between them.
                string sql = string.Format("update tb_userAddress set isDefault=@isDefault where id=@id");

                SqlParameter[] parms =
                {
                    new SqlParameter("@isDefault",isDefault),
                    new SqlParameter("@id",id)
                };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 更改收货地址
        /// </summary>
        /// <param name="userAddress">收货地址实体类</param>
        /// <returns></returns>
        public bool ModifyUserAddress(UserAddress userAddress)
        {
            bool ret = false;
            try
            {
                // [user] is not in the SET list, so an edit keeps the address with its user.
                // isDefault is written as given, with the same one-default rule as AddUserAddress.
                string sql = string.Format("update tb_userAddress set consignee=@consignee,region=@region,address=@address,zipcode=@zipcode,telephone=@telephone,mobile=@mobile,"+
                                          "isDefault=@isDefault where id=@id");

                SqlParameter[] parms =
                {
                    new SqlParameter("@consignee",userAddress.Consignee),
                    new SqlParameter("@region",userAddress.Region),
                    new SqlParameter("@address",userAddress.Address),
                    new SqlParameter("@zipcode",userAddress.Zipcode),
                    new SqlParameter("@telephone",userAddress.Telephone),
                    new SqlParameter("@mobile",userAddress.Mobile),
                    new SqlParameter("@isDefault",userAddress.IsDefault),
                    new SqlParameter("@id",userAddress.Id)
                };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 删除收货地址
        /// </summary>
        /// <param name="id">收货地址ID</param>
        /// <returns></returns>
        public bool DeleteUserAddress(int id)
        {
            bool ret = false;
            try
            {
                string sql = string.Format("delete from tb_userAddress where id=@id");

                SqlParameter[] parms =
                {
                    new SqlParameter("@id",id)
                };

                // Deleting the default address leaves the user with no address flagged until
                // another one is set by id.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
    }
}
