using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using Models;
using BLL;

namespace Web.cn
{
    /// <summary>
    /// 购物车异步处理：加入商品（F:id,amount）、修改数量（F:sid,amount）、删除（Q:sid）
    /// 会员的购物车记在会员编号下，游客的记在 shopping_cart_mac Cookie 下（登录、注册时合并）
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class shopping_cart : IHttpHandler, IRequiresSessionState
    {
        protected ShoppingCart sc = new ShoppingCart();
        protected ShoppingCartManager scm = new ShoppingCartManager();

        public void ProcessRequest(HttpContext context)
        {
            if (context.Session["user"] != null)
            {
                sc.User = (context.Session["user"] as User).Id.ToString();
                sc.UserType = 1;
            }
            else
            {
                HttpCookie cookie = context.Request.Cookies["shopping_cart_mac"];
                if (cookie == null)
                {
                    cookie = new HttpCookie("shopping_cart_mac", Guid.NewGuid().ToString());
                    cookie.Expires = DateTime.Now.AddDays(30);
                    context.Response.Cookies.Add(cookie);
                }
                sc.User = cookie.Value;
                sc.UserType = 0;
            }
            //删除
            if (context.Request.QueryString["sid"] != null)
            {
                if (InCart(context.Request.QueryString["sid"]))
                    scm.DeleteShoppingCartById(Convert.ToInt32(context.Request.QueryString["sid"]));
                context.Response.Redirect("shopping_cart.html");
            }
            //修改数量：1 成功，-1 库存不足，0 失败
            else if (context.Request.Form["sid"] != null)
            {
                if (InCart(context.Request.Form["sid"]))
                    context.Response.Write(scm.ModifyShoppingCartAmount(Convert.ToInt32(context.Request.Form["sid"]), Convert.ToInt32(context.Request.Form["amount"])));
                else
                    context.Response.Write("0");
            }
            //加入购物车：1 新加入，2 数量累加，-1 库存不足，0 失败
            else
            {
                sc.GoodsEntitys = Convert.ToInt32(context.Request.Form["id"]);
                sc.Amount = Convert.ToInt32(context.Request.Form["amount"]);
                context.Response.Write(scm.AddShoppingCart(sc));
            }
        }

        /// <summary>
        /// 该行是否在当前访客的购物车中
        /// </summary>
        protected bool InCart(string sid)
        {
            return scm.GetShoppingCartByUser(sc.User).Select("sid=" + Convert.ToInt32(sid)).Length > 0;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
