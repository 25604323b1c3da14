/*
 * Applies one order status, delivery status and pay status, chosen in the form, to each order id
 * in the comma-separated "oId" query value. On first load GetOrderNo lists those orders' numbers
 * in a label; btnSubmit_Click performs the updates and alerts the result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Models;
using BLL;


namespace Web.backstage {
    /// <summary>
    /// order_bulk 的摘要说明
    /// </summary>
    public partial class order_bulk : System.Web.UI.Page {
        protected OrderManager om = new OrderManager(); //声明订单表管理器

        protected void Page_Load(object sender, EventArgs e) {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null) {
                //验证是否登录
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            if (!IsPostBack) {
                if (Request.QueryString["oId"] != null) {
                    GetOrderNo();
                }
            }
        }

        private void GetOrderNo() {
            try {
                String oId = Request.QueryString["oId"];
                string[] strId = oId.Split(',');
                int j = 0;
                foreach (string i in strId) {
                    DataTable dtOrder = om.GetOrderById(Convert.ToInt32(i));
                    // The first number is written bare and each later one after a line break, so
                    // "3,7" lists two bracketed numbers separated by "<br />". An id with no row
                    // throws on Rows[0], and the swallowed exception ends the listing there.
                    if (j == 0)
                        lblOrderNo.InnerHtml += "[" + dtOrder.Rows[0]["orderNo"].ToString() + "]";
                    else
                        lblOrderNo.InnerHtml += "<br />[" + dtOrder.Rows[0]["orderNo"].ToString() + "]";
                    j++;
                }
            }
            catch { }
        }

        protected void btnSubmit_Click(object sender, EventArgs e) {
            try {
                String oId = Request.QueryString["oId"];
                string[] strId = oId.Split(',');
                // Ids are updated one at a time. If one throws, the calls already made are not
                // undone here and the failure alert is shown.
                foreach (string i in strId) {
                    om.BulkModifyOrderById(Convert.ToInt32(i), selectOrderStatus.Value, selectDeliveryStatus.Value, selectPayStatus.Value);
                }
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"order_list.aspx\";</script>");
            }
            catch {
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
            }
        }
    }
}
