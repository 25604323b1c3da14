using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace WebSite.cn
{
    public partial class products_detfrm1 : System.Web.UI.Page
    {

        public string proinfo = "";

        /// <summary>
        /// Builds the HTML cells of products linked to pid through DB_Proxian, one cell per
        /// product. The surrounding markup must open the first row and close the last one.
        /// </summary>
        private void Bind()
        {
            int num = 0;
            int pid;
            // If pid is not an integer, TryParse leaves it at 0, and the query looks up related
            // products for proid 0.
            int.TryParse(Request.QueryString["pid"], out pid);
            DataTable dt = SQLAccess.GreatDs("select DB_Proxian.proids,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.typeid,DB_Shoppro.propic2 from DB_Proxian inner join DB_Shoppro on DB_Shoppro.proid=DB_Proxian.proids where DB_Proxian.proid=" + pid + " ").Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    proinfo += "<td><table width='160' height='160' border='0' cellpadding='5' cellspacing='0' class='border_02'>";
                    proinfo += "<tr><td align='center'>";
                    proinfo += "<a href=products_details.aspx?typeid=" + dr["typeid"].ToString() + "&pid=" + dr["proids"].ToString() + " target='_parent'><img src='../uploadfile/product/" + dr["propic2"].ToString() + "'></a>";
                    proinfo += "</td></tr>";
                    proinfo += " <tr><td><a href=products_details.aspx?typeid=" + dr["typeid"].ToString() + "&pid=" + dr["proids"].ToString() + " target='_parent'>" + dr["proname"].ToString() + "</a></td></tr>";
                    proinfo += "<tr><td>￥" + dr["proprice1"].ToString() + "</td></tr>";
                    proinfo += "</table></td>";
                    num++;
                    // Every fourth cell closes the row and adds a spacer row. With 9 products,
                    // breaks follow cells 4 and 8, and cell 9 starts a row alone.
                    if (num % 4 == 0)
                    {
                        proinfo += "</tr><tr><td colspan=4 height=5></td></tr><tr>";
                    }
                }
            }
            else
            {
                // With no related rows, the cells are replaced by this message.
                proinfo = "无相关产品!";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without a pid parameter, Bind is skipped and proinfo stays empty.
                if (Request.QueryString["pid"] != null)
                {
                    Bind();
                }
            }
        }
    }
}
