namespace WebSite.cn
{
    public partial class products_detfrm4
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm frm;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
