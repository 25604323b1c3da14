/*
 * Answers a request with one status character: "0" when the session has no user, "1" when that
 * user's shopping cart is empty, and "2" when it holds items. IRequiresSessionState makes the
 * session readable here.
 */
using BLL;
using Models;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;

namespace Web
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class detection_session : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            if (context.Session["user"] == null)
                context.Response.Write("0"); //没有登录
            else
            {
                // The cart is looked up by the user's Id, converted to a string.
                System.Data.DataTable shoppingCart = scm.GetShoppingCartByUser((context.Session["user"] as User).Id.ToString());
                if (shoppingCart.Rows.Count == 0)
                    context.Response.Write("1"); //购物车没有产品
                else
                    context.Response.Write("2"); //购物车有产品
            }
        }
        protected ShoppingCartManager scm = new ShoppingCartManager();
        /// <summary>
        /// Returning false means an instance is not reused for another request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
