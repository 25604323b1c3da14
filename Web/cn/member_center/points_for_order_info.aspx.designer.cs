namespace Web.cn.member_center
{
    public partial class points_for_order_info
    {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.top_ad Top_ad1;
        protected global::Web.cn.UserControl.member_menu Member_menu1;
        protected global::Web.cn.UserControl.footer Footer1;
    }
}
