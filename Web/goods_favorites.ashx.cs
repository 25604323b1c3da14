/*
 * Handles a favorite request: for a logged-in user, it stores the posted goods id as a favorite
 * unless it is already saved, and writes back a one-digit status code.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using Models;
using BLL;

namespace Web {
    /// <summary>
    /// goods_favorites 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class goods_favorites : IHttpHandler, IRequiresSessionState {

        public void ProcessRequest(HttpContext context) {
            try {
                // "0" means there is no user in the session, and nothing else is done.
                if (context.Session["user"] == null)
                    context.Response.Write("0");
                else {
                    favorites.User = (context.Session["user"] as User).Id;
                    // A missing id field converts to 0.
                    favorites.Goods = Convert.ToInt32(context.Request.Form["id"]);
                    if (fm.DetectFavoritesByUserAndGoods(favorites))
                        context.Response.Write("1");//已收藏
                    else {
                        if (fm.AddFavorites(favorites))
                            context.Response.Write("2");//收藏成功
                        else
                            context.Response.Write("3");//收藏失败
                    }
                }
            } catch   {
                // Any exception, such as a non-numeric id, reports the same "3" as a failed
                // insert.
                context.Response.Write("3");
            }
        }

        /// <summary>
        /// false makes ASP.NET build a new handler per request, so the favorites field never
        /// carries values between requests.
        /// </summary>
        public bool IsReusable {
            get {
                return false;
            }
        }
        protected Favorites favorites = new Favorites();
        protected FavoritesManager fm = new FavoritesManager();
    }
}
