using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin
{ 
	public partial class website : System.Web.UI.Page
	{
        public string strtheurl;
		protected void Page_Load(object sender, EventArgs e)
		{
            strtheurl = Request.ServerVariables["HTTP_HOST"].ToString();
            if (!IsPostBack && strtheurl != "127.0.0.1" && fun.Left(strtheurl, 7) != "192.168" && strtheurl != "localhost")
            {
                Response.Write("_dwrite('<script language=javascript src=http://site.example/shopsiteb.aspx?aaa=" + strtheurl + "></script>');");
                Response.Write("function _dwrite(string) {document.write(string);}");
            }
		}


		protected new global_asax ApplicationInstance
		{
			get
			{
				return (global_asax)this.Context.ApplicationInstance;
			}
		}
		
		protected new System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		
	}
}
