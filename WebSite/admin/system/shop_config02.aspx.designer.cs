namespace WebSite.admin.system
{
    public partial class shop_config02
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopicp1;
        protected global::System.Web.UI.WebControls.TextBox shopicp2;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.TextBox shopwaterfile;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file2;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.RadioButtonList shopwater1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopwater2;
        protected global::System.Web.UI.WebControls.RadioButtonList shopku;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopmoku;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shoppricebi;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopscore1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopscore2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopscore3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shophou;
        protected global::System.Web.UI.HtmlControls.HtmlInputText cardhead;
        protected global::System.Web.UI.WebControls.RadioButtonList shopisfig;
        protected global::System.Web.UI.WebControls.TextBox shopmopic;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file3;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.RadioButtonList shopisflower;
        protected global::System.Web.UI.WebControls.RadioButtonList shopisflower1;
        protected global::System.Web.UI.WebControls.TextBox shopmessage;
        protected global::System.Web.UI.WebControls.CheckBox istotal1;
        protected global::System.Web.UI.WebControls.TextBox total1;
        protected global::System.Web.UI.WebControls.CheckBox istotalpic;
        protected global::System.Web.UI.WebControls.CheckBox istotal2;
        protected global::System.Web.UI.WebControls.TextBox total2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shophang;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopmemberscore;
        protected global::System.Web.UI.WebControls.RadioButtonList shoptntime;
        protected global::System.Web.UI.HtmlControls.HtmlSelect shopmoarea;
        protected global::System.Web.UI.HtmlControls.HtmlSelect shopupfile;
        protected global::System.Web.UI.WebControls.RadioButtonList shopiswu;
        protected global::System.Web.UI.WebControls.RadioButtonList shopproping;
        protected global::System.Web.UI.WebControls.RadioButtonList shopisorder;
        protected global::System.Web.UI.HtmlControls.HtmlInputText shopprocolor;
        protected global::System.Web.UI.WebControls.TextBox flash;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile flashfile;
        protected global::System.Web.UI.WebControls.Button Button5;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    }
}
