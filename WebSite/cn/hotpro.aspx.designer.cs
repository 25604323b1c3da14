namespace WebSite.cn
{
    public partial class hotpro
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected head head_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected bottom bottom_1;
        protected global::CustomList.CustomList productsList;
    }
}
