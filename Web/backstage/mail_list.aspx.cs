/*
 * Admin page that lists mail-server records, requires a logged-in admin, and deletes them either
 * in bulk or one row at a time. On the first request it reads paging, sort and search values from
 * the query string into the protected fields. It then fills a PageList request for tb_mail and
 * runs it twice through PageListManager: once for the total count, then for the rows of the page.
 * Those rows are bound to the rptMail repeater. Every delete redirects back to the same URL, so
 * the list is rebuilt with the same parameters. View state is serialized, compressed and stored in
 * a custom hidden field, and loading reverses those steps.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace Web.backstage
{
    /// <summary>
    /// 邮件服务器管理-列表（必用）
    /// </summary>
    public partial class mail_list : System.Web.UI.Page
    {
        /// <summary>
        /// mm carries out the deletes, and pl is the paging request that plm runs inside MailBind.
        /// </summary>
        protected BLL.MailManager mm = new BLL.MailManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager(); 

        /// <summary>
        /// Defaults are first page, 20 rows, sorted by id; MailBind replaces them with query-string
        /// values, and because the fields are protected the markup can read them.
        /// </summary>
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        protected string order = "id";
        protected int ot = 1;

        /// <summary>
        /// Whitelist of column names accepted for the sort column "or" and the search column "t",
        /// because both values are concatenated into SQL text for the paging query.
        /// </summary>
        private static readonly string[] mailFields = { "id", "fromAddress", "fromName", "mailDomain", "mailDomainPort", "mailServerUserName", "mailServerPassWord", "createTime", "isEnabled" };

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null)
            {
                // Assigning top.location sends the whole frameset to the login page, not just the
                // frame showing this list.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                // Response.End stops the request so the list is not built for an anonymous
                // visitor.
                Response.End();
            }
            // Only the first request builds the list; delete postbacks redirect, which causes a
            // fresh non-postback load.
            if (!IsPostBack)
            {
                if (Request.QueryString["t"] != null)
                {
                    // Re-selects the search-field dropdown to match the query string;
                    // JavaScriptStringEncode keeps the value inside the script string literal.
                    ClientScript.RegisterStartupScript(this.GetType(), "sM", "<script type=\"text/javascript\">selectIsExitItem(\"selectMail\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                }
                if (Request.QueryString["ps"] != null)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                }
                btnDelete.Attributes.Add("disabled", "disabled");
                MailBind();
            }
        }

        /// <summary>
        /// 判断是否为邮件表的字段
        /// </summary>
        private static bool IsMailField(string name)
        {
            // Exact match ignoring case, so "FROMNAME" passes but "id desc" does not; a null name
            // matches nothing.
            return Array.Exists(mailFields, f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 后台邮件服务器信息绑定
        /// </summary>
        private void MailBind()
        {
            // Any failure, such as a non-numeric page number, jumps to the empty catch, so the
            // repeater is left unbound and an empty list renders.
            try
            {
                if (Request.QueryString["p"] != null)
                {
                    // Int32.Parse throws on input like "p=abc", which lands in the catch below.
                    this.pageIndex = Int32.Parse(Request.QueryString["p"]);
                }
                if (Request.QueryString["ps"] != null)
                {
                    this.pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                }
                // The sort column stays "id" unless "or" is present and names a whitelisted field.
                if (Request.QueryString["or"] != null && IsMailField(Request.QueryString["or"])) this.order = Request.QueryString["or"];

                if (Request.QueryString["ot"] != null) ot = Convert.ToInt32(Request.QueryString["ot"]);

                pl.TblName = "tb_mail";
                // Style 121 truncated to nvarchar(10) keeps only the date part of createTime, for
                // example 2020-01-31.
                pl.StrGetFields = "id,fromAddress,fromName,mailDomain,mailDomainPort,mailServerUserName,mailServerPassWord,convert(nvarchar(10),createTime,121) as createTime,isEnabled";
                pl.FldName = this.order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = ot;
                // Filtering happens only when "t" and "kw" are both present and "t" is
                // whitelisted; single quotes in the keyword are doubled, so O'Brien becomes like
                // '%O''Brien%'.
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsMailField(Request.QueryString["t"]))
                {
                    kw = Request.QueryString["kw"];
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%'";
                }
                else
                {
                    pl.StrWhere = "";
                }
                // The count query must run first with DoCount=1 and is read from the Total column
                // of its first row; DoCount is then reset so the second call returns the page
                // rows.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                Old_App_Code.PageListNo plno = new Old_App_Code.PageListNo();
                plno.DelPageSize(dt, total);
                rptMail.DataSource = dt.DefaultView;
                rptMail.DataBind();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // "Item" carries the checked ids joined by commas, e.g. "3,7" deletes 3 then 7, while
            // "5" takes the single-id branch; the return values of DeleteMail are ignored here.
            string ids = Request.Form["Item"];
           
            if (ids.Contains(","))
            {
                string[] idJoin = ids.Split(',');
                foreach (string item in idJoin)
                {
                    mm.DeleteMail(Convert.ToInt32(item));
                }
            }
            else
            {
                mm.DeleteMail(Convert.ToInt32(ids));
            }
            // Redirecting to the same path and query keeps the current page, size, sort and search
            // when the list is rebuilt.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        /// <summary>
        /// 单条记录删除
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void rptMail_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The URL is captured before the delete so both the success and failure paths return
            // to the same view.
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                if (mm.DeleteMail(id))
                {
                    Response.Redirect(url);
                }
                else
                {
                    // On failure an alert is shown, and the script then reloads the same URL.
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + url + "';</script>");
                }
            }
        }

        /// <summary>
        /// 通过使用该方法压缩内容来优化视图状态。可以使用二进制格式化器对所选属性值标识采用的标准进行自定义。
        /// </summary>
        /// <param name="pViewState"></param>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            //将视图状态和控件状态呈现为不透明字符串。
            LosFormatter lf = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);
            // LosFormatter, created with MAC protection and the shared key, writes a base64
            // string, which is decoded to raw bytes so it can be compressed.
            StringWriter sw = new StringWriter();
            lf.Serialize(sw, pViewState);
            string vs = sw.ToString();
            byte[] bytes = Convert.FromBase64String(vs);
            bytes = Old_App_Code.ViewStateCompression.Compress(bytes);
            // The compressed bytes are base64-encoded again and posted back under __MSPVSTATE
            // instead of the standard view-state field.
            string str = Convert.ToBase64String(bytes);
            //向页中注册隐藏字段。
            ClientScript.RegisterHiddenField("__MSPVSTATE", str);
        }

        /// <summary>
        /// 通过使用该方法解压视图状态来优化视图状态。可以使用二进制格式化器对所选属性值标识采用的标准进行自定义。
        /// </summary>
        /// <returns></returns>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // Reverses SavePageStateToPersistenceMedium by reading the field, decoding,
            // decompressing, then re-encoding to base64 because LosFormatter deserializes from a
            // string; the MAC key must match the one used when saving.
            string str = Request.Form.Get("__MSPVSTATE");
            byte[] bytes = Convert.FromBase64String(str);
            bytes = Old_App_Code.ViewStateCompression.DeCompress(bytes);
            LosFormatter lf = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);
            return lf.Deserialize(Convert.ToBase64String(bytes));
        }
    }
}
