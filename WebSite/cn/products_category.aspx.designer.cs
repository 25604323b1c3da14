namespace WebSite.cn
{
    public partial class products_category
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::WebSite.cn.head head2;
        protected global::WebSite.cn.pinpai pinpai1;
        protected global::WebSite.cn.leftimgs leftimgs_1;
        protected global::CustomList.CustomList productsList;
        protected global::WebSite.cn.bottom bottom_1;
    }
}
