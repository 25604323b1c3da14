/*
 * Loads one job application by the id in the query string and copies the first matching row into
 * protected string fields, which start empty. This happens only on the first request and only
 * after the session login check passes. GetBcakLocation builds a one-line JavaScript statement
 * that returns the browser to the application list and carries the rid parameter along.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Text;

namespace Web.backstage
{
    /// <summary>
    /// 应聘者个人信息页
    /// </summary>
    public partial class applyingfora_job : System.Web.UI.Page
    {
        #region 声明部分

        protected ApplyingforaJobManager ajm = new ApplyingforaJobManager();
        /// <summary>
        /// Each field keeps its empty default when no row is found or a lookup throws, so the page
        /// shows blanks rather than an error.
        /// </summary>
        protected string jobTitle = "";
        protected string name = "";
        protected string age = "";
        protected string sex = "";
        protected string account = "";
        protected string degree = "";
        protected string professiona = "";
        protected string telphone = "";
        protected string email  = "";
        protected string workExperience ="";
        protected string remark = "";
        protected string createTime = "";

        #endregion

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be present. If either is missing, the top frame is sent to
            // login.html and Response.End stops the page, so the binding below never runs.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");     //如果非正常登录
                Response.End();
            }
            if(!IsPostBack)
            {
                // Without an id parameter no query is made and every field stays empty.
                if (Request.QueryString["id"] != null)
                    ApplyingforaJobBind();
            }
        }

        //返回
        public StringBuilder GetBcakLocation()
        {
            // The builder stays empty when rid is absent, so the caller gets no script. rid is
            // URL-encoded and then JavaScript-escaped so it fits inside the single-quoted literal;
            // for example, rid=3 gives location.href='applyingfora_job_list.aspx?rid=3';
            StringBuilder sb = new StringBuilder();
            try
            {
                if (Request.QueryString["rid"] != null)
                    sb.Append("location.href='applyingfora_job_list.aspx?rid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["rid"])) + "';");
            }
            catch { }
            return sb;
        }
       #endregion

        #region 方法

        private void ApplyingforaJobBind()
        {
            try
            {
                // A non-numeric id makes Convert.ToInt32 throw, and the empty catch then leaves
                // every field empty.
                DataTable dt = ajm.GetApplyingforaJobById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    jobTitle = dt.Rows[0]["jobTitle"].ToString();
                    name = dt.Rows[0]["name"].ToString();
                    age = dt.Rows[0]["age"].ToString();
                    // A sex value of 1 shows 男 and any other number shows 女. A DBNull sex throws
                    // here, so jobTitle, name and age are set but every later field stays empty.
                    if (Convert.ToInt32(dt.Rows[0]["sex"]) == 1)
                        sex = "男";
                    else
                        sex = "女";
                    account = dt.Rows[0]["account"].ToString();
                    degree = dt.Rows[0]["degree"].ToString();
                    professiona = dt.Rows[0]["professiona"].ToString();
                    telphone = dt.Rows[0]["telphone"].ToString();
                    email = dt.Rows[0]["email"].ToString();
                    workExperience = dt.Rows[0]["workExperience"].ToString();
                    remark = dt.Rows[0]["remark"].ToString();
                    createTime = dt.Rows[0]["createTime"].ToString();
                }
            }
            catch { }
        }
        #endregion
    }
}
