/*
 * Marks a single inbox entry as read, using the id posted in the "id" form field, and writes no
 * response body.
 */
using System;
using System.Web;
using System.Web.Services;

namespace Web.cn.member_center
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class read_in_box1 : System.Web.IHttpHandler {

        protected BLL.InBoxManager ibm = new BLL.InBoxManager();

        public void ProcessRequest(HttpContext context)
        {

            // Requests without an id field do nothing, and a non-numeric id makes Convert.ToInt32
            // throw.
            if (context.Request.Form["id"] != null)
                ibm.ModifyInBoxReadById(Convert.ToInt32(context.Request.Form["id"]));
        }

        public bool IsReusable {
            get {
                // Returning false means ASP.NET does not reuse this handler instance, so each
                // request gets its own ibm field.
                return false;
            }
        }

    }
}
