/*
 * Lists the friend-link records of the current language version with paging, sorting and keyword
 * search, and deletes them together with their logo files. Page_Load requires both "admin_user"
 * and "language_version" in session. On first load it preselects the filter and page-size
 * dropdowns and calls FrendLinkBind, which turns query-string parameters into a PageList request
 * and binds the result to the repeater. Deletion runs from the bulk button or from a repeater
 * command, and both redirect back to the same URL so the list is rebuilt. View state is stored
 * compressed in a custom hidden field.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLL;
using Models;

namespace Web.backstage
{
    /// <summary>
    /// 友情列表
    /// </summary>
    public partial class frend_link_list : System.Web.UI.Page
    {
        // 实例化一个友情连接Manager
        protected FrendLinkManager fm = new FrendLinkManager();

        // 实例化一个分页Models
        protected PageList pl = new PageList();
        // 实例化一个分页Manager
        protected PageListManager plm = new PageListManager();

        // 初始化变量
        protected int pageIndex = 1;
        /// <summary>
        /// Default page size, replaced by the "ps" query parameter when present.
        /// </summary>
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        /// <summary>
        /// Default sort column, replaced by "or" only when that value passes IsSafeField.
        /// </summary>
        protected string order = "sortOrder";
        protected int ot = 0;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // 判断是否已经登录
            if (System.Web.HttpContext.Current.Session["admin_user"] == null || System.Web.HttpContext.Current.Session["language_version"] == null)
            {
                // Ends the request when either session value is missing, because FrendLinkBind
                // builds its filter from "language_version".
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            // The query value is JavaScript-string encoded before being placed in the startup
            // script, so quotes in it cannot end the string literal early.
            if (!IsPostBack)
            { 
                 // 根据URL参数判断下拉框选中项
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(),"ssf","<script type=\"text/javascript\">selectIsExitItem(\"selectFrendLink\",\""+ HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) +"\");</script>");

                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(),"sPs","<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\""+ HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) +"\");</script>");

                btnDelete.Attributes.Add("disabled","disabled");

                // 绑定友情链接
                FrendLinkBind();
            }
        }

        /// <summary>
        /// 判断字段名是否只含字母、数字和下划线
        /// </summary>
        /// <param name="field">字段名</param>
        /// <returns>是否合法</returns>
        private static bool IsSafeField(string field)
        {
            // Accepts only names that start with a letter or underscore, followed by letters,
            // digits or underscores. For example, "sortOrder" passes, while "id desc" and "" fail,
            // and null returns false without calling Regex.
            return field != null && Regex.IsMatch(field, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// 绑定友情链接
        /// </summary>
        private void FrendLinkBind()
        {
            // Any parse or data error aborts the whole binding, leaving the repeater unbound.
            try 
            {
                // 获取URL参数  判断当前页
                if (Request.QueryString["p"] != null)
                    pageIndex =int.Parse (Request.QueryString["p"]);

                // Convert.ToInt32 and int.Parse throw on non-numeric text, so a bad "p" or "ps"
                // value ends the binding through the catch.
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);

                // FldName receives this value as a field name, so only identifier-shaped values
                // replace the "sortOrder" default.
                if (Request.QueryString["or"] != null && IsSafeField(Request.QueryString["or"]))
                    this.order = Request.QueryString["or"];

                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);

                // 指定分页控件属性
                pl.TblName = "tb_frendLink";
                // Converting createTime with style 121 and a length of ten keeps the yyyy-mm-dd
                // part, so the list shows only the date.
                pl.StrGetFields = "id,linkName,linkUrl,linkLogo,sortOrder,convert(nvarchar(10),createTime,121) as createTime";
                pl.FldName = this.order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // With DoCount set to 1, the first GetPageList call returns a row with a "Total"
                // column. It is reset to 0 afterward so the same request fetches the page rows,
                // which means the two calls must stay in this order.
                pl.DoCount = 1;
                pl.OrderType = ot;

                // 根据URL参数判断条件参数
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsSafeField(Request.QueryString["t"]))
                {
                    // The search column comes from "t" and must pass IsSafeField. The keyword has
                    // each single quote doubled, so kw "O'Neil" becomes "like '%O''Neil%'", and
                    // the language filter is always appended.
                    kw = Request.QueryString["kw"];
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else
                    pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";

                // 获取记录总数
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;

                // 获取记录集
                DataTable dt = plm.GetPageList(pl);

                Old_App_Code.PageListNo pn = new Old_App_Code.PageListNo();
                pn.DelPageSize(dt, total);

                // 判断记录数
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;

                // 绑定记录集
                rptFrendLink.DataSource = dt.DefaultView;
                rptFrendLink.DataBind();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        { 
            // 获取传入的值  判断是多项删除还是单项删除
            try
            {
                // Checkboxes sharing the name "Item" post all checked values joined by commas,
                // e.g. "3,7,9". A single selection has no comma, and a missing field leaves id
                // null, so Contains throws into the catch.
                string id = Request.Form["Item"];

                if (id.Contains(","))
                {
                    string[] arr = id.Split(',');
                    foreach (string ids in arr)
                    {
                        // Each record is read before it is deleted so its logo path is still
                        // available. The file is removed only when the delete succeeds, the path
                        // is not empty and the mapped file exists.
                        DataTable dt = fm.GetFrendLinkById(Convert.ToInt32(ids));
                        if (fm.DeleteFrendLink(Convert.ToInt32(ids)))
                        {
                            if (dt.Rows.Count > 0 && dt.Rows[0]["linkLogo"].ToString() != "")
                                if (File.Exists(Server.MapPath(dt.Rows[0]["linkLogo"].ToString())))
                                    File.Delete(Server.MapPath(dt.Rows[0]["linkLogo"].ToString()));
                        }
                    }
                }
                else
                {
                    DataTable dt = fm.GetFrendLinkById(Convert.ToInt32(id));
                    if (fm.DeleteFrendLink(Convert.ToInt32(id)))
                    {
                        if (dt.Rows.Count > 0 && dt.Rows[0]["linkLogo"].ToString() != "")
                            if (File.Exists(Server.MapPath(dt.Rows[0]["linkLogo"].ToString())))
                                File.Delete(Server.MapPath(dt.Rows[0]["linkLogo"].ToString()));
                    }
                }
            }
            catch
            {

            }
            // The redirect runs whether or not deletion succeeded, reloading the list with the
            // same paging and search parameters.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        /// <summary>
        /// Repeater项命令
        /// </summary>
        /// <param name="source">对象</param>
        /// <param name="e">事件</param>
        protected void rptFrendLink_ItemCommand(object source,RepeaterCommandEventArgs e)
        { 
            // 获取当前URL
            string URL = HttpContext.Current.Request.Url.PathAndQuery;

            // 获取命令名与命令参数  判断是执行的什么命令
            try {
                int id = Convert.ToInt32(e.CommandArgument);
                DataTable dt = fm.GetFrendLinkById(id);
                // Only the "del" command is acted on; any other command name does nothing after
                // the lookup.
                if (e.CommandName == "del")
                {
                    if (fm.DeleteFrendLink(id))
                    {
                        if (dt.Rows.Count > 0 && dt.Rows[0]["linkLogo"].ToString() != "")
                            if (File.Exists(Server.MapPath(dt.Rows[0]["linkLogo"].ToString())))
                                File.Delete(Server.MapPath(dt.Rows[0]["linkLogo"].ToString()));
                        // After a successful delete, the page reloads at the same URL, keeping the
                        // current paging and filters.
                        Response.Redirect(URL);
                    }
                    else
                        // 脚本提示删除失败
                        ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + URL + "';</script>");
                }
            }
            catch
            {
                // 脚本提示删除失败
                ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + URL + "';</script>");
            }
        }

        /// <summary>
        /// 压缩ViewState
        /// </summary>
        /// <param name="pViewState">object对象</param>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            // LosFormatter is created with MAC enabled and the ViewStateCompression key.
            // LoadPageStateFromPersistenceMedium builds it with the same settings so the two can
            // read each other's output.
            LosFormatter losFormatter = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);
            StringWriter sw = new StringWriter();
            losFormatter.Serialize(sw, pViewState);
            string viewStateString = sw.ToString();
            // The formatter output is base64 text, so it is decoded to raw bytes for compression
            // and re-encoded afterward for the "__MSPVSTATE" hidden field.
            byte[] bytes = Convert.FromBase64String(viewStateString);
            bytes = Old_App_Code.ViewStateCompression.Compress(bytes);
            string base64 = Convert.ToBase64String(bytes);
            ClientScript.RegisterHiddenField("__MSPVSTATE", base64);
        }
        /// <summary>
        /// 解压缩ViewState
        /// </summary>
        /// <returns>解压缩后的object对象</returns>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // Reverses the save steps: decode from base64, decompress, re-encode as base64 and
            // deserialize. A post without this field passes null to FromBase64String, which
            // throws.
            string viewState = Request.Form.Get("__MSPVSTATE");
            byte[] bytes = Convert.FromBase64String(viewState);
            bytes = Old_App_Code.ViewStateCompression.DeCompress(bytes);
            LosFormatter losFormatter = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);
            return losFormatter.Deserialize(Convert.ToBase64String(bytes));
        }
    }
}
