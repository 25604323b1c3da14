using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    /// <summary>
    /// 购物车：account.aspx?type=0 临时购物车(tempno)，1 礼品卡，2 会员；
    /// 列出未下单的商品(DB_Car flag=0)，填写订购人后提交到 account_pay.aspx
    /// </summary>
    public class account : BasePage
    {
        protected HtmlHead Head1;
        protected head head_1;
        protected leftimg leftimg_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected bottom bottom_1;

        public string TempType = "0";
        public string ordercode = "";
        public string carmsg = "";
        public string carid = "";
        public string totalprice = "0";
        public string totalscore = "0";
        public string shipinfo = "";
        public string payinfo = "";

        private void Bind()
        {
            //购物车的所有者：礼品卡卡号、会员ID或临时购物车号
            string temp;
            if (Request.QueryString["type"] == "1")
            {
                TempType = "1";
                temp = UserCardCodeList == null ? null : UserCardCodeList[0].UserCardCode;
            }
            else if (Request.QueryString["type"] == "2")
            {
                TempType = "2";
                temp = UserMemberId;
            }
            else
            {
                temp = re.ReadCookie("tempno");
            }
            if (string.IsNullOrEmpty(temp) || !Regex.IsMatch(temp, "^[0-9]+$"))
            {
                return;
            }

            decimal sumprice = 0;
            int sumscore = 0;
            DataTable theCar = SQLAccess.GreatDs("select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.sumprice,DB_Car.sumscore,DB_Car.contents,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.propic2,DB_Shoppro.proid from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.flag=0 and DB_Car.temp='" + temp + "' order by DB_Car.carid").Tables[0];
            foreach (DataRow dr in theCar.Rows)
            {
                carid += (carid == "" ? "" : ",") + dr["carid"].ToString();
                sumprice += Convert.ToDecimal(dr["sumprice"]);
                if (dr["sumscore"] != DBNull.Value)
                {
                    sumscore += Convert.ToInt32(dr["sumscore"]);
                }
                carmsg += "<tr>";
                carmsg += "<td><a href='products_details.aspx?tid=" + dr["typeid"].ToString() + "&pid=" + dr["proid"].ToString() + "'><img src='../uploadfile/product/" + dr["propic2"].ToString() + "' border='0' width='106px' /></a></td>";
                carmsg += "<td><a href='products_details.aspx?tid=" + dr["typeid"].ToString() + "&pid=" + dr["proid"].ToString() + "'>" + dr["proname"].ToString() + "</a><br />" + dr["contents"].ToString() + "</td>";
                carmsg += "<td>" + string.Format("{0:f}", dr["price"]) + "元</td>";
                carmsg += "<td>" + dr["pronum"].ToString() + "</td>";
                carmsg += "<td>" + string.Format("{0:f}", dr["sumprice"]) + "元</td>";
                carmsg += "</tr>";
            }
            totalprice = string.Format("{0:f}", sumprice);
            totalscore = sumscore.ToString();
            ordercode = new Gift.DAL.OrderAccount().GenerateOrderCode();

            //送货方式
            DataTable ship = SQLAccess.GreatDs("select shippingid,shippingname,shippingcontent,shippingpay from DB_Shipping where flag=1").Tables[0];
            foreach (DataRow dr in ship.Rows)
            {
                shipinfo += "<input type='radio' name='ship' value='" + dr["shippingid"].ToString() + "'" + (shipinfo == "" ? " checked" : "") + " />" + dr["shippingname"].ToString() + " " + dr["shippingcontent"].ToString() + " 运费：" + string.Format("{0:f}", dr["shippingpay"]) + "<br />";
            }

            //支付方式：account_pay.aspx 以 pay=1 列出银行转账，否则列出在线支付
            DataTable pay = SQLAccess.GreatDs("select distinct payauthor from DB_Pay where flag=1").Tables[0];
            foreach (DataRow dr in pay.Rows)
            {
                payinfo += "<input type='radio' name='pay' value='" + (dr["payauthor"].ToString() == "银行转账" ? "1" : "2") + "'" + (payinfo == "" ? " checked" : "") + " />" + dr["payauthor"].ToString() + " ";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }
    }
}
