/*
 * Shows the details of one order. Page_Load calls Bind on the first request. Bind reads the order
 * row named by the oid query value and fills the labels from it. It then runs follow-up queries
 * for the order's card codes, payment names, shipping fee and cart lines, and builds the cart
 * lines into an HTML string in carmsg. The price fields start at "0" and are overwritten as data
 * is found, so totalprice must be computed after every step that sets them.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gift.DAL;

namespace WebSite.cn
{
    public class order_details : BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label ordercode;
        protected Label states;
        protected Label memberid;
        protected Label ordertime;
        protected Label pay;
        protected Label lblCardCode;
        protected Label orderno;
        protected Label cname;
        protected Label sendTime;
        protected Label caddress;
        protected Label post;
        protected Label tel;
        protected Label phone;

        /// <summary>
        /// Prices are held as numeric strings. The closing total converts each one with
        /// Convert.ToSingle, which works even when no query has set it.
        /// </summary>
        public string sumprice = "0";
        public string payprice = "0";
        public string totalprice = "0";
        public string scoreprice = "0";
        public string shiprice = "0";
        public string cardprice = "0";
        public string carmsg = "";
        private readonly DALOrderCompain theOrderCompain = new DALOrderCompain();
        private readonly DALCompain theCompain = new DALCompain();
        private void Bind()
        {
            int orderId;
            if (!int.TryParse(Request.QueryString["oid"], out orderId))
            {
                return;
            }
            // Only orders whose memberid is 0 or the current member's id match. A null
            // UserMemberId turns the filter into memberid in (0,0). When no row matches, every
            // field keeps its default.
            string strsql = "select * from DB_order where orderid=" + orderId + " and memberid in (0," + (UserMemberId ?? "0") + ")";
            DataTable dt = new DataTable();
            dt= SQLAccess.GreatDs(strsql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                ordercode.Text = dt.Rows[0]["ordercode"].ToString();
                memberid.Text = dt.Rows[0]["cname"].ToString();
                var dtCardCode = new DataTable();
                dtCardCode =
                SQLAccess.GreatDs("select c.* from DB_Order o join tbOrderAccount oa " +
                " on o.OrderCode = oa.OrderCode " +
                " join DB_Card c on oa.cardid = c.cardid " +
                " where o.ordercode='" + ordercode.Text + "'").Tables[0];
                   

                // Each card code is followed by "|", so codes A and B display as "A|B|".
                foreach (DataRow dr in dtCardCode.Rows)
                {
                    lblCardCode.Text += dr["cardcode"]+"|";

                }
                // The pay column is placed inside in(...), so it can hold a comma-separated id
                // list. The matching names are joined with ";", so two ids give something like
                // "Cash;Transfer".
                string strsql1 = "select * from DB_Pay where payid in (" + dt.Rows[0]["pay"].ToString() + ")";
                DataTable dt1 = new DataTable();
                dt1 = SQLAccess.GreatDs(strsql1).Tables[0];
                pay.Text = "";
                foreach (DataRow dr1 in dt1.Rows)
                {
                    pay.Text = pay.Text != "" ? pay.Text + ";" + dr1["payname"].ToString() : dr1["payname"].ToString();
                }
                payprice = "0";
                if (dt.Rows[0]["scoreprice"].ToString() != "0")
                {
                    scoreprice = dt.Rows[0]["scoreprice"].ToString();
                }
                if (dt.Rows[0]["cardid"].ToString() != "0" && dt.Rows[0]["cardprice"].ToString() != "0")
                {
                    DataTable dtcard = SQLAccess.GreatDs("select cardcode from DB_Card where cardid=" + dt.Rows[0]["cardid"].ToString()).Tables[0];
                    if (dtcard.Rows.Count > 0)
                    {
                        cardprice = dt.Rows[0]["cardprice"].ToString();
                    }
                }
                // The shipping fee stays "0" when no shipping row matches the order's ship id.
                string strsql3 = "select * from DB_Shipping where shippingid=" + dt.Rows[0]["ship"].ToString();
                DataTable dt3 = new DataTable();
                dt3 = SQLAccess.GreatDs(strsql3).Tables[0];
                if (dt3.Rows.Count > 0)
                {
                    shiprice = dt3.Rows[0]["shippingpay"].ToString();
                }
                orderno.Text = dt.Rows[0]["content"].ToString();
                // States 0 to 3 map to fixed display texts. Any other value leaves the label's
                // existing text in place.
                if (dt.Rows[0]["states"].ToString() == "0")
                {
                    states.Text = "新订单";
                }
                if (dt.Rows[0]["states"].ToString() == "1")
                {
                    states.Text = "备货中";
                }
                if (dt.Rows[0]["states"].ToString() == "2")
                {
                    states.Text = "已发货";
                }
                if (dt.Rows[0]["states"].ToString() == "3")
                {
                    states.Text = "已完成";
                }
                ordertime.Text = dt.Rows[0]["ordertime"].ToString();
                cname.Text = dt.Rows[0]["cname1"].ToString();
                caddress.Text = dt.Rows[0]["address1"].ToString();
                tel.Text = dt.Rows[0]["tel1"].ToString();
                // An empty senddate shows nothing. Otherwise the stored value is parsed and shown
                // as year-month-day only, without the time.
                sendTime.Text = dt.Rows[0]["senddate"].ToString() == ""? "" : DateTime.Parse(dt.Rows[0]["senddate"].ToString()).ToString("yyyy-MM-dd");
                post.Text = dt.Rows[0]["post1"].ToString();
                phone.Text = dt.Rows[0]["phone1"].ToString();
                cardprice = dt.Rows[0]["cardprice"].ToString();
                // Lists only cart rows with flag=1 that belong to this order. Each row is joined
                // to its product for the name, type id and picture.
                DataTable dtCar = SQLAccess.GreatDs("select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.sumprice,DB_Car.contents,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.propic2,DB_Shoppro.proid  from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.flag=1 and DB_Car.orderid=" + dt.Rows[0]["orderid"].ToString()).Tables[0];
                if (dtCar.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dtCar.Rows)
                    {
                        // This is a running subtotal, re-formatted to two decimals on each pass.
                        // For example, lines of 12.5 and 30 give "12.50" and then "42.50".
                        sumprice = string.Format("{0:f}", Convert.ToSingle(sumprice) + Convert.ToSingle(dr1["sumprice"]));
                        // Each cart line becomes one table row: a picture linking to the product
                        // page, the name with its contents, the unit price, the quantity and the
                        // line total.
                        carmsg += "<tr bgcolor='#ffffff'>";
                        carmsg = carmsg + "<td width='25%' align='center'><a href='/cn/products_details.aspx?tid=" + dr1["typeid"] + "&pid=" + dr1["proid"] + "' target=_blank><img src='/uploadfile/product/" + dr1["propic2"] + "' align='middle' border='0' /></a></td> ";
                        carmsg = carmsg + "<td><font style='FONT-WEIGHT: bold' color='#339900'>" + dr1["proname"] + "</font>&nbsp;<br/>" + dr1["contents"] + "</td>";
                        carmsg = carmsg + "<td width='20%' align='middle'>" + string.Format("{0:f}", dr1["price"]) + " 元</td>";
                        carmsg = carmsg + "<td width='10%' align='middle'>" + dr1["pronum"] + "</td>";
                        carmsg = carmsg + "<td width='20%' align='middle'>" + string.Format("{0:f}", dr1["sumprice"]) + "元</td>";
                        carmsg += "</tr>";
                    }
                }
                // The total is the subtotal plus the payment and shipping fees, minus the card and
                // score deductions. For example, 100.00 + 0 + 10 - 20 - 5 gives "85.00".
                totalprice = string.Format("{0:f}", Convert.ToSingle(sumprice) + Convert.ToSingle(payprice) + Convert.ToSingle(shiprice) - Convert.ToSingle(cardprice) - Convert.ToSingle(scoreprice));
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
                // Binding happens only on the first request and only when oid is not an empty
                // string. A missing oid still reaches Bind, which returns early because TryParse
                // fails.
                if ((!IsPostBack) && (Request.QueryString["oid"] != ""))
                {
                    Bind();
                }
        }
    }
}
