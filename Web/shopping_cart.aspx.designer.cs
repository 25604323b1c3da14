namespace Web
{
    public partial class shopping_cart
    {
        protected global::Web.cn.UserControl.header Header1;

        protected global::Web.cn.UserControl.footer Footer1;
    }
}
