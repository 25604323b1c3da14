/*
 * Admin header control that sends visitors without an admin session to the login page and shows
 * the logo on first load, while its image button clears the session and redirects the same way.
 */
using System;

namespace WebSite.admin
{
    public class head : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        protected void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Session["Adminlogin"] = null;
            Session["Uid"] = null;
            // Targets window.top so the whole enclosing frameset leaves, not just this frame.
            Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
            Response.End();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
                // Ending the response stops the rest of the page from rendering.
                Response.End();
            }
            if (!IsPostBack)
            {

                Label1.Text = "<img src='images/logo.gif' width='300' height='64' />";

                Label1.Visible = true;
            }
        }
    }
}
