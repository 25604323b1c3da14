using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 经销商（表 tbCompany），每个经销商有一个后台登录（AdminId）
    /// </summary>
    public class dalCompany
    {
        private const string Fields = "Id,Name,Address,Email,Fax,Linker,Postcode,QQ,Telephone,CompanyTypeId,AdminId";

        public tbCompany GetModel(int id)
        {
            return GetModelBy("Id", id);
        }

        public tbCompany GetModelByAdminId(int adminId)
        {
            return GetModelBy("AdminId", adminId);
        }

        public tbCompany GetModelByName(string name)
        {
            return GetModelBy("Name", name);
        }

        /// <summary>
        /// 经销商列表（Id、Name ...），where 为条件，可空
        /// </summary>
        public DataSet GetList(string where)
        {
            string sql = "select " + Fields + " from tbCompany";
            if (where != null && where.Trim() != "")
                sql += " where " + where;
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql + " order by Id");
        }

        public void Add(tbCompany model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbCompany(Name,Address,Email,Fax,Linker,Postcode,QQ,Telephone,CompanyTypeId,AdminId) values(@Name,@Address,@Email,@Fax,@Linker,@Postcode,@QQ,@Telephone,@CompanyTypeId,@AdminId)",
                Parameters(model));
        }

        public void Update(tbCompany model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update tbCompany set Name=@Name,Address=@Address,Email=@Email,Fax=@Fax,Linker=@Linker,Postcode=@Postcode,QQ=@QQ,Telephone=@Telephone,CompanyTypeId=@CompanyTypeId,AdminId=@AdminId where Id=@Id",
                Parameters(model));
        }

        public void Delete(int id)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "delete from tbCompany where Id=@Id", new SqlParameter("@Id", id));
        }

        private tbCompany GetModelBy(string column, object value)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select " + Fields + " from tbCompany where " + column + "=@value",
                new SqlParameter("@value", value)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            DataRow dr = dt.Rows[0];
            tbCompany model = new tbCompany();
            model.Id = Convert.ToInt32(dr["Id"]);
            model.Name = dr["Name"].ToString();
            model.Address = dr["Address"].ToString();
            model.Email = dr["Email"].ToString();
            model.Fax = dr["Fax"].ToString();
            model.Linker = dr["Linker"].ToString();
            model.Postcode = dr["Postcode"].ToString();
            model.QQ = dr["QQ"].ToString();
            model.Telephone = dr["Telephone"].ToString();
            model.CompanyTypeId = Convert.ToInt32(dr["CompanyTypeId"]);
            model.AdminId = Convert.ToInt32(dr["AdminId"]);
            return model;
        }

        private static SqlParameter[] Parameters(tbCompany model)
        {
            return new SqlParameter[] {
                new SqlParameter("@Id", model.Id),
                new SqlParameter("@Name", model.Name),
                new SqlParameter("@Address", model.Address),
                new SqlParameter("@Email", model.Email),
                new SqlParameter("@Fax", model.Fax),
                new SqlParameter("@Linker", model.Linker),
                new SqlParameter("@Postcode", model.Postcode),
                new SqlParameter("@QQ", model.QQ),
                new SqlParameter("@Telephone", model.Telephone),
                new SqlParameter("@CompanyTypeId", model.CompanyTypeId),
                new SqlParameter("@AdminId", model.AdminId)
            };
        }
    }
}
