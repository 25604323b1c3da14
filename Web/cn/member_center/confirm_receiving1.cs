/*
 * Confirms receipt of the session member's order named by the posted orderNo, using the order
 * manager for numbers containing PM_ and the group-buy manager for GB_. Each branch checks the
 * order against the user's Id, updates its status, then emails the member and the shop as the
 * reminder XML allows. It replies with "1" or "0" as plain text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Models;
using BLL;
using Web.Old_App_Code;
using System.Web.SessionState;
using System.Web.Services;

namespace Web.cn.member_center {
    /// <summary>
    ///confirm_receiving 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class confirm_receiving1 : System.Web.IHttpHandler, IRequiresSessionState {
        /// <summary>
        /// The root element "set" of this file holds remind_email, and its second child holds the
        /// mail_remind, notice_member and notice_admin switches.
        /// </summary>
        protected string remindSetXmlPath = "/xml/remind_set.xml"; //提醒设置XML文件路径
        protected OrderManager om = new OrderManager(); //声明订单表管理器
        protected GroupBuyOrderManager gbom = new GroupBuyOrderManager(); //声明团购订单表管理器

        public void ProcessRequest(HttpContext context) {
            // If orderNo or the session user is missing, or the number has neither prefix, nothing
            // is written. PM_ is tested first, so a number containing both prefixes counts as a
            // regular order.
            if (context.Request.Form["orderNo"] != null && context.Session["user"] != null) {
                if (context.Request.Form["orderNo"].Contains("PM_")) {
                    // The && short-circuits, so the status is only changed when the lookup by user
                    // Id and order number returns a row.
                    if (om.GetOrderByOrderUserAndOrderNo((context.Session["user"] as User).Id, context.Request.Form["orderNo"]).Rows.Count > 0 && om.ModifyOrderStatusAndDeliveryStatusByOrderNo(context.Request.Form["orderNo"], 1, 2)) {
                        //配置邮件发送参数
                        XmlDocument doc = new XmlDocument();
                        doc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                        XmlElement rootElement = doc.SelectSingleNode("set") as XmlElement;
                        XmlElement operationElement = (doc.SelectSingleNode("set").ChildNodes[1] as XmlElement);

                        // The switches must equal the exact string "true"; any other value or a
                        // missing attribute skips the mail.
                        if (operationElement.GetAttribute("mail_remind") == "true") {
                            //发送邮件通知会员
                            SendMailMessage smm = new SendMailMessage();
                            string bodyStr = System.IO.File.ReadAllText(context.Server.MapPath("/cn/txt_template/confirm_receiving.txt"));
                            smm.subject = "收货确认";
                            smm.body = bodyStr.Replace("[userName]", (context.Session["user"] as User).UserName).Replace("[orderNo]", context.Request.Form["orderNo"]);
                            smm.html = true;
                            //随机读取一个邮件信息；
                            MailManager mm = new MailManager();
                            // One enabled sending account is picked at random, since Next(Count)
                            // gives 0..Count-1, for example 0, 1 or 2 for three rows. With no
                            // rows, Next(0) gives 0 and Rows[0] throws after the status was saved,
                            // so no reply is written.
                            DataTable dt = mm.GetAllEnabledMail();
                            Random rm = new Random();
                            DataRow thisDR = dt.Rows[rm.Next(dt.Rows.Count)];
                            smm.from = thisDR["fromAddress"].ToString(); //发送源地址
                            smm.fromName = thisDR["fromName"].ToString(); //发送人名称
                            smm.mailDomain = thisDR["mailDomain"].ToString(); //服务器邮件域
                            smm.mailDomainPort = Convert.ToInt32(thisDR["mailDomainPort"]); //服务器邮件域端口
                            smm.mailServerUserName = thisDR["mailServerUserName"].ToString(); //验证登录邮件服务器用户名
                            smm.mailServerPassWord = thisDR["mailServerPassWord"].ToString(); //验证登录邮件服务器密码

                            if (operationElement.GetAttribute("notice_member") == "true") {
                                smm.mailTo = (context.Session["user"] as User).Email; //发送目的地址
                                smm.RuleSend();
                            }

                            // The same message is reused with only mailTo changed, so the shop
                            // gets the member's wording from the same account.
                            if (operationElement.GetAttribute("notice_admin") == "true") {
                                //发送邮件通知商家
                                smm.mailTo = rootElement.GetAttribute("remind_email");
                                smm.RuleSend();
                            }
                        }

                        // "1" is written only after the status change and any mails, so an
                        // exception while mailing leaves the order updated with no reply.
                        context.Response.Write("1");
                    }
                    else {
                        context.Response.Write("0");
                    }
                }
                else if (context.Request.Form["orderNo"].Contains("GB_")) {
                    // Same flow as the PM_ branch against group-buy orders, sharing the template
                    // and subject.
                    if (gbom.GetGroupBuyOrderByOrderUserAndOrderNo((context.Session["user"] as User).Id, context.Request.Form["orderNo"]).Rows.Count > 0 && gbom.ModifyOrderStatusAndDeliveryStatusByOrderNo(context.Request.Form["orderNo"], 1, 2)) {
                        //配置邮件发送参数
                        XmlDocument doc = new XmlDocument();
                        doc.Load(HttpContext.Current.Server.MapPath(remindSetXmlPath));
                        XmlElement rootElement = doc.SelectSingleNode("set") as XmlElement;
                        XmlElement operationElement = (doc.SelectSingleNode("set").ChildNodes[1] as XmlElement);

                        if (operationElement.GetAttribute("mail_remind") == "true") {
                            //发送邮件通知会员
                            SendMailMessage smm = new SendMailMessage();
                            string bodyStr = System.IO.File.ReadAllText(context.Server.MapPath("/cn/txt_template/confirm_receiving.txt"));
                            smm.subject = "收货确认";
                            smm.body = bodyStr.Replace("[userName]", (context.Session["user"] as User).UserName).Replace("[orderNo]", context.Request.Form["orderNo"]);
                            smm.html = true;
                            //随机读取一个邮件信息；
                            MailManager mm = new MailManager();
                            DataTable dt = mm.GetAllEnabledMail();
                            Random rm = new Random();
                            DataRow thisDR = dt.Rows[rm.Next(dt.Rows.Count)];
                            smm.from = thisDR["fromAddress"].ToString(); //发送源地址
                            smm.fromName = thisDR["fromName"].ToString(); //发送人名称
                            smm.mailDomain = thisDR["mailDomain"].ToString(); //服务器邮件域
                            smm.mailDomainPort = Convert.ToInt32(thisDR["mailDomainPort"]); //服务器邮件域端口
                            smm.mailServerUserName = thisDR["mailServerUserName"].ToString(); //验证登录邮件服务器用户名
                            smm.mailServerPassWord = thisDR["mailServerPassWord"].ToString(); //验证登录邮件服务器密码

                            if (operationElement.GetAttribute("notice_member") == "true") {
                                smm.mailTo = (context.Session["user"] as User).Email; //发送目的地址
                                smm.RuleSend();
                            }

                            if (operationElement.GetAttribute("notice_admin") == "true") {
                                //发送邮件通知商家
                                smm.mailTo = rootElement.GetAttribute("remind_email");
                                smm.RuleSend();
                            }
                        }

                        context.Response.Write("1");
                    }
                    else {
                        context.Response.Write("0");
                    }
                }
            }
        }

        public bool IsReusable {
            get {
                return false;
            }
        }
    }
}
