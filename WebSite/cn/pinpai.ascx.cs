/*
 * A brand navigation user control that builds list items into pinmsg on first load only. With
 * pinid present, it lists a back link, which keeps typeid if given, plus that brand's name from
 * DB_Pinpai. With only typeid, it lists the DB_Propei rows for that type as links carrying both
 * typeid and pinid. With neither, it lists all visible brands. isshow becomes "none" when either
 * of the last two lookups returns no rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace WebSite.cn
{
    public class pinpai : System.Web.UI.UserControl
    {
        /// <summary>
        /// Stays empty in the pinid branch even when the brand lookup finds nothing.
        /// </summary>
        public string isshow = "";
        public string pinmsg = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["pinid"] != null)
                {
                    if (Request.QueryString["typeid"] != null)
                    {
                        // typeid is URL-encoded before going into the href.
                        pinmsg += "<li><a href='products_category.aspx?typeid=" + HttpUtility.UrlEncode(Request.QueryString["typeid"]) + "'>« 返回所有品牌 </a></li>";
                    }
                    else
                    {
                        pinmsg += "<li><a href='products_category.aspx'>« 返回所有品牌 </a></li>";
                    }
                    int pinid;
                    // A failed parse leaves pinid at 0; for example, pinid=abc queries pinpaiid=0,
                    // and if no row matches, only the back link is listed.
                    int.TryParse(Request.QueryString["pinid"], out pinid);
                    DataTable dts = SQLAccess.GreatDs("select pinpainame from DB_Pinpai where pinpaiid=" + pinid).Tables[0];
                    if (dts.Rows.Count > 0)
                    {
                        pinmsg += "<li>" + dts.Rows[0]["pinpainame"].ToString() + "</li>";
                    }
                }
                else
                {
                    if (Request.QueryString["typeid"] != null)
                    {
                        int typeid;
                        // As with pinid, a non-numeric typeid becomes 0 for the query.
                        int.TryParse(Request.QueryString["typeid"], out typeid);
                        DataTable dt = SQLAccess.GreatDs("select proids,pronames from DB_Propei where proid=" + typeid).Tables[0];
                        if (dt.Rows.Count <= 0)
                        {
                            isshow = "none";
                        }
                        else
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Each link keeps the current typeid and passes proids as pinid,
                                // so following it enters the pinid branch with a back link to this
                                // type.
                                pinmsg = pinmsg + "<li><a href='products_category.aspx?typeid=" + Request.QueryString["typeid"] + "&pinid=" + dr["proids"].ToString() + "'>" + dr["pronames"].ToString() + "</a></li>";
                            }
                        }
                    }
                    else
                    {
                        // Only brands with visible=1 are listed, sorted by pinpaiorder.
                        string sql = "select pinpaiid,pinpainame from DB_Pinpai where visible=1 order by pinpaiorder";
                        DataTable dt = SQLAccess.GreatDs(sql).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                pinmsg = pinmsg + "<li><a href='products_category.aspx?pinid=" + dr["pinpaiid"].ToString() + "'>" + dr["pinpainame"].ToString() + "</a></li>";
                            }
                        }
                        else
                        {
                            isshow = "none";
                        }
                    }
                }
            }
        }
    }
}
