/*
 * Confirms receipt of a points order for the logged-in user, who posts orderNo. The order is
 * looked up together with the session user's Id, and only when that finds a row is the status
 * changed, with "1" or "0" written as the reply.
 */
using System.Web;
using System.Web.Services;
using BLL;
using Models;

namespace Web.cn.member_center
{
    /// <summary>
    /// 积分订单确认收货异步处理
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [WebService(Namespace = "http://tempuri.org/")]
    public class points_for_confirm_receiving : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        protected PointsForOrderManager om = new PointsForOrderManager();
        /// <summary>
        /// 处理页面响应，确认收货
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // With no orderNo or no session user, nothing is written and the response body is
            // empty.
            if (context.Request.Form["orderNo"] != null && context.Session["user"] != null)
            {
                // Because && short-circuits, the status update (values 1 and 2) runs only if the
                // order belongs to this user.
                if (om.GetOrderInfoByOrderNo(context.Request.Form["orderNo"], (context.Session["user"] as User).Id).Rows.Count > 0 && om.ModifyOrderStatusAndDeliveryStatusByOrderNo(context.Request.Form["orderNo"], 1, 2))
                {
                    context.Response.Write("1");  //修改成功
                }
                else
                {
                    context.Response.Write("0"); //修改失败
                }
            }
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
