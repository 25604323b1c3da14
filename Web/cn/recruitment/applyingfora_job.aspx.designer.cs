namespace Web.cn.recruitment
{
    public partial class applyingfora_job
    {
        protected global::Web.cn.UserControl.header Header1;

        protected global::Web.cn.UserControl.top_ad Top_ad1;

        protected global::Web.cn.UserControl.footer Footer1;
    }
}
