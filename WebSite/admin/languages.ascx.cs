using System;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin
{ 
	public partial class languages : System.Web.UI.UserControl
	{
		protected HtmlInputRadioButton Radio1;
		protected Label Label1;
		protected HtmlInputRadioButton Radio2;
		protected Label Label2;
		protected HtmlInputRadioButton Radio3;
		protected Label Label3;
		protected HtmlInputRadioButton Radio4;
		protected Label Label4;
	
		
void Bind()
{
 if (SQLAccess.languages("0").IndexOf("1")!=-1)
 {
  Radio1.Visible=false;
  Label1.Visible=false;
 }

 if (SQLAccess.languages("0").IndexOf("2")!=-1)
 {
  Radio2.Visible=false;
  Label2.Visible=false;
 }

 if (SQLAccess.languages("0").IndexOf("3")!=-1)
 {
  Radio3.Visible=false;
  Label3.Visible=false;
 }

 if (SQLAccess.languages("0").IndexOf("4")!=-1)
 {
  Radio4.Visible=false;
  Label4.Visible=false;
 }
 
 if (Request.QueryString["lan"]==null)
 {
   if (SQLAccess.languagesa("0").IndexOf("1")!=-1)
  {
	Radio1.Checked=true;
  }
  else if (SQLAccess.languagesa("0").IndexOf("2")!=-1)
  {
	Radio2.Checked=true;
  }
  else if (SQLAccess.languagesa("0").IndexOf("3")!=-1)
  {
	Radio3.Checked=true;
  }
  else if (SQLAccess.languagesa("0").IndexOf("4")!=-1)
  {
	Radio4.Checked=true;
  }
 }
 else
 {
  if (Request.QueryString["lan"].ToString()=="cn")
  {
   Radio1.Checked=true;
   if (Radio1.Visible==false)
    {
    Radio2.Checked=true;
    }
  }
  else if (Request.QueryString["lan"].ToString()=="en")
  {
   Radio3.Checked=true;
  }
  else if (Request.QueryString["lan"].ToString()=="other")
  {
   Radio4.Checked=true;
  }
 }

}
protected void Page_Load(object sender, EventArgs e)
{
 if(!IsPostBack)
 {
  Bind();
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
