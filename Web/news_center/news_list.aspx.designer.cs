namespace Web.news_center
{
    public partial class new_list
    {
        protected global::Web.cn.UserControl.header Header1;

        protected global::Web.cn.UserControl.top_ad Top_ad1;

        protected global::Web.cn.UserControl.footer Footer1;
    }
}
