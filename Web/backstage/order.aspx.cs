/*
 * This code-behind is a back-office editor for one order, chosen by the id and orderNo query
 * parameters. Page_Load sends the browser to login.html when the session lacks an admin user or
 * language version. On the first load it fills the server controls from the order row and binds
 * the goods repeater. The protected helpers build HTML fragments as strings, and each one re-reads
 * the order or region tables on its own. On submit, btnSubmit_Click fills the shared Order object
 * from control values and raw form fields, then passes it to the order manager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Web.Old_App_Code;

namespace Web.backstage
{
    public partial class order : System.Web.UI.Page
    {
        protected BLL.RegionManager rm = new BLL.RegionManager();
        /// <summary>
        /// Only btnSubmit_Click fills this Order instance, and the page creates a new one for each
        /// request.
        /// </summary>
        protected Models.Order or = new Models.Order();
        protected BLL.OrderManager om = new BLL.OrderManager();
        protected BLL.OrderGoodsEntitysManager ogem = new BLL.OrderGoodsEntitysManager();
        protected BLL.GoodsEntitysSpecificationsManager gesm = new BLL.GoodsEntitysSpecificationsManager();

        protected string ot = "";
        protected string registerTime = "";
        protected string registerIP = "";

        protected BLL.DeliveryWayManager dwm = new BLL.DeliveryWayManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys are required because ProvincesBind and DeliveryWayBind call ToString on
            // language_version. Response.End stops the rest of the request after the redirect
            // script is written.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            // This registers Region_ajax with AjaxPro so that client script on the page can call
            // its methods.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(Region_ajax));
            if (!this.IsPostBack)
            {
                // Both parameters must be present, or the controls and the repeater stay empty on
                // first load.
                if (Request.QueryString["id"] != null && Request.QueryString["orderNo"] != null)
                {
                    #region
                    OrderBind();
                    rptOrderGoodsEntitysBind();
                    #endregion
                }
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        protected StringBuilder PrintBind()
        {
            StringBuilder sbHTML = new StringBuilder();
            try
            {
                // The two query values are URL-encoded so that characters such as & inside them do
                // not split the new query string. An exception leaves the button out and returns
                // an empty builder.
                if (Request.QueryString["id"] != null && Request.QueryString["orderNo"] != null)
                {
                    sbHTML.AppendLine("<input id=\"btnPrint\" type=\"button\" class=\"formButton\" value=\"打印订单\" onclick=\"javascript:window.open('order_report_forms.aspx?id=" + HttpUtility.UrlEncode(Request.QueryString["id"]) + "&orderNo=" + HttpUtility.UrlEncode(Request.QueryString["orderNo"]) + "');\" />");
                }
            }
            catch { }
            return sbHTML;
        }

        private void rptOrderGoodsEntitysBind()
        {
            // The items are looked up by orderNo, while every other lookup in this page uses id.
            rptOrderGoodsEntitys.DataSource = ogem.GetOrderGoodsEntitysByOrderNo(Request.QueryString["orderNo"]);
            rptOrderGoodsEntitys.DataBind();
        }

        /// <summary>
        /// The text is built as one bracketed "name：value" pair per specification row, with
        /// &amp;nbsp;&amp;nbsp; between pairs. For example, two rows give
        /// "[Color：Red]&amp;nbsp;&amp;nbsp;[Size：L]". Any exception returns whatever text was built
        /// before it.
        /// </summary>
        protected string GetGoodsEntitysSpecifications(object goodsEntitysId)
        {
            string specifications = "";
            try
            {
                DataTable dt = gesm.FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(Convert.ToInt32(goodsEntitysId));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    specifications += (i > 0 ? "&nbsp;&nbsp;" : "") + "[" + dt.Rows[i]["specificationsName"] + "：" + dt.Rows[i]["specificationsValueName"] + "]";
                }
            }
            catch { }
            return specifications;
        }

        protected StringBuilder ProvincesBind()
        {
            StringBuilder sbHTML = new StringBuilder();
            try
            {
                sbHTML.AppendLine("<select id=\"selectProvinces\" name=\"provinces\">");
                sbHTML.AppendLine("<option value=\"0\">请选择...</option>");
                DataTable dtProvinces = rm.GetRegionByParentRegionAndLanguageVersion(0, Session["language_version"].ToString());

                DataTable dtOrder = om.GetOrderById(Convert.ToInt32(Request.QueryString["id"]));
                // The region is stored as "province,city". The value "A,B" gives province A and
                // city B. A value with no comma puts the whole string in both the province and the
                // city.
                string provinces = dtOrder.Rows[0]["region"].ToString().IndexOf(",") != -1 ? dtOrder.Rows[0]["region"].ToString().Split(',').GetValue(0).ToString() : dtOrder.Rows[0]["region"].ToString();
                string city = dtOrder.Rows[0]["region"].ToString().IndexOf(",") != -1 ? dtOrder.Rows[0]["region"].ToString().Split(',').GetValue(1).ToString() : dtOrder.Rows[0]["region"].ToString();
                // When no province name matches, show stays 0. The city lookup then asks for
                // children of parent 0, which is the same query as the province list.
                int show = 0;
                foreach (DataRow dr in dtProvinces.Rows)
                {
                    if (provinces == dr["regionName"].ToString())
                        show = Convert.ToInt32(dr["id"]);
                    // Province options carry the region id as their value. City options carry the
                    // region name, and btnSubmit_Click turns the posted id back into a name.
                    sbHTML.AppendLine("<option value=\"" + dr["id"] + "\" " + (provinces == dr["regionName"].ToString() ? "selected='selected'" : "") + ">" + dr["regionName"] + "</option>");
                }
                sbHTML.AppendLine("</select><span id=\"spanCity\" style=\"color: #000000;\">");
                DataTable dtCity = rm.GetRegionByParentRegionAndLanguageVersion(show, Session["language_version"].ToString());
                // No city select is written when the province has no child regions. On submit the
                // city field is then not posted, so the region is saved without a comma.
                if (dtCity.Rows.Count > 0)
                {
                    sbHTML.AppendLine("<select id=\"selectCity\" name=\"city\">");
                    sbHTML.AppendLine("<option value=\"0\">请选择...</option>");
                    foreach (DataRow dr in dtCity.Rows)
                    {
                        sbHTML.AppendLine("<option value=\"" + dr["regionName"] + "\" " + (city == dr["regionName"].ToString() ? "selected='selected'" : "") + ">" + dr["regionName"] + "</option>");
                    }
                    sbHTML.AppendLine("</select>");
                }
                sbHTML.AppendLine("</span>");
            }
            catch { }
            return sbHTML;
        }

        private void OrderBind()
        {
            try
            {
                // A missing or non-numeric id, or any other exception, leaves every control blank
                // with no message.
                DataTable dt = om.GetOrderById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    lblOrderNo.InnerText = dr["orderNo"].ToString();
                    lblCreateTime.InnerText = dr["createTime"].ToString();
                    // The totals are shown with a "￥" prefix and a "元" suffix. btnSubmit_Click
                    // strips exactly these two marks to parse the goods total, so changing this
                    // format would break that parse.
                    lblGoodsTotal.InnerText = "￥" + dr["goodsTotal"].ToString() + "元";
                    lblOrderTotal.InnerText = "￥" + dr["orderTotal"].ToString() + "元";
                    selectPayment.Value = dr["payment"].ToString();
                    txtDeliveryMoney.Value = dr["deliveryMoney"].ToString();
                    selectPayStatus.Value = dr["payStatus"].ToString();
                    spanPostscript.InnerText = dr["postscript"].ToString();
                    spOrderRemark.InnerText = dr["orderRemark"].ToString();
                    selectDeliveryStatus.Value = dr["deliveryStatus"].ToString();
                    selectOrderStatus.Value = dr["orderStatus"].ToString();
                    txtConsignee.Value = dr["consignee"].ToString();
                    txtAddress.Value = dr["address"].ToString();
                    txtZipCode.Value = dr["zipCode"].ToString();
                    txtTelephone.Value = dr["telephone"].ToString();
                    txtMobile.Value = dr["mobile"].ToString();
                    txtPresentedIntegra.Value = dr["presentedIntegra"].ToString();
                }
            }
            catch { }
        }

        protected StringBuilder DeliveryWayBind()
        {
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                DataTable dtDeliveryWayHTML = dwm.GetDeliveryWayByLanguageVersion(Session["language_version"].ToString());
                DataTable dtOrder = om.GetOrderById(Convert.ToInt32(Request.QueryString["id"]));
                foreach (DataRow dr in dtDeliveryWayHTML.Rows)
                {
                    // Each option uses the delivery way name as both its value and its text. An
                    // option is preselected when the name equals the order's stored deliveryWay.
                    stringBuilder.AppendLine("<option value=\"" + dr["deliveryWayName"].ToString() + "\" " + (dr["deliveryWayName"].ToString() == dtOrder.Rows[0]["deliveryWay"].ToString() ? "selected='selected'" : "") + ">" + dr["deliveryWayName"].ToString() + "</option>");
                }
                // A fixed extra option is always added after the table's rows and is preselected
                // by the same name comparison.
                stringBuilder.AppendLine("<option value=\"卖家承担运费\" " + ("卖家承担运费" == dtOrder.Rows[0]["deliveryWay"].ToString() ? "selected='selected'" : "") + ">卖家承担运费</option>");
                return stringBuilder;
            }
            catch
            {
                // On an exception, the options built so far are returned, which can be none.
                return stringBuilder;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            try
            {
                if (Request.QueryString["id"] != null)
                {
                    or.Id = Convert.ToInt32(Request.QueryString["id"]);
                    // The goods total is parsed back out of the label text and not read from the
                    // database.
                    or.GoodsTotal = Convert.ToDecimal(lblGoodsTotal.InnerText.Replace("￥", "").Replace("元", ""));
                    // The order total is recomputed as goods total plus delivery money. For
                    // example, "￥100元" and 12.5 give 112.5. The lblOrderTotal text is not read.
                    or.OrderTotal = Convert.ToDecimal(lblGoodsTotal.InnerText.Replace("￥", "").Replace("元", "")) + Convert.ToDecimal(txtDeliveryMoney.Value);
                    // The delivery way comes from the raw form because its options are written by
                    // DeliveryWayBind and are not a server control.
                    or.DeliveryWay = Request.Form["deliveryWay"];
                    or.Payment = selectPayment.Value;
                    or.DeliveryMoney = Convert.ToDecimal(txtDeliveryMoney.Value);
                    or.Postscript = spanPostscript.InnerText;
                    or.PayStatus = Convert.ToInt32(selectPayStatus.Value);
                    or.DeliveryStatus = Convert.ToInt32(selectDeliveryStatus.Value);
                    or.OrderStatus = Convert.ToInt32(selectOrderStatus.Value);
                    or.Consignee = txtConsignee.Value;
                    // The posted province value is a region id, and the placeholder option posts
                    // "0". If no row comes back, Rows[0] throws and the catch shows the failure
                    // alert.
                    DataTable dtRegion = rm.GetRegionById(Convert.ToInt32(Request.Form["provinces"]));
                    // The province name and the posted city are joined as "Province,City", the
                    // same format ProvincesBind splits.
                    or.Region = dtRegion.Rows[0]["regionName"].ToString() + (Request.Form["city"] != null ? ("," + Request.Form["city"]) : "");
                    or.Address = txtAddress.Value;
                    or.ZipCode = txtZipCode.Value;
                    or.Telephone = txtTelephone.Value;
                    or.Mobile = txtMobile.Value;
                    or.PresentedIntegra = Convert.ToInt32(txtPresentedIntegra.Value);
                    // A true result from modifyOrder shows a success alert and goes to
                    // order_list.aspx. A false result shows the failure alert and stays on the
                    // page.
                    if (om.modifyOrder(or))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"order_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>selectIsExitItem(\"selectUserRank\",\"" + HttpUtility.JavaScriptStringEncode(Request.Form["userRank"]) + "\");alert(\"更新失败！\");</script>");
                }
            }
            catch
            {
                // Any exception reaches this branch, including a bad decimal or integer in the
                // inputs. JavaScriptStringEncode stops the posted value from ending the script's
                // string literal.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>selectIsExitItem(\"selectUserRank\",\"" + HttpUtility.JavaScriptStringEncode(Request.Form["userRank"]) + "\");alert(\"更新失败！\");</script>");
            }
        }

        protected void rptOrderGoodsEntitys_ItemCommand(object source, RepeaterCommandEventArgs e)
        {

        }

    }
}
