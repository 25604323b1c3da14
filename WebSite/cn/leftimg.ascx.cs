/*
 * Builds, on first load only, an HTML string in topic of linked 184-pixel-wide images from visible
 * new DB_topic rows at location 0, ordered by topicorder, each link opening in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public class leftimg : System.Web.UI.UserControl
    {
        public string topic = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DataTable dt = SQLAccess.GreatDs("select pic,picurl from DB_topic where visible=1 and isnew=1 and location=0 order by topicorder asc").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        topic += "<p><a href='" + dr["picurl"].ToString() + "' target='_blank'><img src='" + dr["pic"].ToString() + "' border='0' width='184' /></a></p>";
                    }
                }
            }
        }
    }
}
