namespace WebSite.admin.shop
{
    public partial class topic_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText topic;
        protected global::System.Web.UI.HtmlControls.HtmlInputText time1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText time2;
        protected global::System.Web.UI.WebControls.TextBox pic;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText picurl;
        protected global::System.Web.UI.HtmlControls.HtmlInputText topicorder;
        protected global::System.Web.UI.HtmlControls.HtmlInputText topicpage;
        protected global::System.Web.UI.HtmlControls.HtmlInputText topictitle;
        protected global::System.Web.UI.WebControls.RadioButtonList topicopen;
        protected global::System.Web.UI.WebControls.RadioButtonList location;
        protected global::System.Web.UI.WebControls.CheckBox isnew;
        protected global::System.Web.UI.WebControls.CheckBox visible;
        protected global::System.Web.UI.WebControls.CheckBox isflash;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
