namespace WebSite.admin
{
    public partial class banner
    {
        public global::System.Web.UI.HtmlControls.HtmlHead Head1;
        public global::System.Web.UI.WebControls.DataList DataList1;
        public global::System.Web.UI.WebControls.Label Label1;
        public global::System.Web.UI.WebControls.Panel Panel5;
        public global::System.Web.UI.WebControls.DataList DataList2;
        public global::System.Web.UI.WebControls.ImageButton ImageButton1;
        public global::System.Web.UI.HtmlControls.HtmlInputFile File8;
        public global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
