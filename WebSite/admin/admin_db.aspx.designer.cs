namespace WebSite.admin
{
    public partial class admin_db
    {
        public global::System.Web.UI.HtmlControls.HtmlForm form1;
        public global::System.Web.UI.WebControls.ImageButton ImageButton1;
        public global::System.Web.UI.WebControls.ImageButton ImageButton2;
        public global::System.Web.UI.WebControls.ImageButton ImageButton3;
        public global::System.Web.UI.WebControls.TextBox TextBox1;
        public global::System.Web.UI.WebControls.TextBox TextBox2;
        public global::System.Web.UI.WebControls.TextBox TextBox3;
        public global::System.Web.UI.WebControls.TextBox TextBox4;
        public global::System.Web.UI.WebControls.TextBox TextBox5;
        public global::System.Web.UI.WebControls.TextBox TextBox6;
        public global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
