/*
 * Page for signed-in users that renders the goods of the order named by the orderNo query value,
 * showing their names and keeping their ids in a hidden input.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Models;
using BLL;

namespace Web.cn {
    /// <summary>
    ///goods_comment 的摘要说明
    /// </summary>
    public class goods_comment : System.Web.UI.Page {
        protected global::Web.cn.UserControl.header Header1;
        protected global::Web.cn.UserControl.top_ad Top_ad1;
        protected global::Web.cn.UserControl.footer Footer1;

        protected GoodsManager gm = new GoodsManager(); //声明商品表管理器
        protected OrderGoodsEntitysManager ogem = new OrderGoodsEntitysManager(); //声明订单商品实体表管理器

        protected void Page_Load(object sender, EventArgs e) {
            // The return URL is the current path and query with every "aspx" replaced by "html";
            // Response.Redirect then ends the request, so guests never reach the binding helpers.
            if (HttpContext.Current.Session["user"] == null) {
                //验证是否登录
                Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            }
        }

        //商品名称绑定
        protected string GoodsNameBind() {
            string goodsNameStr = ""; //商品名称
            string goodsIdStr = ""; //商品ID

            try {
                if (Request.QueryString["orderNo"] != null) {
                    DataTable dt = ogem.GetOrderGoodsEntitysByOrderNo(Request.QueryString["orderNo"]);
                    foreach (DataRow dr in dt.Rows) {
                        // Both lists are built in the same loop so ids and names stay in matching
                        // positions, with a comma only before later items; rows with gid 5 and 9
                        // give "5,9".
                        goodsIdStr += (goodsIdStr != "" ? "," + dr["gid"].ToString() : dr["gid"].ToString());
                        goodsNameStr += (goodsNameStr != "" ? "," + dr["goodsName"].ToString() : dr["goodsName"].ToString());
                    }
                }
            }
            catch { }

            // Without orderNo, or after any exception, the span and the hidden hdGoods value are
            // both empty.
            return "<span>" + goodsNameStr + "</span><input id=\"hdGoods\" type=\"hidden\" value=\"" + goodsIdStr + "\" />";
        }
    }
}
