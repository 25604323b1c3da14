namespace Web.cn
{
    public partial class channel
    {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.top_ad Top_ad1;
        protected global::Web.cn.UserControl.channel_navigation Channel_navigation1;
        protected global::Web.cn.UserControl.bottom_ad Bottom_ad1;
        protected global::Web.cn.UserControl.footer Footer1;
    }
}
