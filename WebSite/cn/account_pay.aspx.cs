/*
 * Shows the payment step of checkout using the order and contact details posted from the previous
 * step. Bind copies the posted fields into public string fields, after passing all but ship
 * through re.replace. It then builds payinfo, a run of HTML table rows with one radio button per
 * enabled payment method. The pay field chooses between bank-transfer and online methods. A
 * request without carid or cname is sent back to index.aspx.
 */
using System;
using System.Data;

namespace WebSite.cn
{
    public class account_pay : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected head head_1;
        protected leftimg leftimg_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected bottom bottom_1;


        private void Bind()
        {
            // Response.End stops the request here, so the field reads below only run when both
            // values were posted.
            if (Request.Form["carid"] == null || Request.Form["cname"] == null)
            {
                Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                Response.End();
            }


            carid = re.replace(Request.Form["carid"]);
            cname = re.replace(Request.Form["cname"]);
            tel = re.replace(Request.Form["tel"]);
            phone = re.replace(Request.Form["phone"]);
            post = re.replace(Request.Form["post"]);
            email = re.replace(Request.Form["email"]);
            address = re.replace(Request.Form["address"]);
            content = re.replace(Request.Form["content"]);
            totalprice = re.replace(Request.Form["totalprice"]);
            totalscore = re.replace(Request.Form["totalscore"]);
            // When chk1 is "1" the second contact set (cname1 to address1) is filled from the
            // first; otherwise it keeps its empty defaults.
            if (Request.Form["chk1"] == "1")
            {
                cname1 = cname;
                tel1 = tel;
                phone1 = phone;
                post1 = post;
                email1 = email;
                address1 = address;
            }
            ship = Request.Form["ship"];


            string strSql = "";
            // Posted pay "1" lists methods whose payauthor is the bank-transfer value; any other
            // value, including none, lists the online-payment methods. Only rows with flag=1 are
            // used.
            if (Request.Form["pay"] == "1")
            {
                strSql = "select payid,payname,paycontent,pay from DB_Pay where payauthor='银行转账' and flag=1";
            }
            else
            {
                strSql = "select payid,payname,paycontent,pay from DB_Pay where payauthor='在线支付' and flag=1";
            }
            DataTable dvpay = new DataTable();
            dvpay = SQLAccess.GreatDs(strSql).Tables[0];
            if (dvpay.Rows.Count > 0)
            {
                foreach (DataRow dr in dvpay.Rows)
                {

                    payinfo += "<tr>";
                    // Each radio button is named "pay" with payid as its value, so the methods
                    // form one group and the next step receives the chosen payid.
                    payinfo = payinfo + "<td width='3%' align='left' bgcolor='#FFFFFF'><input type='radio' name='pay' value='" + dr["payid"].ToString() + "'></td>";
                    string strTmp = payinfo;
                    payinfo = strTmp + "<td width='85%' align='left' bgcolor='#FFFFFF'><strong><font color='#ff0000'>" + dr["payname"].ToString() + "</font></strong><br />" + dr["paycontent"].ToString() + "</td>";
                    payinfo = payinfo + "<td width='12%' align='left' bgcolor='#FFFFFF'><strong>手续费：" + dr["pay"].ToString() + "</strong></td>";
                    payinfo += "</tr>";
                }
            }


        }
        /// <summary>
        /// Public state filled by Bind; fields that this class does not set keep the defaults shown
        /// here.
        /// </summary>
        public string carid = "0";
        public string cname = "";
        public string tel = "";
        public string phone = "";
        public string post = "";
        public string email = "";
        public string address = "";
        public string content = "";
        public string content1 = "";
        public string totalprice = "0";
        public string totalscore = "0";
        public string cname1 = "";
        public string tel1 = "";
        public string phone1 = "";
        public string post1 = "";
        public string email1 = "";
        public string address1 = "";
        public string ship = "0";
        public string payinfo = "";
        public string point = "0";
        public string gpoint = "0";
        public string cardid = "0";
        public string cardcode = "";
        public string cardpas = "";
        public string cardprice = "0";
        public string scoreprice = "0";
        public string scoremsg = "未使用积分";
        public string cardmsg = "未使用礼品卡";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }
    }
}
