/*
 * Edits the single DB_Shopconfig row with shopid 1. Page_Load sends sessions without Adminlogin to
 * the login page, and on a first GET, Bind fills the form controls from that row. Each upload
 * button stores a file under the banner folder through the upload helper, writes the helper's
 * message, and puts the helper's s value into a textbox, so that value is saved with the next
 * update. ImageButton1_Click builds a single UPDATE from the controls and reloads the page, which
 * rebinds the stored values.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using WebSite.admin.inc;

namespace WebSite.admin.system
{
    public partial class shop_config02 : System.Web.UI.Page
    {
        /// <summary>
        /// Expects the row to exist. If no row has shopid 1, Rows[0] throws.
        /// </summary>
        private void Bind()
        {
            string strSql = "select top 1 * from DB_Shopconfig where shopid=1";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            shopicp1.Value = dt.Rows[0]["shopicp1"].ToString();
            shopicp2.Text = dt.Rows[0]["shopicp2"].ToString();
            shopwaterfile.Text = dt.Rows[0]["shopwaterfile"].ToString();
            // For a RadioButtonList, SelectedValue must match one of its items, or ASP.NET throws
            // an ArgumentOutOfRangeException.
            shopwater1.SelectedValue = dt.Rows[0]["shopwater1"].ToString();
            shopwater2.Value = dt.Rows[0]["shopwater2"].ToString();
            shopku.SelectedValue = dt.Rows[0]["shopku"].ToString();
            shopmoku.Value = dt.Rows[0]["shopmoku"].ToString();

            cardhead.Value = dt.Rows[0]["cardhead"].ToString();
           

            shoppricebi.Value = dt.Rows[0]["shoppricebi"].ToString();
            shopscore1.Value = dt.Rows[0]["shopscore1"].ToString();

            shopscore2.Value = dt.Rows[0]["shopscore2"].ToString();
            shopscore3.Value = dt.Rows[0]["shopscore3"].ToString();


            shophou.Value = dt.Rows[0]["shophou"].ToString();
            shopisfig.SelectedValue = dt.Rows[0]["shopisfig"].ToString();
            shopmopic.Text = dt.Rows[0]["shopmopic"].ToString();
            shophang.Value = dt.Rows[0]["shophang"].ToString();
            shopmemberscore.Value = dt.Rows[0]["shopmemberscore"].ToString();

            shoptntime.SelectedValue = dt.Rows[0]["shoptntime"].ToString();
            shopmoarea.Value = dt.Rows[0]["shopmoarea"].ToString();
            shopupfile.Value = dt.Rows[0]["shopupfile"].ToString();
            shopiswu.SelectedValue = dt.Rows[0]["shopiswu"].ToString();
            shopproping.SelectedValue = dt.Rows[0]["shopiswu"].ToString();
            shopisorder.SelectedValue = dt.Rows[0]["shopisorder"].ToString();
            shopprocolor.Value = dt.Rows[0]["shopprocolor"].ToString();
            shopisflower.SelectedValue = dt.Rows[0]["shopisflower"].ToString();
            shopisflower1.SelectedValue = dt.Rows[0]["shopisflower1"].ToString();
            shopmessage.Text = dt.Rows[0]["shopmessage"].ToString();
            // The direct casts need these columns to hold non-null booleans; a DBNull value makes
            // the cast throw.
            istotal1.Checked = (bool)dt.Rows[0]["istotal1"];
            istotal2.Checked = (bool)dt.Rows[0]["istotal2"];
            total1.Text = dt.Rows[0]["total1"].ToString();
            total2.Text = dt.Rows[0]["total2"].ToString();
            istotalpic.Checked = (bool)dt.Rows[0]["istotalpic"];
            flash.Text = dt.Rows[0]["flashfile"].ToString();
        }

        /// <summary>
        /// Up returns a numeric string used as an index into Resup, so a non-numeric return makes
        /// Convert.ToInt32 throw. The text set from up.s is stored only when ImageButton1 is
        /// clicked.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload up = new upload();
            string pd = up.Up(this.file1, "../../uploadfile/banner/");
            Response.Write(up.Resup[Convert.ToInt32(pd)]);
            shopicp2.Text = up.s;
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            upload up = new upload();
            string pd = up.Up(this.file2, "../../uploadfile/banner/");
            Response.Write(up.Resup[Convert.ToInt32(pd)]);
            shopwaterfile.Text = up.s;
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            upload up = new upload();
            string pd = up.Up(this.file3, "../../uploadfile/banner/");
            Response.Write(up.Resup[Convert.ToInt32(pd)]);
            shopmopic.Text = up.s;
        }


        protected void Button4_Click(object sender, EventArgs e)
        {
            upload up = new upload();
            string pd = up.Up(this.flashfile, "../../uploadfile/banner/");
            Response.Write(up.Resup[Convert.ToInt32(pd)]);
            flash.Text = up.s;
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Text columns are quoted and passed through re.replace, and numeric and list values
            // are inlined without quotes. shopmessage instead doubles its single quotes, and
            // istotalpic becomes 1 or 0. Only the columns named here are written; the other values
            // Bind loads are not saved by this handler.
            string sql = "update DB_Shopconfig set shopicp1='" + re.replace(this.shopicp1.Value) + "',shopicp2='" + re.replace(this.shopicp2.Text) + "',shopwaterfile='" + re.replace(this.shopwaterfile.Text) + "',shopwater1=" +re.replace(this.shopwater1.SelectedValue) + ",shopisflower=" + this.shopisflower.SelectedValue + ",shopmessage='" + this.shopmessage.Text.Replace("'", "''") + "',shopwater2=" + re.replace(this.shopwater2.Value) + ",shopku=" + re.replace(this.shopku.SelectedValue) + ",shopmoku=" + re.replace(shopmoku.Value) + ",shoppricebi=" + re.replace(this.shoppricebi.Value) + ",shophou='" + re.replace(this.shophou.Value) + "',cardhead='" + re.replace(this.cardhead.Value) + "',shopisfig=" + re.replace(this.shopisfig.SelectedValue) + ",shopmopic='" + re.replace(this.shopmopic.Text) + "',flashfile='"+re.replace(flash.Text)+"',istotalpic="+ (this.istotalpic.Checked == true ? "1" : "0")+" where shopid=1";
            SQLAccess.DoSql(sql);
            // Reloading through a script redirect turns the next request into a GET, so Bind shows
            // the saved values.
            Response.Write("<script language='javascript'>window.location.href='shop_config02.aspx';</script>");
            Response.End();

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The check runs on every request, postbacks included. Response.End stops the request
            // before Bind or any click handler runs.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                Bind();
            }

        }
    }
}
