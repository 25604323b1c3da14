using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace Gift.DAL
{
    /// <summary>
    /// 会员账户：绑定到会员的礼品卡（表 tbMemberAccount）
    /// </summary>
    public class MemberAccount
    {
        /// <summary>
        /// 会员的礼品卡（cardid、cardcode、cardprice、states）
        /// </summary>
        public DataSet GetListByMemberId(int memberId)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select c.cardid,c.cardcode,c.cardprice,c.states from tbMemberAccount m join DB_Card c on c.cardid=m.CardId where m.MemberId=@MemberId order by c.cardid",
                new SqlParameter("@MemberId", memberId));
        }

        /// <summary>
        /// 用会员账户中可用的礼品卡支付：按卡号顺序用掉足额的卡，返回用掉的张数；余额不足时不动账户，返回 -1
        /// </summary>
        public int UserSpendMoney(int memberId, decimal money)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select c.cardid,c.cardprice from tbMemberAccount m join DB_Card c on c.cardid=m.CardId where m.MemberId=@MemberId and c.states in (1,5) and (c.lasttime is null or c.lasttime>=@today) order by c.cardid",
                new SqlParameter("@MemberId", memberId), new SqlParameter("@today", DateTime.Now.Date)).Tables[0];
            string cardIds = "";
            int count = 0;
            decimal paid = 0;
            foreach (DataRow dr in dt.Rows)
            {
                if (paid >= money)
                    break;
                paid += Convert.ToDecimal(dr["cardprice"]);
                cardIds += (count++ == 0 ? "" : ",") + dr["cardid"];
            }
            if (paid < money || count == 0)
                return -1;
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update DB_Card set states=2,closeTime=getdate() where cardid in (" + cardIds + ")");
            return count;
        }
    }
}
