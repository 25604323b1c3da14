/*
 * Back-office list of admin accounts. A request with no admin session is sent to the login page.
 * On first load the page reads paging, sort and search values from the query string, asks
 * PageListManager for a total count and then for one page of rows, and binds those rows to the
 * repeater. Deletes come from the posted comma-separated "Item" value or from a repeater "del"
 * command, and both redirect to the same path and query so the list reloads unchanged. View state
 * is serialized, compressed and kept in its own hidden field, and is read back in the reverse
 * order.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Models;
using Web.Old_App_Code;
namespace Web.backstage
{
    public class admin_list : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Repeater rptAdmin;
        protected Button btnDelete;
        protected AdminManager am = new AdminManager();
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        protected string order = "id";
        protected int ot = 0;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The session check comes first, and Response.End stops the page, so nothing below
            // runs for a request without an admin session.
            if (System.Web.HttpContext.Current.Session["admin_user"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                // These lines re-select the admin and page-size dropdowns in the browser from the
                // query values. Each value is JavaScript-string-encoded before it is placed inside
                // the script literal.
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sa", "<script type=\"text/javascript\">selectIsExitItem(\"selectAdmin\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                btnDelete.Attributes.Add("disabled", "disabled");
                AdminBind();
            }
        }
        /// <summary>
        /// The pattern accepts one identifier, optionally in square brackets, such as "userName" or
        /// "[name]". It rejects spaces, quotes, commas and other punctuation. This matters because
        /// the sort column and the search column are placed into SQL text as they are.
        /// </summary>
        private static bool IsColumnName(string name)
        {
            return Regex.IsMatch(name, @"^\[?[A-Za-z_][A-Za-z0-9_]*\]?$");
        }
        private void AdminBind()
        {
            try
            {
                // A non-numeric "p" or "ps" throws here. The empty catch then swallows the error,
                // so the repeater is never bound.
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                // If "or" fails IsColumnName, it is ignored and sorting stays on "id".
                if (Request.QueryString["or"] != null && IsColumnName(Request.QueryString["or"]))
                    this.order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);
                pl.TblName = "tb_admin";
                pl.StrGetFields = "id,userName,email,[name],depart,convert(nvarchar(10),registerTime,121) as registerTime, convert(nvarchar(10),lastLoginTime,121) as lastLoginTime,lastLoginIP,state";
                pl.FldName = this.order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = ot;
                // A filter needs both "t" and "kw". Single quotes in kw are doubled, so O'Neil
                // becomes O''Neil inside the LIKE literal. If "t" is rejected as a column name,
                // the filter is dropped entirely.
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null)
                {
                    kw = Request.QueryString["kw"];
                    if (IsColumnName(Request.QueryString["t"]))
                        pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%'";
                    else
                        pl.StrWhere = "";
                }
                else
                    pl.StrWhere = "";
                // With DoCount = 1 the first call returns a row whose "Total" column holds the
                // number of matches. DoCount is then reset to 0 so that the second call returns
                // the page rows instead.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dt, total);
                // With no rows there is nothing to delete, so the delete button is hidden.
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptAdmin.DataSource = dt.DefaultView;
                rptAdmin.DataBind();
            }
            catch
            {
            }
        }
        /// <summary>
        /// "Item" holds either one id or a list such as "3,7,12". Each part is converted and
        /// deleted on its own. A non-numeric part throws and stops the loop.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string strId = Request.Form["Item"];
            if (strId.Contains(","))
            {
                string[] strIdArr = strId.Split(',');
                foreach (string i in strIdArr)
                {
                    am.DeleteAdmin(Convert.ToInt32(i));
                }
            }
            else
            {
                am.DeleteAdmin(Convert.ToInt32(strId));
            }
            Response.Redirect(System.Web.HttpContext.Current.Request.Url.PathAndQuery);
        }
        /// <summary>
        /// Only the "del" command is handled. On success the page redirects to itself. On failure
        /// it registers an alert script that afterwards navigates to the same URL.
        /// </summary>
        protected void rptAdmin_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string pageurl = System.Web.HttpContext.Current.Request.Url.PathAndQuery;
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                if (am.DeleteAdmin(id))
                    Response.Redirect(pageurl);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + pageurl + "';</script>");
            }
        }
        /// <summary>
        /// LosFormatter runs with MAC enabled and ViewStateCompression.MacKey, and produces base64
        /// text. That text is decoded to bytes, compressed, re-encoded and written to "__MSPVSTATE"
        /// in place of the usual view state field.
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            LosFormatter los = new LosFormatter(true, ViewStateCompression.MacKey);
            System.IO.StringWriter sw = new System.IO.StringWriter();
            los.Serialize(sw, pViewState);
            string viewStateStr = sw.ToString();
            byte[] bytes = Convert.FromBase64String(viewStateStr);
            bytes = ViewStateCompression.Compress(bytes);
            string strModel = Convert.ToBase64String(bytes);
            ClientScript.RegisterHiddenField("__MSPVSTATE", strModel);
        }
        /// <summary>
        /// These are the steps of SavePageStateToPersistenceMedium in reverse: base64-decode,
        /// decompress, re-encode, then deserialize with the same key. Both methods must stay in
        /// step, or postbacks fail to restore state.
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            string viewState = Request.Form.Get("__MSPVSTATE");
            byte[] bytes = Convert.FromBase64String(viewState);
            bytes = ViewStateCompression.DeCompress(bytes);
            LosFormatter los = new LosFormatter(true, ViewStateCompression.MacKey);
            return los.Deserialize(Convert.ToBase64String(bytes));
        }
    }
}
