/*
 * Backstage page that lists delivery ways for the current session language, with paging and
 * sorting, and deletes them one by one or in bulk. Page_Load stops unauthenticated requests before
 * anything binds. DeliveryWayBind reads page, sort column and direction from the query string,
 * then queries the paging manager twice: once for the total count, then for the rows. Delete
 * handlers redirect back to the same URL so the list rebinds. View state is stored compressed in a
 * custom hidden field instead of the standard one.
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
using System.IO;

namespace Web.backstage
{
    public partial class delivery_way_list : System.Web.UI.Page
    {
        protected BLL.DeliveryWayManager dwm = new BLL.DeliveryWayManager();

        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;

        protected string order = "sortOrder";
        protected int ot = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values must exist. Response.End stops the request after writing the
            // redirect script, so nothing below runs for an unauthenticated user.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                // The delete button starts disabled on first load.
                btnDelete.Attributes.Add("disabled", "disabled");
                DeliveryWayBind();
            }
        }

        /// <summary>
        /// 绑定列表
        /// </summary>
        private void DeliveryWayBind()
        {
            try
            {
                // An unparsable "p" throws, and the empty catch then leaves the repeater unbound.
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                // Only these four column names are accepted as sort fields; any other "or" value
                // keeps the default sortOrder.
                if (Request.QueryString["or"] != null && "id,deliveryWayName,logisticsCompanyName,sortOrder".Split(',').Contains(Request.QueryString["or"]))
                    this.order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);
                pl.TblName = "view_deliveryWay";
                pl.StrGetFields = "id,deliveryWayName,logisticsCompanyName,sortOrder";
                pl.FldName = this.order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = ot;
                // Single quotes in the session value are doubled before it is placed inside a
                // quoted SQL literal, so "a'b" becomes 'a''b'.
                pl.StrWhere = "languageVersion='" + Session["language_version"].ToString().Replace("'", "''") + "'";
                // DoCount = 1 makes the paging query return a Total column, which this first call
                // reads; the second call below, with DoCount = 0, returns the page rows.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);

                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new Web.Old_App_Code.PageListNo().DelPageSize(dt, total);
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptDeliveryWay.DataSource = dt.DefaultView;
                rptDeliveryWay.DataBind();

            }
            catch
            { }
        }

        /// <summary>
        /// 删除选中的信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Item holds the checked ids posted from the list, comma-separated when more than one
            // box is ticked, for example "3,7,9". Each must parse as an integer.
            string Str_Item = Request.Form["Item"];
            if (Str_Item.Contains(","))
            {
                string[] str = Str_Item.Split(',');
                foreach (string s in str)
                {
                    dwm.DeleteDeliveryWay(Convert.ToInt32(s));
                }
            }
            else
                dwm.DeleteDeliveryWay(Convert.ToInt32(Str_Item));
            // Redirecting to the current path and query keeps the page and sort settings and
            // avoids a repost when the browser refreshes.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }
        protected void rptDeliveryWay_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string str_url = HttpContext.Current.Request.Url.PathAndQuery;
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                // On failure, a startup script shows an alert and then reloads the same URL.
                if(dwm.DeleteDeliveryWay(id))
                {
                    Response.Redirect(str_url);
                }
                else
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + str_url + "';</script>");
            }
        }

        /// <summary>
        /// 压缩保存视图状态
        /// </summary>
        /// <param name="pViewState"></param>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            // Serialization goes through LosFormatter with MAC protection and the shared key. Its
            // output is Base64, which is decoded so that the raw bytes, not the text, are
            // compressed.
            LosFormatter formatter = new LosFormatter(true, Web.Old_App_Code.ViewStateCompression.MacKey);
            StringWriter writer = new StringWriter();
            formatter.Serialize(writer, pViewState);
            string viewState = writer.ToString();
            byte[] bytes = Convert.FromBase64String(viewState);
            bytes = Web.Old_App_Code.ViewStateCompression.Compress(bytes);
            string compressed = Convert.ToBase64String(bytes);
            // Stored in a custom hidden field, which LoadPageStateFromPersistenceMedium reads back
            // under the same name.
            Page.ClientScript.RegisterHiddenField("__MSPVSTATE", compressed);
        }

        /// <summary>
        /// 解压读取视图状态
        /// </summary>
        /// <returns></returns>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // Reverses the save steps in opposite order: Base64 decode, decompress, Base64 encode
            // again, then MAC-checked deserialization with the same key. A missing field makes
            // FromBase64String throw.
            string viewState = Request.Form.Get("__MSPVSTATE");
            byte[] bytes = Convert.FromBase64String(viewState);
            bytes = Web.Old_App_Code.ViewStateCompression.DeCompress(bytes);
            LosFormatter formatter = new LosFormatter(true, Web.Old_App_Code.ViewStateCompression.MacKey);
            return formatter.Deserialize(Convert.ToBase64String(bytes));
        }

    }
}
