namespace Web.cn
{
    public partial class promotion_goods_list
    {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.top_ad Top_ad1;
        protected global::Web.cn.UserControl.bottom_ad Bottom_ad1;
        protected global::Web.cn.UserControl.footer Footer1;
    }
}
