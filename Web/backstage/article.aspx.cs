/*
 * Backstage page that adds a new article or edits an existing one, chosen by the query string:
 * ot=ed together with an id means edit, and anything else means add. Page_Load first sends the top
 * browser window to login.html unless both the admin_user and language_version session entries
 * exist. On first load it then fills the form from the stored row or selects the show option.
 * ArticleTypeBind and GetTitle return StringBuilders of text rather than setting controls, and the
 * type list comes from a recursive walk of the type tree for the session's language.
 * btnSubmit_Click reads the form back into the shared Article field, calls the modify or add
 * method, and answers with an alert script.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Models;

namespace Web.backstage
{
    public partial class article : System.Web.UI.Page
    {
        /// <summary>
        /// Filled from the form by btnSubmit_Click and passed to ModifyArticle or AddArticle.
        /// </summary>
        protected Article ac = new Article();
        protected ArticleManager am = new ArticleManager();
        protected ArticleTypeManager atm = new ArticleTypeManager();
        /// <summary>
        /// Starts as the empty Guid string and is overwritten with the atId query value only on
        /// first load, and only when both ot and atId are present, so on a postback it keeps the
        /// empty Guid.
        /// </summary>
        protected string atId = Guid.Empty.ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both entries are required because later code calls ToString on language_version,
            // which fails when the entry is null.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)  //验证用户是否已登录
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");  //会话过期，跳到登录页
                // Ending the response here keeps the rest of the page from running for an expired
                // session.
                Response.End();
            }
            // Runs only on the first request, so the values the browser posts back are not
            // overwritten before btnSubmit_Click reads them.
            if (!IsPostBack)
            {
                if (Request.QueryString["ot"] != null && Request.QueryString["atId"] != null)
                {
                    atId = Request.QueryString["atId"];
                    // Edit needs both ot=ed and an id. With ot=ed but no id, the page falls
                    // through to the add defaults, which matches the tests in GetTitle and
                    // btnSubmit_Click.
                    if (Request.QueryString["ot"]=="ed"&&Request.QueryString["id"]!=null)
                    {
                        ArticleBind();//绑定文章
                       
                    }
                    else
                    {
                        // New articles start with the show option selected.
                        rdIsShow1.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// 文章类别绑定
        /// </summary>
        protected StringBuilder ArticleTypeBind()
        {
            StringBuilder sb = new StringBuilder();
            // Any failure, including a missing language_version entry, is swallowed, and whatever
            // options were already appended are returned.
            try
            {
                // The empty Guid as the parent lists the top-level types first.
                RecursionArticeType(sb, Guid.Empty.ToString(), Session["language_version"].ToString()); //以递归算法绑定栏目类别
            }
            catch
            {
            }
            return sb;
        }
        /// <summary>
        /// 以递归算法将文章类别绑定下拉框(递归出口是递归到不存在下级的类别为止)
        /// </summary>
        /// <param name="sb">StringBuilder对象</param>
        /// <param name="parentType">父类别编号</param>
        /// <param name="languageVersion">网站语言版本</param>
        private void RecursionArticeType(StringBuilder sb, string parentType, string languageVersion)
        {
            DataTable dt = atm.GetArticleTypeByParentTypeAndLanguageVersion(parentType, languageVersion);
            if (dt.Rows.Count > 0)
            {
                string blank;
                int k, i;
                foreach (DataRow dr in dt.Rows)
                {
                    blank = "";
                    // The indent is four non-breaking spaces per depth level plus a branch mark.
                    // For example, depth 2 gives eight entities and then the mark, while depth 0
                    // gets no prefix at all.
                    k = Convert.ToInt32(dr["depth"]);
                    if (k > 0)
                    {
                        for (i = 0; i < k; i++)
                        {
                            blank += "&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        blank += "┣"; //表示下级目录的符号
                    }
                    // The option value is typeIdentity, but preselection compares the atId query
                    // value with the upper-cased id column, so a type is marked selected only when
                    // the query passes its id in upper case.
                    sb.AppendLine("<option value=\"" + dr["typeIdentity"].ToString() + "\"  " + (Request.QueryString["atId"] == dr["id"].ToString().ToUpper() ? "selected='selected'" : "") + ">" + blank + dr["typeName"].ToString() + "</option>");
                    // Recursing right after appending a type puts all of its descendants directly
                    // beneath it in depth-first order. The walk stops at a type whose lookup
                    // returns no rows.
                    RecursionArticeType(sb, dr["id"].ToString(), languageVersion); //直到没有子结点就结束递归
                }
            }

        }

        /// <summary>
        /// 页面标题：如果ot值为ed就说明是编辑文章，如果为ad就说明是添加文章
        /// </summary>
        public StringBuilder GetTitle()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // With no ot value the title stays empty. Any ot other than ed, or ed without an
                // id, gives the add title.
                if (Request.QueryString["ot"] != null)
                {
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        sb.Append("编辑文章");
                    else
                        sb.Append("添加文章");
                }
            }
            catch
            {
            }
            return sb;
        }
      

        /// <summary>
        /// 绑定文章
        /// </summary>
        private void ArticleBind()
        {
            try
            {
                // A non-numeric id makes Convert throw, and the empty catch below then leaves the
                // form blank.
                DataTable dt = am.GetArticleById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    txtArticleTilte.Value = dt.Rows[0]["articleTilte"].ToString();
                    // The type list is plain option text, not a server control, so the stored
                    // articleType is selected on the client by a startup script that calls
                    // selectIsExitItem on selectType.
                    ClientScript.RegisterStartupScript(this.GetType(), "st", "<script type=\"text/javascript\">selectIsExitItem(\"selectType\",\""+dt.Rows[0]["articleType"].ToString()+"\");</script>");
                    txtAuthor.Value = dt.Rows[0]["author"].ToString();
                    // A stored isShow of 1 checks rdIsShow1, and any other value checks rdIsShow0.
                    if (Convert.ToInt32(dt.Rows[0]["isShow"]) == 1)
                        rdIsShow1.Checked = true;
                    else
                        rdIsShow0.Checked = true;
                    fckArticleContent.Value = dt.Rows[0]["articleContent"].ToString();
                    txtKeywords.Value = dt.Rows[0]["keywords"].ToString();
                    txtaDescription.Value = dt.Rows[0]["description"].ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 文章添加/编辑
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string backUrl = System.Web.HttpContext.Current.Request.Url.PathAndQuery; //获得带参数的当前URL     
            try
            {
                ac.ArticleTilte = txtArticleTilte.Value;
                // The type and show flag come from raw form fields rather than controls. A missing
                // field converts to 0, while a non-numeric one throws and the catch shows the
                // failure alert.
                ac.TypeIdentity = Convert.ToInt32(Request.Form["articleType"]);
                ac.Author = txtAuthor.Value;
                ac.IsShow = Convert.ToInt32(Request.Form["isShow"]);
                ac.ArticleContent = fckArticleContent.Value;
                ac.Keywords = txtKeywords.Value;
                ac.Description = txtaDescription.Value;
                // This is the same ot=ed plus id test used in Page_Load and GetTitle, so a save
                // updates only when the page was opened for editing.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    // Only the edit path sets Id, and only the add path sets LanguageVersion from
                    // the session.
                    ac.Id = Convert.ToInt32(Request.QueryString["id"]);
                    // On success the script returns to article_list.aspx for the same atId, which
                    // is URL-encoded into the link.
                    if (am.ModifyArticle(ac))  //更新文章：更新成功跳到文章列表
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"article_list.aspx?atId=" + HttpUtility.UrlEncode(Request.QueryString["atId"]) + "\";</script>");
                    else //更新文章：更新失败
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else
                {
                    ac.LanguageVersion = Session["language_version"].ToString();
                    if (am.AddArticle(ac)) //添加文章：添加成功跳到文章列表
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"article_list.aspx?atId=" + HttpUtility.UrlEncode(Request.QueryString["atId"]) + "\";</script>");
                    else //添加文章：添加失败
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                }
            }
            catch
            {
                // The same test picks the update or add failure message, so any exception while
                // reading the form or saving shows the matching alert.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
            }
        }

    }
}
