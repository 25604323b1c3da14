/*
 * Renders the accessory products linked to product pid, read from DB_Propei joined to DB_Shoppro,
 * as an HTML fragment in peimsg. Each accessory is a table cell holding a picture, a name link and
 * a description.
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
    public class products_detfrm3 : System.Web.UI.Page
    {
        protected HtmlHead Head1;

        /// <summary>
        /// Holds either the cell markup or the "no accessories" message; it starts empty, so an
        /// absent pid leaves it blank.
        /// </summary>
        public string peimsg = "";
        private void Bind()
        {
            int i = 0;
            // int.Parse throws if pid is not an integer; Page_Load only checks that pid is
            // present.
            DataTable dt = SQLAccess.GreatDs("select DB_Propei.proids,DB_Shoppro.promsg,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.typeid,DB_Shoppro.propic2 from DB_Propei inner join DB_Shoppro on DB_Shoppro.proid=DB_Propei.proids where DB_Propei.proid=" + int.Parse(Request.QueryString["pid"].ToString()) + " ").Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    this.peimsg += "<td><table width='320' height='108' border='0' cellpadding='5' cellspacing='0' class='border_02'><tr>";
                    // Links target _parent so the product opens in the enclosing page rather than
                    // this frame.
                    this.peimsg += "<td width='100' rowspan='2' align='center'><a href=products_details.aspx?typeid=" + dr["typeid"].ToString() + "&pid=" + dr["proids"].ToString() + " target='_parent'><img src='../uploadfile/product/" + dr["propic2"].ToString() + "' /></a></td>";
                    this.peimsg += "<td width='200' height='25' align='left'><a href=products_details.aspx?typeid=" + dr["typeid"].ToString() + "&pid=" + dr["proids"].ToString() + " target='_parent'>" + dr["proname"].ToString() + "</a></td></tr><tr>";
                    this.peimsg += "<td align='left' valign=top>" + dr["promsg"].ToString() + "</td></tr>";

                    this.peimsg += "</table></td>";
                    i++;
                    // A row break after every second cell gives two per row, e.g. three
                    // accessories give two cells, a spacer row, then the third cell.
                    if (i % 2 == 0)
                    {
                        this.peimsg += "</tr><tr><td colspan=2 height=5></td></tr><tr>";
                    }
                }
            }
            else
            {
                this.peimsg = "暂无产品配件!";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && Request.QueryString["pid"]!=null)
            {
                Bind();
            }
        }
    }
}
