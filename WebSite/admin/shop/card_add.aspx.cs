/*
 * Backs an admin shop page that declares only its head and form controls; Page_Load is empty, so
 * the page runs no server-side logic of its own.
 */
namespace WebSite.admin.shop
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
    using Gift;

	public partial class card_add : System.Web.UI.Page
	{

		#region WebControl Fields
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
