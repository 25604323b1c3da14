/*
 * Fills two HTML option lists for the page: shipping methods into shipmsg and payment methods into
 * payinfo, each from rows with flag=1. Page_Load first sends a visitor without an Adminlogin
 * session to the login page in the top frame, then binds on first load only.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using Gift.DAL;
using Gift.Model;

namespace WebSite.admin.order
{
    public class order_query : BaseAdmin
    {
        protected HtmlHead Head1;

        public string payinfo = "";
        public string shipmsg = "";
        private void Bind()
        {
            string sql = "select shippingid,shippingname,shippingpay from DB_Shipping where flag=1";
            DataTable pro = SQLAccess.GreatDs(sql).Tables[0];
            if (pro.Rows.Count > 0)
            {
                foreach (DataRow dr in pro.Rows)
                {
                    // Each row adds one option with the id as its value and the name as its text;
                    // with no rows the string stays empty.
                    shipmsg+= "<option value='" + dr["shippingid"].ToString() + "'>" + dr["shippingname"].ToString() + "</option>";
                }
            }

            sql = "select payid,payname,paycontent,pay from DB_Pay where flag=1";
            // The same table variable is reused for the payment query.
            pro = SQLAccess.GreatDs(sql).Tables[0];
            if (pro.Rows.Count > 0)
            {
                foreach (DataRow dr in pro.Rows)
                {
                    payinfo+= "<option value='" + dr["payid"].ToString() + "'>" + dr["payname"].ToString() + "</option>";
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
        
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops the request here, so Bind never runs for a visitor who is not
                // logged in.
                Response.End();
            }
            if (!IsPostBack)
            {
                Bind();
            }

        }
    }
}
