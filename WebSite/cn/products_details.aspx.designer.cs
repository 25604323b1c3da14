namespace WebSite.cn
{
    public partial class products_details
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected head head_1;

        protected category category_1;

        protected leftimgs leftimgs_1;

        protected global::System.Web.UI.HtmlControls.HtmlForm frm;

        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;

        protected bottom bottom_1;
    }
}
