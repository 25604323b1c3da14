/*
 * Edits or adds one keyword record for the session's language version, choosing the mode from the
 * query string: "ot=ed" with an "id" means edit, and any other "ot" means add. Page_Load fills the
 * form through KeyWordsBind in edit mode, GetTitle supplies the matching heading, and
 * btnSubmit_Click saves through KeyWordsManager and reports the result with an alert script.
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
using Models;
using BLL;

namespace Web.backstage {
    /// <summary>
    /// key_words 的摘要说明
    /// </summary>
    public partial class key_words : System.Web.UI.Page {
        protected KeyWords kw = new KeyWords(); //声明关键词表实体
        protected KeyWordsManager kwm = new KeyWordsManager(); //声明关键词表管理器

        protected void Page_Load(object sender, EventArgs e) {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null) {
                //验证是否登录
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            if (!IsPostBack) {
                // With no "ot" value neither branch runs, so neither radio button is preselected.
                if (Request.QueryString["ot"] != null) {
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)//判断是编辑还是增加(编辑)
                    {
                        KeyWordsBind();
                    }
                    else
                        rdIsShow1.Checked = true;
                }
            }
        }

        //获取标题
        public StringBuilder GetTitle() {
            StringBuilder sbTitle = new StringBuilder(); //返回结果

            try {
                // An absent "ot" leaves the builder empty.
                if (Request.QueryString["ot"] != null) {
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)//判断是编辑还是增加(编辑)
                        sbTitle.Append("编辑关键词");
                    else
                        sbTitle.Append("添加关键词");
                }
            }
            catch { }

            return sbTitle;
        }

        private void KeyWordsBind() {
            try {
                // A non-numeric id or a missing column is swallowed, which leaves the form fields
                // empty.
                DataTable dt = kwm.GetKeyWordsById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0) {
                    txtKeyWord.Value = dt.Rows[0]["keyWord"].ToString();
                    txtClickCount.Value = dt.Rows[0]["clickCount"].ToString();
                    // An isShow of 1 ticks the show radio; any other number ticks the hide radio.
                    if (Convert.ToInt32(dt.Rows[0]["isShow"]) == 1) //是否显示
                        rdIsShow1.Checked = true;
                    else
                        rdIsShow0.Checked = true;
                }
            }
            catch { }
        }

        protected void btnSubmit_Click(object sender, EventArgs e) {
            String url = HttpContext.Current.Request.Url.PathAndQuery; //获取当前URL
            try {
                kw.KeyWord = txtKeyWord.Value; //关键词
                kw.ClickCount = Convert.ToInt32(txtClickCount.Value); //点击量
                // IsShow is 0 only when rdIsShow0 is ticked and 1 otherwise, including when
                // neither radio is ticked.
                if (rdIsShow0.Checked) //是否显示
                    kw.IsShow = 0;
                else
                    kw.IsShow = 1;
                kw.LanguageVersion = Session["language_version"].ToString(); //添加语言版本

                // The mode is read from the query string again on the postback, so it matches the
                // mode Page_Load used.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)//判断是编辑还是增加(编辑)
                {
                    kw.Id = Convert.ToInt32(Request.QueryString["id"]);
                    if (kwm.ModifyKeyWords(kw))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"key_words_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else {
                    if (kwm.AdminAddKeyWords(kw))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"key_words_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                }
            }
            catch {
                // A non-numeric click count such as "abc" throws in Convert.ToInt32 and lands
                // here, which gives the same failure alert as the save branch for the current
                // mode.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)//判断是编辑还是增加(编辑)
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
            }
        }
    }
}
