/*
 * Admin form for the shop's settings, which are stored in the single DB_Shopconfig row with
 * shopid=1. After the session check, the first load reads that row and copies each column into the
 * input or list control of the same name. The image button writes back only the numeric width,
 * height and count fields, each passed through re.replace and then Number. It then reloads the
 * page with a script, so the stored values are read again.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace WebSite.admin.system
{
    public class shop_config03 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText shopindexkey;
        protected HtmlInputText shopdate;
        protected HtmlInputText shoptime;
        protected HtmlInputText shophuobi;
        protected HtmlInputText shopwidth;
        protected HtmlInputText shopheight;
        protected HtmlInputText shopwidth1;
        protected HtmlInputText shopheight1;
        protected HtmlInputText shoppainum;
        protected HtmlInputText shopoldnum;
        protected HtmlInputText shoppingnum;
        protected HtmlInputText shopxiannum;
        protected HtmlInputText shopnewsnum;
        protected HtmlInputText shoppronum;
        protected RadioButtonList shoppriceze;
        protected HtmlInputText shoppage;
        protected RadioButtonList shopmoorder1;
        protected RadioButtonList shopmoorder2;
        protected RadioButtonList shopshowlink;
        protected RadioButtonList shopshowlang;
        protected CheckBox shopisopen;
        protected TextBox shopopeninfo;
        protected HtmlInputText shoptypes;
        protected HtmlInputText shoppicnum;
        protected HtmlInputText shoptitleleg;
        protected HtmlInputText shopcuntry1;
        protected HtmlInputText shopprovince1;
        protected HtmlInputText shopcity1;
        protected HtmlInputText shoparea1;
        protected HtmlInputText shopnum2;
        protected HtmlInputText homeshowpnum1;
        protected HtmlInputText homeshowpnum2;
        protected HtmlInputText homeshowpnum3;
        protected HtmlInputText homeshowpnum4;
        protected HtmlInputText homeshowpnum5;
        protected HtmlInputText homeshownnum;
        protected ImageButton ImageButton1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops the request, so Bind never runs without the Adminlogin
                // session value.
                Response.End();
            }
            if (!IsPostBack)
            {
                Bind();
            }

        }
        private void Bind()
        {
            // The query always targets shopid=1, so this page edits one settings row and never
            // creates it.
            string sql = "select top 1 * from DB_Shopconfig where shopid=1";
            DataTable dt = new DataTable();
            // Rows[0] needs the shopid=1 row to exist; an empty result throws before any control
            // is filled.
            dt = SQLAccess.GreatDs(sql).Tables[0];

            shopindexkey.Value = dt.Rows[0]["shopindexkey"].ToString();
            shopdate.Value = dt.Rows[0]["shopdate"].ToString();
            shoptime.Value = dt.Rows[0]["shoptime"].ToString();
            shophuobi.Value = dt.Rows[0]["shophuobi"].ToString();
            shopwidth.Value = dt.Rows[0]["shopwidth"].ToString();
            shopheight.Value = dt.Rows[0]["shopheight"].ToString();
            shopwidth1.Value = dt.Rows[0]["shopwidth1"].ToString();
            shopheight1.Value = dt.Rows[0]["shopheight1"].ToString();
            shoppainum.Value = dt.Rows[0]["shoppainum"].ToString();
            shopoldnum.Value = dt.Rows[0]["shopoldnum"].ToString();
            shoppingnum.Value = dt.Rows[0]["shoppingnum"].ToString();
            shopxiannum.Value = dt.Rows[0]["shopxiannum"].ToString();
            shopnewsnum.Value = dt.Rows[0]["shopnewsnum"].ToString();
            shoppronum.Value = dt.Rows[0]["shoppronum"].ToString();
            // SelectedValue picks the radio item whose value equals the stored text, so stored
            // values have to match the item values of these lists.
            shoppriceze.SelectedValue = dt.Rows[0]["shoppriceze"].ToString();
            shoppage.Value = dt.Rows[0]["shoppage"].ToString();
            shopmoorder1.SelectedValue = dt.Rows[0]["shopmoorder1"].ToString();
            shopmoorder2.SelectedValue = dt.Rows[0]["shopmoorder2"].ToString();
            shoptypes.Value = dt.Rows[0]["shoptypes"].ToString();
            shoppicnum.Value = dt.Rows[0]["shoppicnum"].ToString();
            shoptitleleg.Value = dt.Rows[0]["shoptitleleg"].ToString();
            shopcuntry1.Value = dt.Rows[0]["shopcuntry1"].ToString();


            shopprovince1.Value = dt.Rows[0]["shopprovince1"].ToString();
            shopcity1.Value = dt.Rows[0]["shopcity1"].ToString();
            shoparea1.Value = dt.Rows[0]["shoparea1"].ToString();
            shopnum2.Value = dt.Rows[0]["shopnum2"].ToString();
            shopshowlink.SelectedValue = dt.Rows[0]["shopshowlink"].ToString();
            shopshowlang.SelectedValue = dt.Rows[0]["shopshowlang"].ToString();
            // This is a direct cast: the column must hold a bit value, and a database null would
            // throw here.
            shopisopen.Checked = (bool)dt.Rows[0]["shopisopen"];
            shopopeninfo.Text = dt.Rows[0]["shopopeninfo"].ToString();

            homeshowpnum1.Value = dt.Rows[0]["homeshowpnum1"].ToString();
            homeshowpnum2.Value = dt.Rows[0]["homeshowpnum2"].ToString();
            homeshowpnum3.Value = dt.Rows[0]["homeshowpnum3"].ToString();
            homeshowpnum4.Value = dt.Rows[0]["homeshowpnum4"].ToString();
            homeshowpnum5.Value = dt.Rows[0]["homeshowpnum5"].ToString();
            homeshownnum.Value = dt.Rows[0]["homeshownnum"].ToString();

        }
        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Number, which allows surrounding
        /// spaces, a sign, a decimal point and thousands separators. It then prints the decimal
        /// back in invariant form, so the SQL gets a plain numeric literal whatever the server
        /// culture. For example, " 1,200.50" becomes "1200.50", and text that is not a number
        /// throws FormatException.
        /// </summary>
        private static string Number(string value)
        {
            return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Eleven columns are written; the other fields that Bind fills (keywords, dates, radio
            // lists, the open flag and its message, and the rest) are not saved by this handler.
            // Every value goes through Number while the string is built, so one bad field throws
            // before DoSql runs and nothing is updated.
            string sql = "update DB_Shopconfig set shopwidth=" + Number(re.replace(shopwidth.Value)) + ",shopheight=" + Number(re.replace(shopheight.Value)) + ",shopwidth1=" + Number(re.replace(shopwidth1.Value)) + ",shopheight1=" + Number(re.replace(shopheight1.Value)) + ",homeshowpnum5=" + Number(re.replace(homeshowpnum5.Value)) + ",shopnum2=" + Number(re.replace(shopnum2.Value)) + ",shoppage=" + Number(re.replace(shoppage.Value)) + ",homeshowpnum1=" + Number(re.replace(homeshowpnum1.Value)) + ",homeshowpnum2=" + Number(re.replace(homeshowpnum2.Value)) + ",homeshowpnum3=" + Number(re.replace(homeshowpnum3.Value)) + ",homeshownnum=" + Number(re.replace(homeshownnum.Value)) + " where shopid=1";
            SQLAccess.DoSql(sql);
            // Navigating with script reloads the page as a fresh GET, so IsPostBack is false and
            // Bind shows the values just stored.
            Response.Write("<script language='javascript'>window.location.href='shop_config03.aspx';</script>");
            Response.End();
        } 
    }
}
