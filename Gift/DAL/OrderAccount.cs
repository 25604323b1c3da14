using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 订单所用的礼品卡（表 tbOrderAccount）；后台下单时 CardAdded=0，订单提交后为 1
    /// </summary>
    public class OrderAccount
    {
        /// <summary>
        /// 未完成的后台订单（OrderCode）
        /// </summary>
        public DataSet GetNoComplateAccountList()
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select distinct OrderCode from tbOrderAccount where CardAdded=0 order by OrderCode");
        }

        /// <summary>
        /// 新订单号：年月日时分秒毫秒
        /// </summary>
        public string GenerateOrderCode()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// 订单所用的礼品卡
        /// </summary>
        public List<dbCard> GetCardAccountList(string orderCode)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select c.*,t.Name as CardTypeName from tbOrderAccount a join DB_Card c on c.cardid=a.CardId left join tbCardType t on t.Id=c.cardtypeId where a.OrderCode=@OrderCode order by a.AddDate",
                new SqlParameter("@OrderCode", orderCode)).Tables[0];
            List<dbCard> list = new List<dbCard>();
            foreach (DataRow dr in dt.Rows)
                list.Add(Card.GetModel(dr));
            return list;
        }

        public void AddCardToCardAccount(string orderCode, int cardId)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbOrderAccount(OrderCode,CardId,CardAdded,AddDate) select @OrderCode,@CardId,0,getdate() from DB_Card where cardid=@CardId and cardid not in (select CardId from tbOrderAccount where OrderCode=@OrderCode)",
                new SqlParameter("@OrderCode", orderCode), new SqlParameter("@CardId", cardId));
        }

        /// <summary>
        /// 订单已提交：其礼品卡记为已用
        /// </summary>
        public void UpdateComplateAccount(string orderCode)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update tbOrderAccount set CardAdded=1 where OrderCode=@OrderCode;update DB_Card set states=2,closeTime=getdate() where cardid in (select CardId from tbOrderAccount where OrderCode=@OrderCode)",
                new SqlParameter("@OrderCode", orderCode));
        }

        public void DeleOrderAccount(string orderCode, string cardCode)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "delete from tbOrderAccount where OrderCode=@OrderCode and CardAdded=0 and CardId in (select cardid from DB_Card where cardcode=@cardcode)",
                new SqlParameter("@OrderCode", orderCode), new SqlParameter("@cardcode", cardCode));
        }
    }
}
