/*
 * Renders the language picker as one list item per stored language version. It marks the item
 * whose id matches the session value "language_version" with class "onclick". The description and
 * logo text are HTML-encoded. Any error leaves the builder with only the items appended so far.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace Web.Old_App_Code
{
    /// <summary>
    /// Summary description for Language_version
    /// </summary>
    public class Language_version
    {
        /// <summary>
        /// 语言版本列表绑定
        /// </summary>
        /// <returns></returns>
        public static StringBuilder LanguageVersionMenu()
        {
            StringBuilder sb = new StringBuilder();
            BLL.LanguageVersionManager lvm = new BLL.LanguageVersionManager();
            try
            {
                DataTable dt = lvm.GetLanguageVersionAll();
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Without a session value, no item is marked. The id is inserted into
                            // the onclick call as it is, while the description and logo are
                            // HTML-encoded.
                            sb.AppendLine("<li onmouseout=\"out(this)\" onmouseover=\"over(this)\" "+ (HttpContext.Current.Session["language_version"] != null ? ((HttpContext.Current.Session["language_version"].ToString()== dt.Rows[i]["id"].ToString()) ? "class=\"onclick\"" : "") : "") +"><a href=\"javascript:void(0);\" onclick=\"ChooseLanguageVersion('" + dt.Rows[i]["id"].ToString() + "')\" title='" + HttpUtility.HtmlEncode(dt.Rows[i]["versionDescribe"].ToString()) + "'><img src='" + HttpUtility.HtmlEncode(dt.Rows[i]["versionLogo"].ToString()) + "' alt='" + HttpUtility.HtmlEncode(dt.Rows[i]["versionDescribe"].ToString()) + "' /></a></li>");
                        }
                    }
                }
            }
            catch
            { }
            return sb;
        }
    }
}
