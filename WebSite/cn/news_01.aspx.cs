using System;
using System.Data;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    /// <summary>
    /// 文章内容：news_01.aspx?tid=分类&amp;nid=文章
    /// </summary>
    public class news_01 : BasePage
    {
        protected HtmlHead Head1;
        protected head head_1;
        protected leftimgs leftimgs_1;
        protected bottom bottom_1;

        public string classname = "新闻中心";
        public string newsname = "";
        public string author = "";
        public string updatetime = "";
        public string newscontent = "";

        private void Bind()
        {
            int tid, nid;
            if (int.TryParse(Request.QueryString["tid"], out tid))
            {
                DataTable da = SQLAccess.GreatDs("select classname from DB_Newsclass where classid=" + tid).Tables[0];
                if (da.Rows.Count > 0)
                {
                    classname = da.Rows[0]["classname"].ToString();
                }
            }
            if (int.TryParse(Request.QueryString["nid"], out nid))
            {
                DataTable dt = SQLAccess.GreatDs("select newsname,author,updatetime,newscontent from DB_News where newsid=" + nid).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    newsname = dt.Rows[0]["newsname"].ToString();
                    author = dt.Rows[0]["author"].ToString();
                    updatetime = String.Format("{0:d}", dt.Rows[0]["updatetime"]);
                    newscontent = dt.Rows[0]["newscontent"].ToString();
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }
    }
}
