/*
 * Fills a server-information page on the first request, writing each value into a span from the
 * markup. Values come from IIS server variables and from System.Environment.
 */
using System;

namespace Web.backstage
{
    public partial class right : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                spLocalAddr.InnerText = Request.ServerVariables["LOCAL_ADDR"];
                spServerName.InnerText = Request.ServerVariables["SERVER_NAME"];
                // Joins the runtime version's four parts with dots and no space after CLR, so
                // version 4.0.30319.42000 shows as ".NET CLR4.0.30319.42000".
                spNetCLR.InnerText = ".NET CLR" + System.Environment.Version.Major + "." + System.Environment.Version.Minor + "." + System.Environment.Version.Build + "." + System.Environment.Version.Revision;
                spOSVersion.InnerText = System.Environment.OSVersion.ToString();
                spServerSoftware.InnerText = Request.ServerVariables["SERVER_SOFTWARE"];
                spServerPort.InnerText = Request.ServerVariables["SERVER_PORT"];
                spHttpHost.InnerText = Request.ServerVariables["HTTP_HOST"];
                spAcceptLanguage.InnerText = Request.ServerVariables["HTTP_ACCEPT_LANGUAGE"];
                spUserAgnet.InnerText = Request.ServerVariables["HTTP_USER_AGENT"];
            }
        }
    }
}
