using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 礼品卡（表 DB_Card）
    /// </summary>
    public class Card
    {
        /// <summary>
        /// 按卡号和密码取礼品卡，不对时为 null
        /// </summary>
        public dbCard GetModel(string cardCode, string password)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select c.*,t.Name as CardTypeName from DB_Card c left join tbCardType t on t.Id=c.cardtypeId where c.cardcode=@cardcode and c.cardpas=@cardpas",
                new SqlParameter("@cardcode", cardCode), new SqlParameter("@cardpas", password)).Tables[0];
            return dt.Rows.Count == 0 ? null : GetModel(dt.Rows[0]);
        }

        /// <summary>
        /// 是否已有以该编码开头的卡号
        /// </summary>
        public bool IsExistsBefor(string beforCode)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select count(*) from DB_Card where cardcode like @code",
                new SqlParameter("@code", beforCode + "%"))) > 0;
        }

        internal static dbCard GetModel(DataRow dr)
        {
            dbCard model = new dbCard();
            model.cardid = Convert.ToInt32(dr["cardid"]);
            model.cardcode = dr["cardcode"].ToString();
            model.cardpas = dr["cardpas"].ToString();
            model.cardprice = dr["cardprice"] is DBNull ? 0 : Convert.ToDecimal(dr["cardprice"]);
            model.cardtypeId = dr["cardtypeId"] is DBNull ? 0 : Convert.ToInt32(dr["cardtypeId"]);
            model.CardTypeName = dr["CardTypeName"].ToString();
            model.companyId = dr["companyId"] is DBNull ? 0 : Convert.ToInt32(dr["companyId"]);
            model.states = dr["states"] is DBNull ? 0 : Convert.ToInt32(dr["states"]);
            model.StartTime = dr["starttime"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["starttime"]);
            model.endtime = dr["endtime"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["endtime"]);
            model.lasttime = dr["lasttime"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["lasttime"]);
            return model;
        }
    }
}
