/*
 * Receives the payment notification that Alipay posts to this page, copies every posted form field
 * into a sorted dictionary, and passes it with the merchant settings from AlipayConfig to
 * AlipayNotify. The check result is logged to a text file, and the page acts only when the check
 * passes. A passing notification is routed by subject, body and order-number marker to one of
 * three handlers: account top-up, regular order (PM_) or group-buy order (GB_). Each handler
 * updates records through the manager fields at the bottom of the class, then may mail the buyer
 * and an administrator, as set in remind_set.xml. The reply body is success, fail, or a
 * no-parameters message, and the user is read from Session in the handlers.
 */
using BLL;
using Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.IO;
using System.Data;
using Web.Old_App_Code;

namespace Web.alipay
{
    public partial class notify_url : System.Web.UI.Page
    {
        /// <summary>
        /// Runs once per notification request, and the whole flow sits in this one method:
        /// verification, choice of branch, database updates, mails and the reply text happen in
        /// that order. Nothing after a thrown exception runs, including the final Response.Write.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every form field is copied, sign and notify_id included, so the dictionary holds
            // exactly what was posted; its Count decides below whether any notification arrived at
            // all.
            SortedDictionary<string, string> sPara = GetRequestPost();

            // Merchant settings are read fresh for each request and are only passed on to
            // AlipayNotify; none of them is used anywhere else on this page.
            AlipayConfig info = new AlipayConfig();
            string partner = info.Partner;
            string key = info.Key;
            string input_charset = info.Input_charset;
            string sign_type = info.Sign_type;
            string transport = info.Transport;

