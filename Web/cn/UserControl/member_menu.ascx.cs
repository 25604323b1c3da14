using System;
using System.Web;
using System.Web.UI;
using System.Text;
using BLL;
using Models;

namespace Web.cn.UserControl
{
    public class member_menu : System.Web.UI.UserControl
    {
        protected InBoxManager ibm = new InBoxManager();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 会员中心菜单绑定
        /// </summary>
        /// <returns>菜单</returns>
        protected StringBuilder MemberMenuBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                User user = Session["user"] as User;
                if (user != null)
                {
                    int inBoxNoIsReadNum = ibm.GetInBoxNoIsReadByAddressee(user.UserName);
                    sb.AppendLine("<div class=\"member_menu\">");
                    sb.AppendLine("<h6>会员中心</h6>");
                    sb.AppendLine("<p>您好，<span class=\"red\">" + HttpUtility.HtmlEncode(user.UserName) + "</span></p>");
                    sb.AppendLine("<dl>");
                    sb.AppendLine("<dt>订单中心</dt>");
                    sb.AppendLine("<dd><a href=\"/cn/member_center/my_order.html\">我的订单</a></dd>");
                    sb.AppendLine("<dt>账户中心</dt>");
                    sb.AppendLine("<dd><a href=\"/cn/member_center/expense_records.html\">消费记录</a></dd>");
                    sb.AppendLine("<dd><a href=\"/cn/member_center/user_address.html\">收货地址</a></dd>");
                    sb.AppendLine("<dt>站内信</dt>");
                    sb.AppendLine("<dd><a href=\"/cn/member_center/in_box.html\">收件箱(<strong>" + inBoxNoIsReadNum + "</strong>)</a></dd>");
                    sb.AppendLine("<dd><a href=\"/cn/member_center/out_box.html\">发件箱</a></dd>");
                    sb.AppendLine("</dl>");
                    sb.AppendLine("<p><a href=\"/cn/user_exit.ashx\">[&nbsp;退出&nbsp;]</a></p>");
                    sb.AppendLine("</div>");
                }
            }
            catch { }
            return sb;
        }
    }
}
