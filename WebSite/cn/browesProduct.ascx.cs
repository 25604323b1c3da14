/*
 * User control that renders the visitor's recently viewed products as an HTML table. It selects up
 * to six DB_Shoppro products joined to tblLastbrowesProduct rows for the client IP, newest view
 * first. The markup is built into BrowesProductHTML, which stays empty when nothing matches.
 */
using System;
using System.Data;

namespace WebSite.cn
{
    public class browesProduct : System.Web.UI.UserControl
    {

        private string _clientIP;
        public string ClientIP
        {
            // Uses the assigned value if one is set, otherwise the request's UserHostAddress.
            get { return _clientIP ?? Request.UserHostAddress; }
            set { _clientIP = value; }
        }
        private string _browesProductHTML = string.Empty;
        public string BrowesProductHTML
        {
            get { return _browesProductHTML; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                Bind();
        }
        private void Bind()
        {
            DataTable dt = new DataTable();
            int maxCount = 6;
            // Single quotes in the IP are doubled before it is placed in the SQL literal; a null
            // ClientIP is treated as empty text.
            string sql = "select top " + maxCount + " S.proid,S.proname,S.proprice1,S.proprice3,S.propic2,S.typeid from DB_Shoppro S JOIN tblLastbrowesProduct P ON S.proid = P.proid WHERE P.IP = '" + (ClientIP ?? "").Replace("'", "''") + "' order by P.browesTime DESC";
            dt = SQLAccess.GreatDs(sql).Tables[0];

            if (dt.Rows.Count > 0)
            {
                int i = 0;
                _browesProductHTML = "<table>";
                foreach (DataRow dr in dt.Rows)
                {
                    _browesProductHTML += "<tr>";
                    _browesProductHTML += "<td valign='top'>";
                    _browesProductHTML = _browesProductHTML + "<div class='product_hot_img'><p><a href='products_details.aspx?pid=" + dr["proid"] + "&sid=1'><img src=../uploadfile/product/" + dr["propic2"] + " width='35px' /></a></p></div>";
                    _browesProductHTML += "<div class='product_hot_text'` ><ul>";
                    string str = _browesProductHTML;
                    string str2 = "";

                    // Names longer than eight characters after trimming are shortened through
                    // fun.Left with "..." added; the title attribute keeps the full name.
                    if (dr["proname"].ToString().Trim().Length > 8)
                        str2 = fun.Left(dr["proname"].ToString(), 8) + "...";
                    else
                        str2 = dr["proname"].ToString();

                    _browesProductHTML = str + "<li><a href='products_details.aspx?pid=" + dr["proid"] + "&sid=1' title='" + dr["proname"] + "'>" + str2 + "</a></li>";

                    // "{0:f}" prints the price with two decimals, so 12.5 becomes "12.50", using
                    // the current culture's decimal separator.
                    _browesProductHTML = _browesProductHTML + "<li class='text_red'>" + string.Format("{0:f}", dr["proprice1"]) + "</li>";
                    _browesProductHTML += "</ul></div>";
                    _browesProductHTML += "</td>";
                    i++;
                    // Each product gets its own row; rows one to five get a closing </tr>, while
                    // the sixth reaches the break first, which also ends the loop at maxCount.
                    if (i < maxCount)
                    {
                        _browesProductHTML += "</tr>";
                    }
                    else
                    {
                        break;
                    }
                }
                _browesProductHTML += "</table>";
            }
        }
    }
}
