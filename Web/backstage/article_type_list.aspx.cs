/*
 * Lists the article types of one parent in the session's language version, page by page, and
 * deletes types that have no child types. Page_Load checks the admin session, then on first load
 * restores list options from the query string and binds through ArticleTypeBind, which asks for a
 * count and then a page of rows with the same PageList settings. Repeater rows call GetCheckBox
 * and the Display helpers, and the checkboxes they emit feed btnDelete_Click through the posted
 * "Item" field. The two view state overrides compress state into a hidden field and must stay
 * mirror images.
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
    /// article_type_list 的摘要说明
    /// </summary>
    public partial class article_type_list : System.Web.UI.Page {
        protected ArticleTypeManager atm = new ArticleTypeManager(); //声明文章分类表管理器

        protected PageList pl = new PageList(); //声明翻页实体
        protected PageListManager plm = new PageListManager(); //声明翻页管理器
        protected int pageIndex = 1; //当前页
        protected int pageSize = 20; //页大小
        protected int total = 0; //记录总数
        protected int pageCount = 0; //总页数
        protected int t = 0; //分类类型
        protected String kw = ""; //关键字

        protected String order = "sortOrder"; //排序字段
        protected int ot = 0; //排序规则
        protected String pid = "00000000-0000-0000-0000-000000000000"; //父级分类ID
        protected String parentType = "";

        protected void Page_Load(object sender, EventArgs e) {
            // Response.End stops the page here, so nothing below runs unless both session values
            // are present.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null) {
                //验证是否登录
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            if (!IsPostBack) {
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sT", "<script type=\"text/javascript\">selectIsExitItem(\"selectType\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");

                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");

                // A pid other than the value pid defaults to points the parent button at the list
                // of that type's own parent; otherwise script hides the button.
                if (Request.QueryString["pid"] != null) {
                    if (Request.QueryString["pid"] != "00000000-0000-0000-0000-000000000000") {
                        DataTable dt = atm.GetArticleTypeById(Request.QueryString["pid"]);
                        if (dt.Rows.Count > 0)
                            parentType = "article_type_list.aspx?pid=" + dt.Rows[0]["parentId"].ToString();
                    }
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "ssm", "document.getElementById(\"btnParentType\").style.display=\"none\";", true);
                }
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "ssm", "document.getElementById(\"btnParentType\").style.display=\"none\";", true);

                this.btnDelete.Attributes.Add("disabled", "disabled");
                ArticleTypeBind();
            }
        }

        /// <summary>
        /// Returns the typeName of the type with this id, or an empty string when no row matches.
        /// </summary>
        protected string GetParentType(object pid) {
            string strParentType = "";
            DataTable dt = atm.GetArticleTypeById(pid.ToString());
            if (dt.Rows.Count > 0)
                strParentType = dt.Rows[0]["typeName"].ToString();

            return strParentType;
        }

        //创建复选框
        protected string GetCheckBox(object tId, object id) {
            String strCheckBox = "";

            try {
                // Type ids 1 to 8, 20 and 21 get no checkbox, so they cannot be ticked for
                // deletion, while 9, for example, gets one whose value is the row id. A value that
                // fails to convert also gets none. Every checkbox is named "Item", so the ticked
                // values reach btnDelete_Click as one comma-joined form value.
                if (Convert.ToInt32(tId) >= 1 && Convert.ToInt32(tId) <= 8 || Convert.ToInt32(tId) == 20 || Convert.ToInt32(tId) == 21)
                    strCheckBox = "";
                else
                    strCheckBox = "<input id=\"cb" + tId + "\" name=\"Item\" type=\"checkbox\" onclick=\"ShowDelete();\" value=\"" + id + "\" />"; //创建复选框
            }
            catch { }

            return strCheckBox;
        }

        protected string DisplayArticleType(object id) {
            string returnStr = "";
            try {
                // Uses the same id set as GetCheckBox: 20 gives "display:none;", 9 gives
                // "display:block;", and a value that fails to convert leaves the empty string.
                if (Convert.ToInt32(id) >= 1 && Convert.ToInt32(id) <= 8 || Convert.ToInt32(id) == 20 || Convert.ToInt32(id) == 21)
                    returnStr = "display:none;";
                else
                    returnStr = "display:block;";
            }
            catch { }

            return returnStr;
        }

        protected bool DisplayDeleteArticleType(object id) {
            bool val = true;
            try {
                // Same id set again; a value that fails to convert keeps the starting value true.
                if (Convert.ToInt32(id) >= 1 && Convert.ToInt32(id) <= 8 || Convert.ToInt32(id) == 20 || Convert.ToInt32(id) == 21)
                    val = false;
                else
                    val = true;
            }
            catch { }

            return val;
        }

        //判断是否为合法的字段名
        private static bool IsFieldName(string name) {
            // Accepts one identifier made of letters, digits and underscores that does not start
            // with a digit, optionally in square brackets. For example, "sortOrder" and
            // "[typeName]" pass but "typeName desc" fails. The sort field and search column are
            // pasted into query text, so only values that pass are used.
            return System.Text.RegularExpressions.Regex.IsMatch(name, "^\\[?[A-Za-z_][A-Za-z0-9_]*\\]?$");
        }

        private void ArticleTypeBind() {
            // Any failure, such as a non-numeric "p", is swallowed and leaves the repeater
            // unbound.
            try {
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);

                if (Request.QueryString["ps"] != null) {
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                }

                if (Request.QueryString["or"] != null && IsFieldName(Request.QueryString["or"]))
                    order = Request.QueryString["or"];

                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);

                if (Request.QueryString["pid"] != null)
                    pid = Request.QueryString["pid"];

                pl.TblName = "tb_articleType";
                pl.StrGetFields = "id,typeIdentity,parentId,typeName,sortOrder,isShow,convert(nvarchar(10),createTime,121) as createTime";
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // GetPageList runs twice with the same settings: with DoCount 1, the first row's
                // Total column gives the record count, and then DoCount 0 fetches the rows of the
                // page.
                pl.DoCount = 1; //先取总记录数
                pl.OrderType = ot;

                // The search column comes from "t" and must pass IsFieldName. Single quotes in the
                // keyword and in pid are doubled so they stay inside the SQL literals, e.g.
                // "O'Neil" becomes "O''Neil".
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsFieldName(Request.QueryString["t"])) {
                    kw = Request.QueryString["kw"];
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and parentId='" + pid.Replace("'", "''") + "' and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else {
                    pl.StrWhere = "parentId='" + pid.Replace("'", "''") + "' and languageVersion='" + Session["language_version"].ToString() + "'";
                }

                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);

                pl.DoCount = 0; //取结果
                DataTable dt = plm.GetPageList(pl);
                new Web.Old_App_Code.PageListNo().DelPageSize(dt, total);

                // With no rows on the page there is nothing to tick, so the delete button is
                // hidden.
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;

                rptArticleType.DataSource = dt.DefaultView;
                rptArticleType.DataBind();
            }
            catch { }
        }

        protected void btnDelete_Click(object sender, EventArgs e) {
            DataTable dt = new DataTable();
            String ids = Request.Form["Item"];
            // An id whose type still has child types in the current language version is skipped
            // without notice, and the remaining ids are still processed.
            if (ids.Contains(",")) {
                string[] strId = ids.Split(',');
                foreach (string i in strId) {
                    dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(i, Session["language_version"].ToString());
                    if (dt.Rows.Count == 0)
                        atm.DeleteArticleType(i);
                }
            }
            else {
                dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(ids, Session["language_version"].ToString());
                if (dt.Rows.Count == 0)
                    atm.DeleteArticleType(ids);
            }

            // Redirecting to the same URL reloads the list with its paging and filter query
            // values.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        protected void rptArticleType_ItemCommand(object source, RepeaterCommandEventArgs e) {
            String url = HttpContext.Current.Request.Url.PathAndQuery; //获取当前URL

            String id = e.CommandArgument.ToString();
            if (e.CommandName == "del") {
                DataTable dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(id, Session["language_version"].ToString());
                // Deletion is refused while child types exist in the session's language version;
                // both alerts send the browser back to the current URL.
                if (dt.Rows.Count == 0) {
                    if (atm.DeleteArticleType(id))
                        Response.Redirect(url);
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + url + "';</script>");
                }
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('请先删除下级分类信息！');location.href='" + url + "';</script>");
            }
        }

        protected override void SavePageStateToPersistenceMedium(object pViewState) {
            // Serializes the state with a MAC-enabled LosFormatter, base64-decodes that text,
            // compresses the bytes and re-encodes them into the "__MSPVSTATE" hidden field, which
            // is used in place of the standard view state field.
            LosFormatter loserFormatter = new LosFormatter(true, Web.Old_App_Code.ViewStateCompression.MacKey);

            System.IO.StringWriter writer = new System.IO.StringWriter();
            loserFormatter.Serialize(writer, pViewState);

            String viewStateString = writer.ToString();

            byte[] viewStateBeforeCompression = System.Convert.FromBase64String(viewStateString);
            viewStateBeforeCompression = Web.Old_App_Code.ViewStateCompression.Compress(viewStateBeforeCompression);

            String viewStateAfterCompression = Convert.ToBase64String(viewStateBeforeCompression);

            ClientScript.RegisterHiddenField("__MSPVSTATE", viewStateAfterCompression);
        }

        protected override Object LoadPageStateFromPersistenceMedium() {
            // Reverses the save steps in the opposite order: decode, decompress and re-encode to
            // base64, then let a LosFormatter with the same key check the MAC and deserialize.
            // Changing only one of the two methods breaks postbacks.
            String viewState = Request.Form.Get("__MSPVSTATE");
            byte[] viewStateBeforeDeCompression = System.Convert.FromBase64String(viewState);
            viewStateBeforeDeCompression = Web.Old_App_Code.ViewStateCompression.DeCompress(viewStateBeforeDeCompression);

            LosFormatter loserFormatter = new LosFormatter(true, Web.Old_App_Code.ViewStateCompression.MacKey);
            return (loserFormatter.Deserialize(System.Convert.ToBase64String(viewStateBeforeDeCompression)));

        }
    }
}
