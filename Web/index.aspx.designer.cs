namespace Web
{
    public partial class index
    {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.home_slides Home_slides1;
        protected global::Web.cn.UserControl.category_brand Category_brand1;
        protected global::Web.cn.UserControl.module_navigation Module_navigation1;
        protected global::Web.cn.UserControl.recommend_brand Recommend_brand1;
        protected global::Web.cn.UserControl.frend_link Frend_link1;
        protected global::Web.cn.UserControl.footer Footer1;
        protected global::Web.cn.UserControl.ipush Ipush1;
    }
}
