namespace Web.member_center
{
    public partial class index
    {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.member_menu Member_menu1;
        protected global::Web.cn.UserControl.footer Footer1;
    }
}
