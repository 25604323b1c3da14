using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;

namespace Web.cn.member_center
{
    /// <summary>
    /// 取消会员自己未付款的订单
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class order_cancel : IHttpHandler, IRequiresSessionState
    {
        protected BLL.OrderManager om = new BLL.OrderManager();

        public void ProcessRequest(HttpContext context)
        {
            if (context.Session["user"] == null)
            {
                context.Response.Redirect("/cn/web_login.html?ru=" + context.Request.Url.PathAndQuery);
                return;
            }
            string orderNo = context.Request.QueryString["orderNo"];
            DataTable dt = om.GetOrderByOrderUserAndOrderNo((context.Session["user"] as Models.User).Id, orderNo);
            foreach (DataRow dr in dt.Rows)
            {
                //订单状态 2：已取消
                if (dr["orderNo"].ToString() == orderNo && Convert.ToInt32(dr["payStatus"]) == 0)
                    om.ModifyOrderStatusByOrderNo(orderNo, 2);
            }
            context.Response.Redirect("order_info.html?orderNo=" + HttpUtility.UrlEncode(orderNo));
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
