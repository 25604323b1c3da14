using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 礼品卡类别（表 tbCardType）
    /// </summary>
    public class DALCardType
    {
        /// <summary>
        /// 礼品卡类别列表（Id、Name、ProfessionAreaTypeId），where 为条件，可空
        /// </summary>
        public DataSet GetList(string where)
        {
            string sql = "select Id,Name,ProfessionAreaTypeId from tbCardType";
            if (where != null && where.Trim() != "")
                sql += " where " + where;
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql + " order by Id");
        }

        /// <summary>
        /// 专区的礼品卡类别（Id、Name、专区名 ProfessionAreaTypeName）
        /// </summary>
        public DataSet GetList(int professionAreaTypeId)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select c.Id,c.Name,c.ProfessionAreaTypeId,p.Name as ProfessionAreaTypeName from tbCardType c left join tbProfessionAreaType p on p.Id=c.ProfessionAreaTypeId where c.ProfessionAreaTypeId=@ProfessionAreaTypeId order by c.Id",
                new SqlParameter("@ProfessionAreaTypeId", professionAreaTypeId));
        }

        public tbCardType GetModel(int id)
        {
            return GetModelBy("Id", id);
        }

        public tbCardType GetModelByName(string name)
        {
            return GetModelBy("Name", name);
        }

        /// <summary>
        /// 没有礼品卡用到的类别才可删除
        /// </summary>
        public bool IsDelete(string id)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select count(*) from DB_Card where cardtypeId=@Id",
                new SqlParameter("@Id", int.Parse(id)))) == 0;
        }

        public void Add(tbCardType model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbCardType(Name,ProfessionAreaTypeId) values(@Name,@ProfessionAreaTypeId)",
                new SqlParameter("@Name", model.Name), new SqlParameter("@ProfessionAreaTypeId", model.ProfessionAreaTypeId));
        }

        public void Delete(int id)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "delete from tbCardType where Id=@Id", new SqlParameter("@Id", id));
        }

        private static tbCardType GetModelBy(string column, object value)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select Id,Name,ProfessionAreaTypeId from tbCardType where " + column + "=@value",
                new SqlParameter("@value", value)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            tbCardType model = new tbCardType();
            model.CardTypeId = Convert.ToInt32(dt.Rows[0]["Id"]);
            model.Name = dt.Rows[0]["Name"].ToString();
            model.ProfessionAreaTypeId = Convert.ToInt32(dt.Rows[0]["ProfessionAreaTypeId"]);
            return model;
        }
    }
}
