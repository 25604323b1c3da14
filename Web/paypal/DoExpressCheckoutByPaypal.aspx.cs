/*
 * Completes a PayPal Express Checkout after the buyer returns from PayPal, and books the payment.
 * Page_Load takes the token from session or from the token query value and calls
 * GetExpressCheckoutDetails with retries. It stores the payer id, amount and currency in session,
 * then calls ECReceiptLink_ServerClick directly, which reads those session values back to send
 * DoExpressCheckoutPayment. On success, the pt query value picks the booking: 1 marks a normal
 * order paid and adds its bonus points, 2 marks a group-buy order paid, and 0 records a prepaid
 * top-up. Each of these paths can send reminder mail and then redirects to a member page. A
 * non-success ACK stores the decoded response in session and redirects to APIError.aspx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using com.paypal.sdk.services;
using com.paypal.sdk.util;
using System.Data.SqlClient;
using System.Globalization;
namespace Web.paypal
{
    public class DoExpressCheckoutByPaypal : System.Web.UI.Page
    {
        /// <summary>
        /// Business managers used by the three booking paths; er and user are reused as value
        /// holders for the top-up record and the money and points update.
        /// </summary>
        protected BLL.GoodsPromotionManager gpm = new BLL.GoodsPromotionManager();
        protected Models.ExpenseRecords er = new Models.ExpenseRecords();
        protected BLL.ExpenseRecordsManager erm = new BLL.ExpenseRecordsManager();
        protected BLL.UserManager um = new BLL.UserManager();
        protected Models.User user = new Models.User();
        protected BLL.OrderManager om=new BLL.OrderManager();
        protected BLL.GroupBuyOrderManager gbom=new BLL.GroupBuyOrderManager();
        /// <summary>
        /// Site-relative path of the reminder settings, mapped to disk with MapPath before each
        /// load.
        /// </summary>
        protected string remindSetXmlPath = "/xml/remind_set.xml";
        /// <summary>
        /// A token already in session is kept; the query value is used only when the session has
        /// none.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //PayPal带回的token（设置Session["TOKEN"]的SetExpressCheckout步骤不在项目中）
            if (Session["TOKEN"] == null)
                Session["TOKEN"] = Request.QueryString["token"];
            // PayPalAPIInitialize supplies the configured caller, and the request is encoded as
            // name-value pairs carrying METHOD and TOKEN.
            NVPCallerServices caller = Old_App_Code.PayPalAPI.PayPalAPIInitialize();

            NVPCodec encoder = new NVPCodec();
            encoder["METHOD"] = "GetExpressCheckoutDetails";
            encoder["TOKEN"] = Session["TOKEN"].ToString();

            string pStrrequestforNvp = encoder.Encode();
            string pStresponsenvp;
            // The call is made once and then retried up to tryCount times with no delay, so at
            // most 11 calls are made. i runs from 0 to 10, and a failure at i = 10 writes the
            // exception message and ends the response. A successful call breaks out with
            // pStresponsenvp assigned.
            int tryCount = 10;
            int i = 0;
            while (true)
            {
                try
                {
                    pStresponsenvp = caller.Call(pStrrequestforNvp);
                }
                catch (Exception ex)
                {
                    if (i < tryCount)
                    {
                        i++;
                        continue;
                    }
                    Response.Write(ex.Message);
                    Response.Flush();
                    Response.End();
                    return;
                }
                break;
            }
            NVPCodec decoder = new NVPCodec();
            decoder.Decode(pStresponsenvp);

            string strAck = decoder["ACK"];
            // Both Success and SuccessWithWarning count as success; a missing ACK takes the error
            // path.
            if (strAck != null && (strAck == "Success" || strAck == "SuccessWithWarning"))
            {
                string step = Old_App_Code.Util.BuildResponse(decoder, "Review Order", "Step 3: DoExpressCheckoutPayment");

                // These session values are the only payer, amount and currency input that
                // ECReceiptLink_ServerClick receives, so they must be set before the call below.
                Session["PAYERID"] = decoder["PAYERID"];
                Session["Amount"] = decoder["AMT"];
                Session["Currency"] = decoder["CURRENCYCODE"];

                // Called directly with null arguments, so the payment completes in this same
                // request without a further click.
                ECReceiptLink_ServerClick(null, null);
            }
            else
            {
                // The whole decoder is kept in session for the error page; the query text itself
                // carries no detail.
                Session["errorresult"] = decoder;
                string strerror = "API=Error Detail ";
                Response.Redirect("APIError.aspx?" + strerror);
            }
        }
        /// <summary>
        /// Sends DoExpressCheckoutPayment with the token, payer id, amount and currency from
        /// session, and with the paymentType query value as the payment action. It then books the
        /// result according to pt, using the OrderID query value as the order or top-up number.
        /// </summary>
        private void ECReceiptLink_ServerClick(object sender, EventArgs e)
        {
            NVPCallerServices caller = Old_App_Code.PayPalAPI.PayPalAPIInitialize();

            NVPCodec encoder = new NVPCodec();
            encoder["METHOD"] = "DoExpressCheckoutPayment";

            encoder["TOKEN"] = Session["TOKEN"].ToString();
            encoder["PAYERID"] = Session["PAYERID"].ToString();
            encoder["AMT"] = Session["Amount"].ToString();
            encoder["PAYMENTACTION"] = Request.QueryString["paymentType"];
            // as string yields null if the session value is missing or is not a string.
            encoder["CURRENCYCODE"] = Session["Currency"] as string;
            string pStrrequestforNvp = encoder.Encode();
            // Unlike the details call, this call is made once with no retry.
            string pStresponsenvp = caller.Call(pStrrequestforNvp);
            
            NVPCodec decoder = new NVPCodec();
            decoder.Decode(pStresponsenvp);

            string strAck = decoder["ACK"];
            if (strAck != null && (strAck == "Success" || strAck == "SuccessWithWarning"))
            {
                // amt is PayPal's amount text, such as 25.00. It is parsed below with the
                // invariant culture so the dot is read as the decimal point whatever the server
                // culture.
                string TransactionID = GetTransactionPara(decoder, "TRANSACTIONID");
                string orderNo = Request.QueryString["OrderID"];
                string amt = GetTransactionPara(decoder, "AMT");
                // The current user's row is loaded only when a user is in session; the branches
                // below use it only under the same check.
                DataTable tbUser = Session["user"] != null ? um.GetUserById((Session["user"] as Models.User).Id) : null;
                // pt selects the booking; a value other than 0, 1 or 2 matches no branch, and the
                // method then ends without a redirect.
                if (Request.QueryString["pt"] == "1")
                {
                    DataTable tbPaidOrder = om.GetOrderByOrderNo(orderNo);
                    // The order must exist and the captured amount must cover orderTotal; e.g. amt
                    // 19.99 against an orderTotal of 25.00 redirects to the order page without
                    // marking it paid, while 25.00 or more continues.
                    if (tbPaidOrder.Rows.Count == 0 || Convert.ToDecimal(amt, CultureInfo.InvariantCulture) < Convert.ToDecimal(tbPaidOrder.Rows[0]["orderTotal"]))
                    {
                        Response.Redirect("/member_center/order_info.html?orderNo=" + orderNo);
                        return;
                    }
                    // The order is marked paid whether or not a user is logged in; the block below
                    // only adds points and sends mail for a logged-in user.
                    om.ModifyPayStatusByOrderNo(orderNo, 1);
                    if (Session["user"] != null)
                    {
                        DataTable tbOrder = om.GetOrderByOrderNo(orderNo);
                        DataRow rowOrder = tbOrder.Rows[0];
                        DataRow rowTbUser = tbUser.Rows[0];
                        user.Id = Convert.ToInt32(rowTbUser["id"]);
                        user.Money = Convert.ToDecimal(rowTbUser["money"]);
                        // Money is written back unchanged, and pay points grow by the order's
                        // presentedIntegra; e.g. 300 stored plus 20 gives 320.
                        user.PayPoints = Convert.ToInt32(rowTbUser["payPoints"]) + Convert.ToInt32(rowOrder["presentedIntegra"]);
                        // && short-circuits, so the pay status is set again, the payment recorded
                        // and the mail sent only when the user update succeeded.
                        if (um.ModifyUserMoneyAndPayPoints(user) && om.ModifyPayStatusByOrderNo(orderNo, 1))//订单变更为已付款状态
                        {
                            om.ModifyPaymentByOrderNo(orderNo, "Paypal", "Paypal");
                            XmlDocument docRemind = new XmlDocument();
                            docRemind.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                            // The root set element holds remind_email, used as the admin
                            // recipient. Its second child node, ChildNodes[1], holds the
                            // mail_remind, notice_member and notice_admin switches, each compared
                            // with "true".
                            XmlElement elementRemind = (docRemind.SelectSingleNode("set") as XmlElement);//邮件地址节点
                            XmlElement elementRemindOrder = (docRemind.SelectSingleNode("set").ChildNodes[1] as XmlElement);//提醒下单节点
                            // The template's [userName], [orderNo] and [orderTotal] placeholders
                            // are replaced below; {0:C} formats the total in the current culture's
                            // currency format.
                            string strBody = System.IO.File.ReadAllText(Server.MapPath("/cn/txt_template/order_payment.txt"));//提醒邮件样本

                            if (elementRemindOrder.GetAttribute("mail_remind") == "true")
                            {
                                Old_App_Code.SendMailMessage sendMail = new Old_App_Code.SendMailMessage();
                                sendMail.subject = "订单支付成功";
                                sendMail.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", rowOrder["orderNo"].ToString()).Replace("[orderTotal]", String.Format("{0:C}", Convert.ToDecimal(rowOrder["orderTotal"])));
                                sendMail.html = true;
                                DataTable tbMailServer = new BLL.MailManager().GetAllEnabledMail();
                                Random ra = new Random();
                                // One enabled mail server is picked at random: Next(n) returns 0
                                // to n-1, so with three rows any of rows 0, 1 or 2 can be chosen.
                                // At least one enabled row is needed.
                                DataRow rowMailServer = tbMailServer.Rows[ra.Next(tbMailServer.Rows.Count)];
                                sendMail.from = rowMailServer["fromAddress"].ToString();
                                sendMail.fromName = rowMailServer["fromName"].ToString();
                                sendMail.mailDomain = rowMailServer["mailDomain"].ToString();
                                sendMail.mailDomainPort = Convert.ToInt32(rowMailServer["mailDomainPort"]);
                                sendMail.mailServerUserName = rowMailServer["mailServerUserName"].ToString();
                                sendMail.mailServerPassWord = rowMailServer["mailServerPassWord"].ToString();
                                // When both switches are on, the same message object is sent
                                // twice, with only mailTo changed in between.
                                if (elementRemindOrder.GetAttribute("notice_member") == "true")
                                {
                                    sendMail.mailTo = (Session["user"] as Models.User).Email;
                                    sendMail.RuleSend();
                                }
                                if (elementRemindOrder.GetAttribute("notice_admin") == "true")
                                {
                                    sendMail.mailTo = elementRemind.GetAttribute("remind_email");
                                    sendMail.RuleSend();
                                }
                            }
                        }
                    }
                    Response.Redirect("/member_center/order_info.html?orderNo=" + orderNo);
                }
                else if (Request.QueryString["pt"] == "2")//团购订单
                {
                    // Group-buy orders go through the same existence and amount check against
                    // their own table.
                    DataTable tbPaidOrder = gbom.GetGroupBuyOrderByOrderNo(orderNo);
                    if (tbPaidOrder.Rows.Count == 0 || Convert.ToDecimal(amt, CultureInfo.InvariantCulture) < Convert.ToDecimal(tbPaidOrder.Rows[0]["orderTotal"]))
                    {
                        Response.Redirect("/member_center/group_buy_order_info.html?orderNo=" + orderNo);
                        return;
                    }
                    gbom.ModifyPayStatusByOrderNo(orderNo, 1);
                    if (Session["user"] != null)
                    {
                        DataTable tbOrder = gbom.GetGroupBuyOrderByOrderNo(orderNo);
                        DataRow rowOrder = tbOrder.Rows[0];
                        // Unlike pt 1, no money or points change here; mail depends on
                        // ModifyOrderStatusByOrderNo succeeding.
                        if (gbom.ModifyOrderStatusByOrderNo(orderNo, 1))
                        {
                            gbom.ModifyPaymentByOrderNo(orderNo, "Paypal", "Paypal");
                            XmlDocument docRemind = new XmlDocument();
                            docRemind.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                            XmlElement elementRemind = (docRemind.SelectSingleNode("set") as XmlElement);//邮件地址节点
                            XmlElement elementRemindOrder = (docRemind.SelectSingleNode("set").ChildNodes[1] as XmlElement);//提醒下单节点
                            // Uses the same order_payment template as normal orders.
                            string strBody = System.IO.File.ReadAllText(Server.MapPath("/cn/txt_template/order_payment.txt"));//提醒邮件样本

                            if (elementRemindOrder.GetAttribute("mail_remind") == "true")
                            {
                                Old_App_Code.SendMailMessage sendMail = new Old_App_Code.SendMailMessage();
                                sendMail.subject = "订单支付成功";
                                sendMail.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", rowOrder["orderNo"].ToString()).Replace("[orderTotal]", String.Format("{0:C}", Convert.ToDecimal(rowOrder["orderTotal"])));
                                sendMail.html = true;
                                DataTable tbMailServer = new BLL.MailManager().GetAllEnabledMail();
                                Random ra = new Random();
                                DataRow rowMailServer = tbMailServer.Rows[ra.Next(tbMailServer.Rows.Count)];
                                sendMail.from = rowMailServer["fromAddress"].ToString();
                                sendMail.fromName = rowMailServer["fromName"].ToString();
                                sendMail.mailDomain = rowMailServer["mailDomain"].ToString();
                                sendMail.mailDomainPort = Convert.ToInt32(rowMailServer["mailDomainPort"]);
                                sendMail.mailServerUserName = rowMailServer["mailServerUserName"].ToString();
                                sendMail.mailServerPassWord = rowMailServer["mailServerPassWord"].ToString();
                                if (elementRemindOrder.GetAttribute("notice_member") == "true")
                                {
                                    sendMail.mailTo = (Session["user"] as Models.User).Email;
                                    sendMail.RuleSend();
                                }
                                if (elementRemindOrder.GetAttribute("notice_admin") == "true")
                                {
                                    sendMail.mailTo = elementRemind.GetAttribute("remind_email");
                                    sendMail.RuleSend();
                                }
                            }
                        }
                    }
                    Response.Redirect("/member_center/group_buy_order_info.html?orderNo=" + orderNo);
                }
                else if (Request.QueryString["pt"] == "0")//预存款充值
                {
                    // A top-up is booked only for a logged-in user; otherwise only the redirect
                    // runs.
                    if (Session["user"] != null)
                    {
                        er.OrderNo = orderNo;
                        er.ExpenseUser = (Session["user"] as Models.User).Id;
                        // The credited amount is the amount PayPal reports, parsed with the
                        // invariant culture.
                        er.ExpenseMoney = Convert.ToDecimal(amt, CultureInfo.InvariantCulture);
                        er.ExpenseRemark = "预存金额";
                        er.ExpenseType = 0;
                        if (erm.AddExpenseRecords(er))//预存款充值及支付状态变更
                        {
                            // Looks up bonus points for this amount. In this method the user's
                            // money and points are updated only when a promotion row comes back;
                            // e.g. money 100 plus amt 50.00 gives 150, and points 300 plus
                            // presentedIntegral 20 gives 320.
                            DataTable promotion = gpm.GetPresentedIntegral(6, er.ExpenseMoney, "zh-CN");
                            if (promotion.Rows.Count > 0)
                            {
                                user.Id = er.ExpenseUser;
                                user.Money = Convert.ToDecimal(tbUser.Rows[0]["money"]) + er.ExpenseMoney;
                                user.PayPoints = Convert.ToInt32(tbUser.Rows[0]["payPoints"]) + Convert.ToInt32(promotion.Rows[0]["presentedIntegral"]);
                                um.ModifyUserMoneyAndPayPoints(user);
                            }
                            XmlDocument docRemind = new XmlDocument();
                            docRemind.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                            XmlElement elementRemind = (docRemind.SelectSingleNode("set") as XmlElement);//邮件地址节点
                            XmlElement elementRemindOrder = (docRemind.SelectSingleNode("set").ChildNodes[1] as XmlElement);//提醒下单节点
                            // Top-ups use the online_payment template and fill [orderTotal] from
                            // the credited amount.
                            string strBody = System.IO.File.ReadAllText(Server.MapPath("/cn/txt_template/online_payment.txt"));//提醒邮件样本

                            if (elementRemindOrder.GetAttribute("mail_remind") == "true")
                            {
                                Old_App_Code.SendMailMessage sendMail = new Old_App_Code.SendMailMessage();
                                sendMail.subject = "订单支付成功";
                                sendMail.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", er.OrderNo).Replace("[orderTotal]", String.Format("{0:C}", Convert.ToDecimal(er.ExpenseMoney)));
                                sendMail.html = true;
                                DataTable tbMailServer = new BLL.MailManager().GetAllEnabledMail();
                                Random ra = new Random();
                                DataRow rowMailServer = tbMailServer.Rows[ra.Next(tbMailServer.Rows.Count)];
                                sendMail.from = rowMailServer["fromAddress"].ToString();
                                sendMail.fromName = rowMailServer["fromName"].ToString();
                                sendMail.mailDomain = rowMailServer["mailDomain"].ToString();
                                sendMail.mailDomainPort = Convert.ToInt32(rowMailServer["mailDomainPort"]);
                                sendMail.mailServerUserName = rowMailServer["mailServerUserName"].ToString();
                                sendMail.mailServerPassWord = rowMailServer["mailServerPassWord"].ToString();
                                if (elementRemindOrder.GetAttribute("notice_member") == "true")
                                {
                                    sendMail.mailTo = (Session["user"] as Models.User).Email;
                                    sendMail.RuleSend();
                                }
                                if (elementRemindOrder.GetAttribute("notice_admin") == "true")
                                {
                                    sendMail.mailTo = elementRemind.GetAttribute("remind_email");
                                    sendMail.RuleSend();
                                }
                            }
                        }
                    }
                    Response.Redirect("/cn/member_center/expense_records.html");
                }
            }
            else
            {
                // A failed payment call takes the same error route as Page_Load.
                Session["errorresult"] = decoder;
                string strerror = "API=Error Detail ";
                Response.Redirect("APIError.aspx?" + strerror);
            }
        }
        /// <summary>
        /// Returns the named field from the decoded response, or the text Error,not found when no
        /// decoder is passed.
        /// </summary>
        public static string GetTransactionPara(NVPCodec decoder, string keyName)
        {
            if (decoder != null)
            {
                return decoder[keyName];
            }
            else
            {
                return "Error,not found";
            }
        }
        /// <summary>
        /// The order id comes from Request["OrderID"], which searches the query string, form,
        /// cookies and server variables; the property returns -1 when the value is absent or not an
        /// integer.
        /// </summary>
        private int OrderID
        {
            get
            {
                int id;
                if (!int.TryParse(Request["OrderID"], out id))
                    id = -1;
                return id;
            }
        }
    }
}
