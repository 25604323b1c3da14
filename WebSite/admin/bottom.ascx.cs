using System;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin
{
	public partial class bottom : System.Web.UI.UserControl
	{
		public void Page_Load(object sender, EventArgs e)
		{

			if(Session["Adminlogin"]==null)
			{
				Response.Write("<script language=javascript>window.top.location.href='login.aspx';</script>");
				Response.End();
			}
		}

		public new WebSite.admin.global_asax ApplicationInstance
		{
			get
			{
				return (WebSite.admin.global_asax)this.Context.ApplicationInstance;
			}
		}
		
		
		public new System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		
	}
}
