using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 订单（表 DB_Order）
    /// </summary>
    public class Order
    {
        public dbOrder GetModel(int orderId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select * from DB_Order where orderid=@orderid", new SqlParameter("@orderid", orderId)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            DataRow dr = dt.Rows[0];
            dbOrder model = new dbOrder();
            model.orderid = Convert.ToInt32(dr["orderid"]);
            model.ordercode = dr["ordercode"].ToString();
            model.pay = dr["pay"] is DBNull ? 0 : Convert.ToInt32(dr["pay"]);
            model.states = dr["states"] is DBNull ? 0 : Convert.ToInt32(dr["states"]);
            model.cname = dr["cname"].ToString();
            model.cname1 = dr["cname1"].ToString();
            model.tel1 = dr["tel1"].ToString();
            model.phone1 = dr["phone1"].ToString();
            model.post1 = dr["post1"].ToString();
            model.address1 = dr["address1"].ToString();
            model.content = dr["content"].ToString();
            model.Senddate = dr["sendDate"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["sendDate"]);
            model.ordertime = dr["ordertime"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["ordertime"]);
            model.languages = dr["languages"] is DBNull ? 0 : Convert.ToInt32(dr["languages"]);
            model.cardprice = dr["cardprice"] is DBNull ? 0 : Convert.ToDecimal(dr["cardprice"]);
            model.totalprice = dr["totalprice"].ToString();
            return model;
        }

        public void Add(dbOrder model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into DB_Order(orderid,ordercode,memberid,pay,ship,states,cname,cname1,tel1,phone1,post1,address1,content,sendDate,ordertime,languages,cardprice,totalprice,scoreprice,cardid,orderscore) "
                + "values(@orderid,@ordercode,0,@pay,0,@states,@cname,@cname1,@tel1,@phone1,@post1,@address1,@content,@sendDate,@ordertime,@languages,@cardprice,@totalprice,0,0,0)",
                new SqlParameter("@orderid", model.orderid), new SqlParameter("@ordercode", model.ordercode), new SqlParameter("@pay", model.pay.ToString()),
                new SqlParameter("@states", model.states), new SqlParameter("@cname", model.cname), new SqlParameter("@cname1", model.cname1),
                new SqlParameter("@tel1", model.tel1), new SqlParameter("@phone1", model.phone1), new SqlParameter("@post1", model.post1),
                new SqlParameter("@address1", model.address1), new SqlParameter("@content", model.content), new SqlParameter("@sendDate", model.Senddate),
                new SqlParameter("@ordertime", model.ordertime), new SqlParameter("@languages", model.languages), new SqlParameter("@cardprice", model.cardprice),
                new SqlParameter("@totalprice", model.totalprice));
        }
    }
}
