using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 专区（表 tbProfessionAreaType），礼品卡类别和商品属于专区
    /// </summary>
    public class DALProfessionAreaType
    {
        /// <summary>
        /// 专区列表（Id、Name），where 为条件，可空
        /// </summary>
        public DataSet GetList(string where)
        {
            string sql = "select Id,Name from tbProfessionAreaType";
            if (where != null && where.Trim() != "")
                sql += " where " + where;
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql + " order by Id");
        }

        public tbProfessionAreaType GetModel(int id)
        {
            return GetModel("select Id,Name from tbProfessionAreaType where Id=@Id", id);
        }

        /// <summary>
        /// 礼品卡类别所属的专区
        /// </summary>
        public tbProfessionAreaType GetModelByCardTypeId(int cardTypeId)
        {
            return GetModel("select p.Id,p.Name from tbProfessionAreaType p join tbCardType c on c.ProfessionAreaTypeId=p.Id where c.Id=@Id", cardTypeId);
        }

        /// <summary>
        /// 没有礼品卡类别和商品用到的专区才可删除
        /// </summary>
        public bool isDelete(string id)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select (select count(*) from tbCardType where ProfessionAreaTypeId=@Id)+(select count(*) from DB_Shoppro where ProfessionAreaTypeId=@Id)",
                new SqlParameter("@Id", int.Parse(id)))) == 0;
        }

        public void Add(tbProfessionAreaType model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbProfessionAreaType(Name) values(@Name)", new SqlParameter("@Name", model.Name));
        }

        public void Delete(int id)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "delete from tbProfessionAreaType where Id=@Id", new SqlParameter("@Id", id));
        }

        private static tbProfessionAreaType GetModel(string sql, int id)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, new SqlParameter("@Id", id)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            tbProfessionAreaType model = new tbProfessionAreaType();
            model.Id = Convert.ToInt32(dt.Rows[0]["Id"]);
            model.Name = dt.Rows[0]["Name"].ToString();
            return model;
        }
    }
}
