/*
 * Renders a paged, sortable, optionally keyword-filtered list of recruitment records for the admin
 * backstage, restricted to the session's language version, and deletes records singly or in
 * batches. Page_Load checks the session, then on first load RecruitmentBind reads paging, sort and
 * search values from the query string, builds a PageList query and binds the repeater. Both delete
 * paths redirect back to the same URL so the list is rebuilt with the same query string. View
 * state is compressed and stored in a custom hidden field rather than the standard one.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.Old_App_Code;

namespace Web.backstage
{
    public partial class recruitment_list : System.Web.UI.Page
    {
        /// <summary>
        /// rm performs deletions; pl describes the paged query and plm executes it.
        /// </summary>
        protected BLL.RecruitmentManager rm = new BLL.RecruitmentManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();

        protected int pageIndex = 1;//当前页
        protected int pageSize = 20;//每页显示记录
        protected int total = 0;//总数
        protected int pageCount = 0;//总页数
        protected int t = 0;
        protected string kw = "";
        /// <summary>
        /// Default sort column, replaced only by an "or" value matching the column-list pattern
        /// below.
        /// </summary>
        protected string order = "id";
        /// <summary>
        /// Sort direction passed to pl.OrderType: 0 descending, 1 ascending.
        /// </summary>
        protected int ot = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are required, because language_version is concatenated into
            // every query filter; Response.End stops the page after the login redirect script is
            // written.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            // Binding runs only on the first request, because both delete handlers redirect
            // instead of rebinding on postback.
            if (!this.IsPostBack)
            {
                // Re-selects the search-field and page-size dropdowns to match the query string,
                // encoding the values before placing them inside a JavaScript string.
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sa", "<script type=\"text/javascript\">selectIsExitItem(\"selectRecruitment\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                btnDelete.Attributes.Add("disabled", "disabled");
                RecruitmentBind();
            }
        }

        private void RecruitmentBind()
        {
            try
            {
                // A non-numeric p or ps throws, so the empty catch at the end leaves the repeater
                // unbound.
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);

                //排序
                if (Request.QueryString["or"] != null && Regex.IsMatch(Request.QueryString["or"], @"^[A-Za-z0-9_,\s]+$"))
                    this.order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);

                //表名
                pl.TblName = "tb_recruitment";
                //查询字段
                pl.StrGetFields = "id,jobTitle,workAddress,recruitmentCount,convert(nvarchar(10),startDate,121) as startDate,convert(nvarchar(10),endDate,121) as endDate,convert(nvarchar(10),createTime,121) as createTime,isShow";
                //排序字段（多个字段用“，”隔开）
                pl.FldName = this.order;
                //每页记录
                pl.PageSize = pageSize;
                //当前页
                pl.PageIndex = pageIndex;
                //总数
                pl.DoCount = 1;
                //排序类型 0 降序，1 升序
                pl.OrderType = ot;

                DataTable dt;
                // The column name is used only if it is a bare identifier, and single quotes in
                // the keyword are doubled; for example, t=jobTitle and kw=O'Neil give "jobTitle
                // like '%O''Neil%' and languageVersion='…'".
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && Regex.IsMatch(Request.QueryString["t"], @"^[A-Za-z0-9_]+$"))
                {
                    kw = Request.QueryString["kw"];
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else
                {
                    pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                }
                // The query runs twice: with DoCount=1 it returns a row holding Total, then
                // DoCount must be reset to 0 so that the second call returns the page's rows.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                dt = plm.GetPageList(pl);
                PageListNo pageListNo = new PageListNo();
                pageListNo.DelPageSize(dt, total);
                // The delete button is hidden when the current page has no rows.
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptRecruitment.DataSource = dt.DefaultView;
                rptRecruitment.DataBind();
            }
            catch { }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Item carries the checked ids, comma-separated when more than one is checked; for
            // example, "3,7,12" deletes three records and "5" deletes one.
            string itemValue = Request.Form["Item"];
            if (itemValue.Contains(","))
            {
                string[] item = itemValue.Split(',');
                foreach (string i in item)
                {
                    rm.DeleteRecruitment(Convert.ToInt32(i));
                }
            }
            else
            {
                rm.DeleteRecruitment(Convert.ToInt32(itemValue));
            }
            // Redirecting to the same path and query reloads the list with its paging, sort and
            // filter unchanged, as a fresh GET.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        protected void rptRecruitment_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            // CommandArgument holds the row's id, and it is parsed before the command name is
            // checked.
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                // On success the page reloads; on failure an alert is shown and the browser then
                // navigates to the same URL.
                if (rm.DeleteRecruitment(id))
                    Response.Redirect(url);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + url + "';</script>");
            }
        }

        #region ViewState压缩
        /// 设置压缩ViewState
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            // view state is just a LosFormatter object, serialize to string
            LosFormatter formatter = new LosFormatter(true, ViewStateCompression.MacKey);
            // LosFormatter output is base64, so it is decoded to raw bytes, compressed,
            // re-encoded, and stored in __MSPVSTATE instead of __VIEWSTATE.
            System.IO.StringWriter writer = new System.IO.StringWriter();
            formatter.Serialize(writer, pViewState);
            string viewStateString = writer.ToString();
            byte[] bytes = Convert.FromBase64String(viewStateString);

            // ********你自己的ViewState压缩/解压方法********
            bytes = ViewStateCompression.Compress(bytes);
            string str1 = Convert.ToBase64String(bytes);
            ClientScript.RegisterHiddenField("__MSPVSTATE", str1);
        }

        /// 还原ViewState
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // reconstitute the "serialized" __VIEWSTATE key into LosFormatter
            // so ASP.Net can process it normally
            string str1 = Request.Form.Get("__MSPVSTATE");
            // Mirrors the save step in reverse order, decoding then decompressing, and uses the
            // same MacKey so that the LosFormatter can verify and read the data.
            byte[] bytes = Convert.FromBase64String(str1);

            // ********你自己的ViewState压缩/解压方法********
            bytes = ViewStateCompression.DeCompress(bytes);
            LosFormatter formatter = new LosFormatter(true, ViewStateCompression.MacKey);
            return formatter.Deserialize(Convert.ToBase64String(bytes));
        }
        #endregion
    }
}
