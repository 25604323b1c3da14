using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Security;

namespace WebSite
{
    public partial class Global : System.Web.HttpApplication
    {

        /// <summary>
        /// ASP.NET binds these handlers by name. Each one is empty, so application, session,
        /// request and error events get no extra handling here.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
