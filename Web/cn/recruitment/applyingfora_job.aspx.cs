/*
 * Job-application page that, on first load, looks up a recruitment post by the id query value. It
 * exposes the post's title and id through fields for the page markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.cn.recruitment
{
    public partial class applyingfora_job : System.Web.UI.Page
    {
        protected BLL.RecruitmentManager rm = new BLL.RecruitmentManager();
        protected string jobTitle = "";
        protected int recruitmentId = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the lookup, so jobTitle and recruitmentId keep their defaults of
            // empty string and 0.
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    RecruitmentBind();
                }
            }
        }

        /// <summary>
        /// 前台模型-职位
        /// </summary>
        protected void RecruitmentBind()
        {
            try
            {
                // A non-numeric id makes Convert.ToInt32 throw, and the empty catch leaves both
                // fields at their defaults; for example, id=abc gives jobTitle "" and
                // recruitmentId 0.
                DataTable dt = rm.GetRecruitmentById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    jobTitle = dt.Rows[0]["jobTitle"].ToString();
                    // Set only when a row is found, so 0 means no matching post.
                    recruitmentId = Convert.ToInt32(Request.QueryString["id"]);
                }
            }
            catch
            { 
            }
        }
    }
}
