namespace WebSite.cn
{
    public partial class messages
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected head head_1;
        protected leftimg leftimg_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected global::System.Web.UI.HtmlControls.HtmlForm frm;
        protected global::System.Web.UI.WebControls.DropDownList ddlMsgType;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected bottom bottom_1;
    }
}