            // A GET or an empty POST yields zero form fields and goes straight to the plain-text
            // reply at the end, with no logging and no verification.
            if (sPara.Count > 0)//判断是否有带返回参数
            {
                // notify_id is passed on its own as well as inside sPara; ResponseTxt, Mysign and
                // PreSignStr are read right after construction, with no other call in between.
                AlipayNotify aliNotify = new AlipayNotify(sPara, Request.Form["notify_id"], partner, key, input_charset, sign_type, transport);				
                
                string responseTxt = aliNotify.ResponseTxt;

                string sign = Request.Form["sign"];                     //生成的签名结果
                string mysign = aliNotify.Mysign;                       //本地生成的签名结果
                // The log text gathers the verification reply, the posted and the locally computed
                // signatures, and the pre-sign string, so a failed check can be traced from the
                // file alone.
                string returnInfo = "responseTxt=" + responseTxt + "\n notify_url_log:sign=" + Request.Form["sign"] + "&mysign=" + mysign + "\n notify回来的参数：" + aliNotify.PreSignStr;
                //写日志记录
                string notifyUrlLogPath = Server.MapPath("log/" + DateTime.Now.ToString().Replace(":", "")) + ".txt";
                // The file name is the current time with colons removed, since Windows file names
                // cannot hold them; the relative log/ path resolves against this page's folder.
                // The log is written for every notification, whether it passes or not.
                AlipayFunction.log_result(notifyUrlLogPath, returnInfo);

                //判断responsetTxt是否为true，以及sign与mysign是否相等
                if (responseTxt == "true" && sign == mysign)
                {
                    // The user id comes from Session, not from the notification, so the account
                    // that gets credited is whoever owns the session on this request; Rows[0] of
                    // this table is read later by the top-up and PM_ handlers without a row-count
                    // check.
                    DataTable dtUser = um.GetUserById((Session["user"] as Models.User).Id);
                    //获取支付宝的通知返回参数
                    string trade_no = Request.Form["trade_no"];             //支付宝交易号
                    string order_no = Request.Form["out_trade_no"];	        //获取订单号
                    // total_fee is parsed with Convert.ToDecimal under the server's current
                    // culture in each branch; a missing or non-numeric value throws before any
                    // reply is written.
                    string total_fee = Request.Form["total_fee"];           //交易金额
                    string subject = Request.Form["subject"];               //商品名称、订单名称
                    string body = Request.Form["body"];                     //商品描述、订单备注、描述
                    string buyer_email = Request.Form["buyer_email"];       //买家支付宝账号
                    string trade_status = Request.Form["trade_status"];     //交易状态

                    // Only the two finished states enter this block; every other status goes to
                    // the else block, where each handler carries its own status test.
                    if (Request.Form["trade_status"] == "TRADE_FINISHED" || Request.Form["trade_status"] == "TRADE_SUCCESS")
                    {
                        // A top-up is recognised only when both subject and body equal the fixed
                        // online top-up text. This test comes before the order-number tests, so a
                        // top-up whose number contains PM_ is still treated as a top-up.
                        if (subject == "在线充值" && body == "在线充值")
                        {
                            // er is the page's shared ExpenseRecords field, and every property is
                            // set before AddExpenseRecords so the stored row reflects this
                            // payment; ExpenseType 0 is the value this page uses for a top-up.
                            er.OrderNo = order_no;
                            er.ExpenseUser = (Session["user"] as Models.User).Id;
                            er.ExpenseRemark = body;
                            er.ExpenseMoney = Convert.ToDecimal(total_fee);
                            er.ExpenseType = 0;
                            erm.AddExpenseRecords(er);
                            // The bonus lookup receives the paid amount, while the 6 and the
                            // culture string are passed as they stand. If it returns no row, the
                            // expense record is still written, but neither balance nor points
                            // change, because both updates sit inside this test.
                            DataTable gp = gpm.GetPresentedIntegral(6, er.ExpenseMoney, "zh-CN");
                            if (gp.Rows.Count > 0)
                            {
                                user.Id = er.ExpenseUser;
                                // The new totals are computed here from the values read earlier,
                                // not incremented in the database. For example, money 100.00 with
                                // a 50.00 top-up, and points 20 with presentedIntegral 5, gives
                                // Money 150.00 and PayPoints 25.
                                user.Money = Convert.ToDecimal(dtUser.Rows[0]["money"]) + er.ExpenseMoney;
                                user.PayPoints = Convert.ToInt32(dtUser.Rows[0]["payPoints"]) + Convert.ToInt32(gp.Rows[0]["presentedIntegral"]);
                                um.ModifyUserMoneyAndPayPoints(user);
                            }                            
                                //异步邮件通知
                                XmlDocument xmlDoc = new XmlDocument();
                                // The reminder settings file is reloaded on every notification.
                                // The root element must be named set; its second child node holds
                                // the mail_remind, notice_member and notice_admin flags, and the
                                // root itself carries remind_email.
                                xmlDoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                                XmlElement xe = xmlDoc.SelectSingleNode("set") as XmlElement;
                                XmlElement xep = xmlDoc.SelectSingleNode("set").ChildNodes[1] as XmlElement;
                                // The template is read before the mail_remind check, so a missing
                                // template file throws even when mail reminders are switched off.
                                string strBody = File.ReadAllText(Server.MapPath("/cn/txt_template/online_payment.txt"));
                                if (xep.GetAttribute("mail_remind") == "true")
                                {
                                    SendMailMessage smm = new SendMailMessage();
                                    smm.subject = "订单支付成功";
                                    // The placeholders [userName], [orderNo] and [orderTotal] are
                                    // replaced; the total uses the C currency format of the
                                    // server's current culture.
                                    smm.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", order_no).Replace("[orderTotal]", string.Format("{0:C}", Convert.ToDecimal(total_fee)));
                                    smm.html = true;
                                    DataTable emailer = new MailManager().GetAllEnabledMail();
                                    Random rm = new Random();
                                    // A sender is picked at random among enabled mail accounts:
                                    // Next(n) returns 0 to n-1, so with three rows any of rows 0,
                                    // 1 or 2 is used. With no rows, Next(0) returns 0 and Rows[0]
                                    // throws.
                                    DataRow dr = emailer.Rows[rm.Next(emailer.Rows.Count)];
                                    smm.from = dr["fromAddress"].ToString();
                                    smm.fromName = dr["fromName"].ToString();
                                    smm.mailDomain = dr["mailDomain"].ToString();
                                    smm.mailDomainPort = Convert.ToInt32(dr["mailDomainPort"]);
                                    smm.mailServerUserName = dr["mailServerUserName"].ToString();
                                    smm.mailServerPassWord = dr["mailServerPassWord"].ToString();
                                    // One message object serves both recipients and only mailTo
                                    // changes between the two sends, so the buyer and the
                                    // administrator get the same subject and body.
                                    if (xep.GetAttribute("notice_member") == "true")
                                    {
                                        //通知买家
                                        smm.mailTo = (Session["user"] as Models.User).Email;
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                    if (xep.GetAttribute("notice_admin") == "true")
                                    {
                                        //通知管理员
                                        smm.mailTo = xe.GetAttribute("remind_email");
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                }
                        }
                        else if (order_no.Contains("PM_"))
                        {
                            // The PM_ handler marks the order with pay status 1 and records the
                            // payment method before reading the order back. Contains is used, so
                            // PM_ may appear anywhere in the number, and a number holding both
                            // markers goes here rather than to GB_.
                            om.ModifyPayStatusByOrderNo(order_no, 1);
                            om.ModifyPaymentByOrderNo(order_no, "支付宝", "directPay");
                            DataTable op = om.GetOrderByOrderNo(order_no);
                            if (op.Rows.Count > 0)
                            {
                                DataRow opr = op.Rows[0];                                
                                DataRow ur = dtUser.Rows[0];
                                user.Id = Convert.ToInt32(ur["id"]);
                                user.Money = Convert.ToDecimal(ur["money"]);
                                // Unlike a top-up, the balance is written back unchanged and only
                                // the points grow, by the order's presentedIntegra column; 20
                                // points plus an order bonus of 8 gives 28. If the order lookup
                                // returns no row, the user is not updated, but the mails still go
                                // out.
                                user.PayPoints = Convert.ToInt32(ur["payPoints"]) + Convert.ToInt32(opr["presentedIntegra"]);
                                um.ModifyUserMoneyAndPayPoints(user);
                            }                            
                                //异步邮件通知
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                                XmlElement xe = xmlDoc.SelectSingleNode("set") as XmlElement;
                                XmlElement xep = xmlDoc.SelectSingleNode("set").ChildNodes[1] as XmlElement;
                                // PM_ and GB_ mails use the order_payment template, while top-up
                                // mails use online_payment.
                                string strBody = File.ReadAllText(Server.MapPath("/cn/txt_template/order_payment.txt"));
                                if (xep.GetAttribute("mail_remind") == "true")
                                {
                                    SendMailMessage smm = new SendMailMessage();
                                    smm.subject = "订单支付成功";
                                    smm.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", order_no).Replace("[orderTotal]", string.Format("{0:C}", Convert.ToDecimal(total_fee)));
                                    smm.html = true;
                                    DataTable emailer = new MailManager().GetAllEnabledMail();
                                    Random rm = new Random();
                                    DataRow dr = emailer.Rows[rm.Next(emailer.Rows.Count)];
                                    smm.from = dr["fromAddress"].ToString();
                                    smm.fromName = dr["fromName"].ToString();
                                    smm.mailDomain = dr["mailDomain"].ToString();
                                    smm.mailDomainPort = Convert.ToInt32(dr["mailDomainPort"]);
                                    smm.mailServerUserName = dr["mailServerUserName"].ToString();
                                    smm.mailServerPassWord = dr["mailServerPassWord"].ToString();
                                    if (xep.GetAttribute("notice_member") == "true")
                                    {
                                        //通知买家
                                        smm.mailTo = (Session["user"] as Models.User).Email;
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                    if (xep.GetAttribute("notice_admin") == "true")
                                    {
                                        //通知管理员
                                        smm.mailTo = xe.GetAttribute("remind_email");
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                }
                        }
                        else if (order_no.Contains("GB_"))
                        {
                            // The GB_ handler only updates the group-buy order's pay status and
                            // payment method; it grants no points and reads no user row.
                            gbom.ModifyPayStatusByOrderNo(order_no, 1);
                            gbom.ModifyPaymentByOrderNo(order_no, "支付宝", "directPay");
                            
                                //异步邮件通知
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                                XmlElement xe = xmlDoc.SelectSingleNode("set") as XmlElement;
                                XmlElement xep = xmlDoc.SelectSingleNode("set").ChildNodes[1] as XmlElement;
                                string strBody = File.ReadAllText(Server.MapPath("/cn/txt_template/order_payment.txt"));
                                if (xep.GetAttribute("mail_remind") == "true")
                                {
                                    SendMailMessage smm = new SendMailMessage();
                                    // Group-buy mails differ from the other handlers only in this
                                    // subject line; the body comes from the same order template.
                                    smm.subject = "团购订单支付成功";
                                    smm.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", order_no).Replace("[orderTotal]", string.Format("{0:C}", Convert.ToDecimal(total_fee)));
                                    smm.html = true;
                                    DataTable emailer = new MailManager().GetAllEnabledMail();
                                    Random rm = new Random();
                                    DataRow dr = emailer.Rows[rm.Next(emailer.Rows.Count)];
                                    smm.from = dr["fromAddress"].ToString();
                                    smm.fromName = dr["fromName"].ToString();
                                    smm.mailDomain = dr["mailDomain"].ToString();
                                    smm.mailDomainPort = Convert.ToInt32(dr["mailDomainPort"]);
                                    smm.mailServerUserName = dr["mailServerUserName"].ToString();
                                    smm.mailServerPassWord = dr["mailServerPassWord"].ToString();
                                    if (xep.GetAttribute("notice_member") == "true")
                                    {
                                        //通知买家
                                        smm.mailTo = (Session["user"] as Models.User).Email;
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                    if (xep.GetAttribute("notice_admin") == "true")
                                    {
                                        //通知管理员
                                        smm.mailTo = xe.GetAttribute("remind_email");
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                }
                        }						

                        // Reached after whichever handler ran. It is also reached when the
                        // finished status matched but no handler did, such as an order number with
                        // neither marker, so the gateway gets success in all those cases.
                        Response.Write("success");  //请不要修改或删除
                    }
                    else
                    {
                        // In this block the top-up and PM_ tests repeat the finished-status check
                        // inside their own conditions, while the GB_ test further down checks only
                        // the order number.
                        if (subject == "在线充值" && body == "在线充值" && (trade_status == "TRADE_FINISHED" || trade_status == "TRADE_SUCCESS"))
                        {
                            // The same top-up steps as in the finished-status block, with the same
                            // bonus rule and the same mail settings.
                            er.OrderNo = order_no;
                            er.ExpenseUser = (Session["user"] as Models.User).Id;
                            er.ExpenseRemark = body;
                            er.ExpenseMoney = Convert.ToDecimal(total_fee);
                            er.ExpenseType = 0;
                            erm.AddExpenseRecords(er);
                            DataTable gp = gpm.GetPresentedIntegral(6, er.ExpenseMoney, "zh-CN");
                            if (gp.Rows.Count > 0)
                            {
                                user.Id = er.ExpenseUser;
                                user.Money = Convert.ToDecimal(dtUser.Rows[0]["money"]) + er.ExpenseMoney;
                                user.PayPoints = Convert.ToInt32(dtUser.Rows[0]["payPoints"]) + Convert.ToInt32(gp.Rows[0]["presentedIntegral"]);
                                um.ModifyUserMoneyAndPayPoints(user);
                            }
                                //异步邮件通知
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                                XmlElement xe = xmlDoc.SelectSingleNode("set") as XmlElement;
                                XmlElement xep = xmlDoc.SelectSingleNode("set").ChildNodes[1] as XmlElement;
                                string strBody = File.ReadAllText(Server.MapPath("/cn/txt_template/online_payment.txt"));
                                if (xep.GetAttribute("mail_remind") == "true")
                                {
                                    SendMailMessage smm = new SendMailMessage();
                                    smm.subject = "订单支付成功";
                                    smm.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", order_no).Replace("[orderTotal]", string.Format("{0:C}", Convert.ToDecimal(total_fee)));
                                    smm.html = true;
                                    DataTable emailer = new MailManager().GetAllEnabledMail();
                                    Random rm = new Random();
                                    DataRow dr = emailer.Rows[rm.Next(emailer.Rows.Count)];
                                    smm.from = dr["fromAddress"].ToString();
                                    smm.fromName = dr["fromName"].ToString();
                                    smm.mailDomain = dr["mailDomain"].ToString();
                                    smm.mailDomainPort = Convert.ToInt32(dr["mailDomainPort"]);
                                    smm.mailServerUserName = dr["mailServerUserName"].ToString();
                                    smm.mailServerPassWord = dr["mailServerPassWord"].ToString();
                                    if (xep.GetAttribute("notice_member") == "true")
                                    {
                                        //通知买家
                                        smm.mailTo = (Session["user"] as Models.User).Email;
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                    if (xep.GetAttribute("notice_admin") == "true")
                                    {
                                        //通知管理员
                                        smm.mailTo = xe.GetAttribute("remind_email");
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                }
                        }
                        else if (order_no.Contains("PM_") && (trade_status == "TRADE_FINISHED" || trade_status == "TRADE_SUCCESS"))
                        {
                            // The same PM_ steps as above: pay status 1, payment method recorded,
                            // then points raised by the order's bonus column.
                            om.ModifyPayStatusByOrderNo(order_no, 1);
                            om.ModifyPaymentByOrderNo(order_no, "支付宝", "directPay"); 
                            DataTable op = om.GetOrderByOrderNo(order_no);
                            if (op.Rows.Count > 0)
                            {
                                DataRow opr = op.Rows[0];
                                DataRow ur = dtUser.Rows[0];
                                user.Id = Convert.ToInt32(ur["id"]);
                                user.Money = Convert.ToDecimal(ur["money"]);
                                user.PayPoints = Convert.ToInt32(ur["payPoints"]) + Convert.ToInt32(opr["presentedIntegra"]);
                                um.ModifyUserMoneyAndPayPoints(user);
                            }
                            
                                //异步邮件通知
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                                XmlElement xe = xmlDoc.SelectSingleNode("set") as XmlElement;
                                XmlElement xep = xmlDoc.SelectSingleNode("set").ChildNodes[1] as XmlElement;
                                string strBody = File.ReadAllText(Server.MapPath("/cn/txt_template/order_payment.txt"));
                                if (xep.GetAttribute("mail_remind") == "true")
                                {
                                    SendMailMessage smm = new SendMailMessage();
                                    smm.subject = "订单支付成功";
                                    smm.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", order_no).Replace("[orderTotal]", string.Format("{0:C}", Convert.ToDecimal(total_fee)));
                                    smm.html = true;
                                    DataTable emailer = new MailManager().GetAllEnabledMail();
                                    Random rm = new Random();
                                    DataRow dr = emailer.Rows[rm.Next(emailer.Rows.Count)];
                                    smm.from = dr["fromAddress"].ToString();
                                    smm.fromName = dr["fromName"].ToString();
                                    smm.mailDomain = dr["mailDomain"].ToString();
                                    smm.mailDomainPort = Convert.ToInt32(dr["mailDomainPort"]);
                                    smm.mailServerUserName = dr["mailServerUserName"].ToString();
                                    smm.mailServerPassWord = dr["mailServerPassWord"].ToString();
                                    if (xep.GetAttribute("notice_member") == "true")
                                    {
                                        //通知买家
                                        smm.mailTo = (Session["user"] as Models.User).Email;
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                    if (xep.GetAttribute("notice_admin") == "true")
                                    {
                                        //通知管理员
                                        smm.mailTo = xe.GetAttribute("remind_email");
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                }
                        }
                        else if (order_no.Contains("GB_"))
                        {
                            // This GB_ handler calls ModifyOrderStatusByOrderNo, where the
                            // finished-status block calls ModifyPayStatusByOrderNo; the
                            // payment-method update is the same in both.
                            gbom.ModifyOrderStatusByOrderNo(order_no, 1);
                            gbom.ModifyPaymentByOrderNo(order_no, "支付宝", "directPay");
                            
                                //异步邮件通知
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                                XmlElement xe = xmlDoc.SelectSingleNode("set") as XmlElement;
                                XmlElement xep = xmlDoc.SelectSingleNode("set").ChildNodes[1] as XmlElement;
                                string strBody = File.ReadAllText(Server.MapPath("/cn/txt_template/order_payment.txt"));
                                if (xep.GetAttribute("mail_remind") == "true")
                                {
                                    SendMailMessage smm = new SendMailMessage();
                                    smm.subject = "团购订单支付成功";
                                    smm.body = strBody.Replace("[userName]", (Session["user"] as Models.User).UserName).Replace("[orderNo]", order_no).Replace("[orderTotal]", string.Format("{0:C}", Convert.ToDecimal(total_fee)));
                                    smm.html = true;
                                    DataTable emailer = new MailManager().GetAllEnabledMail();
                                    Random rm = new Random();
                                    DataRow dr = emailer.Rows[rm.Next(emailer.Rows.Count)];
                                    smm.from = dr["fromAddress"].ToString();
                                    smm.fromName = dr["fromName"].ToString();
                                    smm.mailDomain = dr["mailDomain"].ToString();
                                    smm.mailDomainPort = Convert.ToInt32(dr["mailDomainPort"]);
                                    smm.mailServerUserName = dr["mailServerUserName"].ToString();
                                    smm.mailServerPassWord = dr["mailServerPassWord"].ToString();
                                    if (xep.GetAttribute("notice_member") == "true")
                                    {
                                        //通知买家
                                        smm.mailTo = (Session["user"] as Models.User).Email;
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                    if (xep.GetAttribute("notice_admin") == "true")
                                    {
                                        //通知管理员
                                        smm.mailTo = xe.GetAttribute("remind_email");
                                        //发送邮件
                                        smm.RuleSend();
                                    }
                                }
                        }						

                        // Written whatever status arrived, once the signature check has passed and
                        // the chosen handler, if any, has finished.
                        Response.Write("success");  //请不要修改或删除
                    }
                }
                else//验证失败
                {
                    // Verification failed: no record is changed and no mail is sent; only the log
                    // file written above remains.
                    Response.Write("fail");
                }
            }
            else//无通知参数
            {
                // The reply when the request carried no form fields at all.
                Response.Write("无通知参数");
            }
        }

        /// <summary>
        /// 获取支付宝POST过来的参数
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> GetRequestPost()
        {
            // The index is declared outside the loop and is only used as the loop counter.
            int i = 0;
            // SortedDictionary orders keys by the default string comparer, so enumeration follows
            // key order rather than the order the fields were posted.
            SortedDictionary<string, string> sArrary = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;

            // AllKeys lists each field name once, and a field posted several times comes back from
            // Request.Form as one comma-joined string, so Add never meets a duplicate name.
            for (i = 0; i < requestItem.Length; i++)
            {
                sArrary.Add(requestItem[i], Request.Form[requestItem[i]]);
            }
            return sArrary;
        }

        /// <summary>
        /// These are instance fields, and ASP.NET builds a new page object for each request, so
        /// user and er start empty on every notification and are filled by whichever handler runs.
        /// </summary>
        protected UserManager um = new UserManager();
        protected User user = new User();
        protected GoodsPromotionManager gpm = new GoodsPromotionManager();
        protected ExpenseRecords er = new ExpenseRecords();
        protected ExpenseRecordsManager erm = new ExpenseRecordsManager();
        protected OrderManager om = new OrderManager();
        protected GroupBuyOrderManager gbom = new GroupBuyOrderManager();
        /// <summary>
        /// This virtual path is mapped with Server.MapPath in every mail block; the leading slash
        /// resolves it from the site root rather than from this page's folder.
        /// </summary>
        protected string remindSetXmlPath = "/xml/remind_set.xml";
    }
}
