namespace Web.cn
{
    public partial class points_for_result
    {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.footer Footer1;
    }
}
