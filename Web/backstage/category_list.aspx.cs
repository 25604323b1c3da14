/*
 * Back-office list page for categories under one parent in the session's language version.
 * Page_Load sends the browser to login.html when the admin or language session values are missing.
 * On first load it preselects dropdowns from the query, builds the link to the parent level and
 * calls CategoryBind. CategoryBind turns query parameters into a PageList query run twice through
 * PageListManager, first for the total and then for the rows, and lets PageListNo.DelPageSize step
 * back a page when the requested one is empty. The delete handlers remove a category only when a
 * lookup with its id as parent returns no rows, then reload the same URL; view state is stored
 * compressed in a hidden field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.IO;
using BLL;
using Models;
using Web.Old_App_Code;

namespace Web.backstage {
    public partial class category_list : System.Web.UI.Page {
        protected CategoryManager cm = new CategoryManager();

        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;//全部记录总数
        protected int pageCount = 0;//总页数
        protected int t = 0;//值
        protected string kw = "";//关键字
        protected string order = "sortOrder";
        protected int ot = 0;
        /// <summary>
        /// Parent filter used when the query has no pid.
        /// </summary>
        protected string pid = "00000000-0000-0000-0000-000000000000";//默认显示一级分类
        /// <summary>
        /// Set in Page_Load to a category_list.aspx URL for the level above the current parent; it
        /// stays empty otherwise.
        /// </summary>
        protected string parentType = "";

        protected void Page_Load(object sender, EventArgs e) {
            // Response.End stops the page here, so nothing below runs unless both session values
            // are present.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null) {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack) {
                // The selectIsExitItem script receives JavaScript-encoded values so the query text
                // stays inside its string literal.
                if (Request.QueryString["t"] != null)//是否存在匹配下拉框选项
                    ClientScript.RegisterStartupScript(this.GetType(), "sT", "<script type=\"text/javascript\">selectIsExitItem(\"selectType\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null)//是否存在匹配下拉框选项
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                /*返回父级链接*/
                if (Request.QueryString["pid"] != null) {
                    // For any other pid, the parent's own parentId gives the link one level up;
                    // for this value or a missing pid, the parent button is hidden by script.
                    if (Request.QueryString["pid"] != "00000000-0000-0000-0000-000000000000") {
                        DataTable dt1 = cm.GetCategoryById(Request.QueryString["pid"]);
                        if (dt1.Rows.Count > 0)
                            parentType = "category_list.aspx?pid=" + dt1.Rows[0]["parentId"].ToString();
                    }
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "ssm", "document.getElementById(\"btnParentType\").style.display=\"none\";", true);
                }
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "ssm", "document.getElementById(\"btnParentType\").style.display=\"none\";", true);

                btnDelete.Attributes.Add("disabled", "disabled");
                CategoryBind();
            }
        }

        /// <summary>
        /// Returns the categoryName for the given id, or an empty string when no row matches.
        /// </summary>
        protected string GetParentType(object pid) {
            string parentType = "";
            DataTable dt = cm.GetCategoryById(pid.ToString());
            if (dt.Rows.Count > 0)
                parentType = dt.Rows[0]["categoryName"].ToString();
            return parentType;
        }

        /// <summary>
        /// Accepts only a letter or underscore followed by letters, digits or underscores, e.g.
        /// "categoryName" passes and "name desc" fails. It is applied before a query value is
        /// placed into SQL text as a column name.
        /// </summary>
        private static bool IsSafeFieldName(string name) {
            return name != null && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// Any exception while parsing parameters or querying is caught and ignored, leaving the
        /// repeater unbound.
        /// </summary>
        private void CategoryBind() {
            try {
                /*分页*/
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                /*排序*/
                if (Request.QueryString["or"] != null && IsSafeFieldName(Request.QueryString["or"]))
                    order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)//排序值
                    ot = Convert.ToInt32(Request.QueryString["ot"]);
                if (Request.QueryString["pid"] != null)
                    pid = Request.QueryString["pid"];
                pl.TblName = "tb_category";
                // createTime is converted with style 121 and cut to ten characters, which gives
                // the yyyy-mm-dd date part.
                pl.StrGetFields = "id,categoryIdentity,parentId,categoryName,sortOrder,isShow,convert(nvarchar(10),createTime,121) as createTime";
                pl.FldName = "" + order; //要排序的字段
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // DoCount 1 makes the first GetPageList call return the Total column. It is reset
                // to 0 before the second call, which fetches the page rows.
                pl.DoCount = 1;
                pl.OrderType = ot;

                // The search applies only when both t and kw are present and t passes the
                // column-name check; single quotes in kw and pid are doubled for the SQL string
                // literals.
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsSafeFieldName(Request.QueryString["t"])) {//搜索记录
                    kw = Request.QueryString["kw"];
                    pl.StrWhere = "" + Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and parentId='" + pid.Replace("'", "''") + "' and languageVersion='" + Session["language_version"].ToString() + "'";//搜索语句
                }
                else
                    pl.StrWhere = "parentId='" + pid.Replace("'", "''") + "' and languageVersion='" + Session["language_version"].ToString() + "'";
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                // Must run after the row query: when total is positive but this page is empty, it
                // redirects to the previous page number.
                new PageListNo().DelPageSize(dt, total);//删除高位的参数。解决添加记录时总页数减少页数的问题
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptCategory.DataSource = dt.DefaultView;
                rptCategory.DataBind();
            } catch   {
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e) {
            DataTable dt = new DataTable();
            string Item = Request.Form["Item"];
            // Item holds the checked ids posted from the form, comma-separated when there is more
            // than one.
            if (Item.Contains(",")) {
                string[] Items = Item.Split(',');
                foreach (string id in Items) {
                    // A category is deleted only when the lookup with its id as parent, this
                    // language and isShow -1 returns no rows; other ids are skipped without
                    // notice.
                    dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(id, Session["language_version"].ToString(), -1);
                    if (dt.Rows.Count == 0)
                        cm.DeleteCategory(id);
                }
            }
            else {
                dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(Item, Session["language_version"].ToString(), -1);
                if (dt.Rows.Count == 0)
                    cm.DeleteCategory(Item);
            }
            // Redirecting to the same path and query rebinds the list with the current filters and
            // page.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        protected void rptCategory_ItemCommand(object source, RepeaterCommandEventArgs e) {
            string p = HttpContext.Current.Request.Url.PathAndQuery;
            string id = e.CommandArgument.ToString();
            // Uses the same child check as btnDelete_Click; on a failed delete, or when children
            // exist, an alert is shown and the script reloads the current URL.
            if (e.CommandName == "del") {
                DataTable dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(id, Session["language_version"].ToString(), -1);
                if (dt.Rows.Count == 0) {
                    if (cm.DeleteCategory(id))
                        Response.Redirect(p);
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + HttpUtility.JavaScriptStringEncode(p) + "';</script>");
                }
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('请先删除下级分类信息！');location.href='" + HttpUtility.JavaScriptStringEncode(p) + "';</script>");
            }
        }

        protected override void SavePageStateToPersistenceMedium(object pViewState) {
            // LosFormatter with MAC enabled and ViewStateCompression.MacKey serializes view state
            // to base64. The result is decoded, compressed and re-encoded into the hidden field
            // __MSPVSTATE.
            LosFormatter formatter = new LosFormatter(true, ViewStateCompression.MacKey);
            StringWriter t = new StringWriter();
            formatter.Serialize(t, pViewState);
            String v = t.ToString();

            byte[] viewstatebyte = Convert.FromBase64String(v);
            viewstatebyte = ViewStateCompression.Compress(viewstatebyte);
            string strReturnFromCompression = Convert.ToBase64String(viewstatebyte);

            ClientScript.RegisterHiddenField("__MSPVSTATE", strReturnFromCompression);
        }

        protected override object LoadPageStateFromPersistenceMedium() {
            // Reverses the save steps in the opposite order; the same MacKey must be used, or the
            // MAC check fails in Deserialize.
            string viewState = Request.Form.Get("__MSPVSTATE");
            byte[] viewstatebyte = Convert.FromBase64String(viewState);
            viewstatebyte = ViewStateCompression.DeCompress(viewstatebyte);
            LosFormatter formatter = new LosFormatter(true, ViewStateCompression.MacKey);
            return formatter.Deserialize(Convert.ToBase64String(viewstatebyte));
        }
    }
}
