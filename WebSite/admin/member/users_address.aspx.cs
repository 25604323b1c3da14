/*
 * Shows the address rows stored for one member in a grid, for an admin session only. Page_Load
 * sends the browser's top window to the login page when there is no admin session flag. On first
 * load with an "mid" query value, Bind filters that id through SqlNumber, queries the member's
 * address rows and binds them to GridView1. RowDataBound then adds mouse-over highlighting to each
 * data row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace WebSite.admin.member
{
    public partial class users_address : BaseAdmin
    {
        /// <summary>
        /// Returns the input unchanged only when it parses as a decimal with an optional sign and
        /// decimal point in the invariant culture, and returns an empty string otherwise; for
        /// example "12" stays "12", while "12abc" and null give "".
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (value != null && decimal.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return value;
            }
            return "";
        }
      
        private void Bind()
        {
            string sql = "select * from DB_Memberadd where memberid=" + SqlNumber(Request.QueryString["mid"].ToString());
            GridView1.DataSource = SQLAccess.GreatDs(sql);
            GridView1.DataBind();
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if ((e.Row.RowType == DataControlRowType.Header) || (e.Row.RowType == DataControlRowType.DataRow))
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    e.Row.Cells[1].Width = 180;
                    // On mouse-out the row gets back the inline background colour it had when it
                    // was bound, which is empty when none was set.
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops the request here, so no data is bound without a session.
                Response.End();
            }
            if (!IsPostBack && Request.QueryString["mid"] != null)
            {
                Bind();
            }
        }
    }
}
