using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using Models;
using BLL;

namespace Web.cn
{
    /// <summary>
    /// 提交订单（结算页 order_info.html 异步提交）：F:userAddress,deliveryWay,pay_bank,postscript
    /// 成功返回订单号；0 未登录，1 购物车为空，2 收货地址无效，3 库存不足，4 配送方式无效，5 失败
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class order_info1 : IHttpHandler, IRequiresSessionState
    {
        protected Order order = new Order();
        protected OrderManager om = new OrderManager();
        protected OrderGoodsEntitysManager ogem = new OrderGoodsEntitysManager();
        protected ShoppingCartManager scm = new ShoppingCartManager();
        protected UserAddressManager uam = new UserAddressManager();
        protected GoodsEntitysManager gem = new GoodsEntitysManager();

        public void ProcessRequest(HttpContext context)
        {
            if (context.Session["user"] == null)
            {
                context.Response.Write("0");
                return;
            }
            User user = context.Session["user"] as User;
            DataTable dtShoppingCart = scm.GetShoppingCartByUser(user.Id.ToString());
            if (dtShoppingCart.Rows.Count == 0)
            {
                context.Response.Write("1");
                return;
            }
            int addressId;
            int.TryParse(context.Request.Form["userAddress"], out addressId);
            DataTable dtAddress = uam.GetUserAddressById(addressId);
            if (dtAddress.Rows.Count == 0 || Convert.ToInt32(dtAddress.Rows[0]["user"]) != user.Id)
            {
                context.Response.Write("2");
                return;
            }
            foreach (DataRow dr in dtShoppingCart.Rows)
            {
                if (Convert.ToInt32(dr["amount"]) > Convert.ToInt32(gem.GetGoodsEntitysById(Convert.ToInt32(dr["geid"])).Rows[0]["inventory"]))
                {
                    context.Response.Write("3");
                    return;
                }
            }
            //金额、运费和赠送积分取结算页为此购物车算出并显示给会员的值
            StringWriter checkout = new StringWriter();
            context.Server.Execute("/cn/order_info.aspx", checkout);
            string html = checkout.ToString();
            string deliveryWay = context.Request.Form["deliveryWay"] + "";
            bool offered = false;
            foreach (Match m in Regex.Matches(html, "name=\"deliveryWay\"[^>]*value=\"([^\"]*)\""))
                if (m.Groups[1].Value == deliveryWay)
                    offered = true;
            if (!offered)
            {
                context.Response.Write("4");
                return;
            }
            DataRow address = dtAddress.Rows[0];
            order.OrderNo = "PM_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            order.OrderUser = user.Id;
            order.Consignee = address["consignee"].ToString();
            order.Region = address["region"].ToString();
            order.Address = address["address"].ToString();
            order.ZipCode = address["zipcode"].ToString();
            order.Telephone = address["telephone"].ToString();
            order.Mobile = address["mobile"].ToString();
            order.Postscript = context.Request.Form["postscript"];
            order.OrderRemark = "";
            order.GoodsTotal = Convert.ToDecimal(Regex.Match(html, "id=\"hdGoodsSum\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value);
            order.DeliveryWay = deliveryWay.Split(',')[0];
            order.DeliveryMoney = html.Contains("id=\"hdFromFreight\" type=\"hidden\" value=\"true\"") ? 0 : Convert.ToDecimal(deliveryWay.Split(',')[1]);
            order.OrderTotal = order.GoodsTotal + order.DeliveryMoney;
            order.PayBank = context.Request.Form["pay_bank"];
            order.Payment = order.PayBank == "Paypal" ? "Paypal" : "支付宝";
            order.PresentedIntegra = Convert.ToInt32(Regex.Match(html, "赠送积分总计：<strong>(-?\\d+)</strong>").Groups[1].Value);
            order.LanguageVersion = "zh-CN";
            if (!om.AddOrder(order))
            {
                context.Response.Write("5");
                return;
            }
            foreach (DataRow dr in dtShoppingCart.Rows)
            {
                OrderGoodsEntitys oge = new OrderGoodsEntitys();
                oge.OrderNo = order.OrderNo;
                oge.GoodsEntitys = Convert.ToInt32(dr["geid"]);
                oge.Price = Convert.ToDecimal(dr["salePrice"]);
                oge.Amount = Convert.ToInt32(dr["amount"]);
                ogem.AddOrderGoodsEntitys(oge);
                gem.ModifyGoodsEntitysInventory(oge.GoodsEntitys, oge.Amount);
            }
            scm.DeleteShoppingCartByUser(user.Id.ToString());
            context.Response.Write(order.OrderNo);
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
