/*
 * Lists the logistics companies of the signed-in administrator's language version in a paged,
 * sortable, searchable repeater, and deletes them one at a time or in bulk. Page_Load turns away
 * requests that lack an admin session. On first load it calls LogisticsCompanyBind, which reads
 * paging, sort and search values from the query string into the fields, counts the matching rows,
 * then fetches one page through the shared PageList settings object. Both delete handlers redirect
 * to the same path and query, so the list is rebuilt with the same page and filter. View state is
 * kept compressed in its own hidden field by the two persistence overrides.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.IO;

namespace Web.backstage
{
    public partial class logistics_company_list : System.Web.UI.Page
    {
        protected BLL.LogisticsCompanyManager lcm = new BLL.LogisticsCompanyManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();
        /// <summary>
        /// Paging and sort defaults, replaced by the p, ps, or and ot query values; they are
        /// protected so the page markup that inherits this class can read them.
        /// </summary>
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        /// <summary>
        /// Search keyword from kw, kept only when a column name t is also given and passes the
        /// identifier check.
        /// </summary>
        protected string kw = "";
        protected string order = "sortOrder";
        protected int ot = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both the admin user and the language version must be in session, because the list
            // query filters on language_version; Response.End stops the request after the script
            // that sends the top frame to login.html.
            if (System.Web.HttpContext.Current.Session["admin_user"] == null || System.Web.HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            if (!IsPostBack)
            {
                // The query values are JavaScript-string-encoded, so quotes and backslashes are
                // escaped inside the script's string literal before they reach selectIsExitItem
                // with the matching select element id.
                if (Request.QueryString["t"] != null) ClientScript.RegisterStartupScript(this.GetType(), "sa", "<script type=\"text/javascript\">selectIsExitItem(\"selectLogisticsCompany\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null) ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                // The delete button is rendered disabled at first.
                btnDelete.Attributes.Add("disabled", "disabled");
                LogisticsCompanyBind();
            }
        }

        private void LogisticsCompanyBind()
        {
            try
            {
                // int.Parse and Convert.ToInt32 throw on non-numeric input, and the catch below
                // then ends the method with the repeater unbound; e.g. ?p=3&ps=10 asks for page 3
                // with 10 rows per page.
                if (Request.QueryString["p"] != null) pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null) pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                // The sort column is taken only when it looks like an identifier (a letter or
                // underscore, then letters, digits or underscores), because it is passed on as a
                // field name; otherwise the default sortOrder stays.
                if (Request.QueryString["or"] != null && Regex.IsMatch(Request.QueryString["or"], "^[A-Za-z_][A-Za-z0-9_]*$")) order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null) ot = Convert.ToInt32(Request.QueryString["ot"]);

                pl.TblName = "tb_logisticsCompany";
                pl.StrGetFields = "id,logisticsCompanyName,logisticsCompanyUrl,sortOrder";
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // With DoCount set to 1, the first GetPageList call returns a row with a Total
                // column. DoCount is reset to 0 before the second call fetches the page itself.
                pl.DoCount = 1;
                pl.OrderType = ot;
                // A search needs both t and kw, and t must pass the identifier check because it
                // becomes a column name in the condition.
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && Regex.IsMatch(Request.QueryString["t"], "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    kw = Request.QueryString["kw"];
                    // Single quotes in the keyword are doubled so it stays inside the SQL string
                    // literal; e.g. t=logisticsCompanyName and kw=ab'c give logisticsCompanyName
                    // like '%ab''c%' followed by the language filter.
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                // Rows[0] of the count query holds the number of matching rows across all pages.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new Old_App_Code.PageListNo().DelPageSize(dt, total);
                // When this page has no rows, the delete button is hidden.
                if (dt.Rows.Count == 0) btnDelete.Visible = false;
                rptLogisticsCompany.DataSource = dt.DefaultView;
                rptLogisticsCompany.DataBind();
            }
            catch
            {
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The posted Item field holds one id or several ids separated by commas; e.g. "3,7,12"
            // runs three deletes, and a single value is deleted on its own.
            string item = Request.Form["Item"];
            if (item.Contains(","))
            {
                string[] ids = item.Split(',');
                foreach (string id in ids)
                {
                    lcm.DeleteLogisticsCompany(Convert.ToInt32(id));
                }
            }
            else lcm.DeleteLogisticsCompany(Convert.ToInt32(item));
            // Redirecting to the same path and query turns the postback into a fresh GET that
            // rebinds with the current paging and search.
            Response.Redirect(System.Web.HttpContext.Current.Request.Url.PathAndQuery);
        }
        protected void rptLogisticsCompany_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string url = System.Web.HttpContext.Current.Request.Url.PathAndQuery;
            // CommandArgument carries the row id; only the del command acts.
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                // On failure, a deferred script shows the failure alert and then reloads the same
                // url, because an immediate redirect would leave no page to show the alert.
                if (lcm.DeleteLogisticsCompany(id)) Response.Redirect(url);
                else ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + url + "';</script>");
            }
        }
        /// <summary>
        /// LosFormatter, with MAC enabled and the key from ViewStateCompression, produces Base64
        /// text. That text is decoded to bytes, compressed, Base64-encoded again and written to the
        /// __MSPVSTATE hidden field.
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {


            LosFormatter formatter = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);


            StringWriter writer = new StringWriter();


            formatter.Serialize(writer, pViewState);


            string viewStateString = writer.ToString();


            byte[] bytes = Convert.FromBase64String(viewStateString);
            bytes = Old_App_Code.ViewStateCompression.Compress(bytes);


            string lanuchValue = Convert.ToBase64String(bytes);


            ClientScript.RegisterHiddenField("__MSPVSTATE", lanuchValue);
        }


        /// <summary>
        /// Reverses the save: it reads __MSPVSTATE, Base64-decodes and decompresses it, then
        /// re-encodes the bytes as Base64 because Deserialize takes the text form and checks the
        /// MAC with the same key. Both methods must agree on field name, key and compression.
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {


            string viewState = Request.Form.Get("__MSPVSTATE");


            byte[] bytes = Convert.FromBase64String(viewState);
            bytes = Old_App_Code.ViewStateCompression.DeCompress(bytes);


            LosFormatter formatter = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);


            return formatter.Deserialize(Convert.ToBase64String(bytes));
        }
    }
}
