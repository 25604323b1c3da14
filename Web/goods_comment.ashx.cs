/*
 * Adds goods comments posted asynchronously by a logged-in member and answers with a code or with
 * the refreshed comment list. It writes 0 when no user is in session, 1 when the posted code
 * differs from tCheckCode ignoring case, and 2 on a failed add or any exception. A comma-separated
 * id field saves the same content for each goods id and answers 3. A single id saves one comment
 * and, on success, returns that goods' comments as an HTML list. The shared GoodsComment field is
 * refilled before every add.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using Models;
using BLL;
using Web.Old_App_Code;

namespace Web
{
    /// <summary>
    /// 商品评论异步提交处理页
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [WebService(Namespace = "http://tempuri.org/")]
    public class goods_comment : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        protected GoodsComment gc = new GoodsComment();
        protected GoodsCommentManager gcm = new GoodsCommentManager();
        #region IHttpHandler 成员
        /// <summary>
        /// 响应请求
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                if (context.Session["user"] == null)
                {
                    context.Response.Write("0");  //会员用户不存在，交易异常
                }
                else
                {
                    if (string.Compare(context.Request.Form["code"], context.Session["tCheckCode"].ToString(), true) != 0)
                    {
                        context.Response.Write("1");  //验证码不正确
                    }
                    else
                    {  //验证码正确
                        // A missing id field throws here, and the catch answers 2.
                        if (context.Request.Form["id"].Contains(","))
                        { //是一个以上商品评论
                            string idStr = context.Request.Form["id"];
                            // For example, "5,8" adds one comment for goods 5 and one for 8. A
                            // trailing comma yields an empty id, which makes Convert throw after
                            // the earlier ids were already saved, so the handler answers 2.
                            ArrayList aList = ArrayList.Adapter(idStr.Split(','));
                            foreach (string thisId in aList)
                            {
                                gc.Goods = Convert.ToInt32(thisId);
                                gc.Content = context.Request.Form["content"];
                                gc.Contact = context.Request.Form["contact"];
                                gc.User = (context.Session["user"] as User).Id;
                                gc.CommentIP = new ClinetMAC().GetIPAddress();
                                gcm.AddGoodsComment(gc);
                            }
                            // This is written after the loop whatever each AddGoodsComment
                            // returned.
                            context.Response.Write("3"); //成功
                        }
                        else
                        {
                            gc.Goods = Convert.ToInt32(context.Request.Form["id"]);
                            gc.Content = context.Request.Form["content"];
                            gc.Contact = context.Request.Form["contact"];
                            gc.User = (context.Session["user"] as User).Id;
                            gc.CommentIP = new ClinetMAC().GetIPAddress();
                            if (gcm.AddGoodsComment(gc))
                            {
                                StringBuilder sb = new StringBuilder();
                                // Passes 0 as the top argument, and the rows are written in the
                                // order the query returns them.
                                DataTable dt = gcm.GetGoodsCommentByGoodsAndTop(gc.Goods, 0);
                                sb.AppendLine("<ul class=\"comment_list\">");
                                foreach (DataRow dr in dt.Rows)
                                {
                                    sb.AppendLine("<li>");
                                    // User names and content are HTML-encoded before they are
                                    // placed in the list markup.
                                    sb.AppendLine("<h5>" + HttpUtility.HtmlEncode(Convert.ToString(dr["userName"])) + " <span>" + Convert.ToDateTime(dr["commentTime"]).ToString("yyyy-MM-dd HH:mm:ss") + "</span></h5>");
                                    sb.AppendLine("<p>" + HttpUtility.HtmlEncode(Convert.ToString(dr["content"])) + "</p>");
                                    sb.AppendLine("</li>");
                                }
                                sb.AppendLine("</ul>");
                                context.Response.Write(sb.ToString());
                            }
                            else
                            {
                                context.Response.Write("2");  //失败
                            }
                        }

                    }
                }
            }
            catch
            {
                // Any exception, such as a missing tCheckCode session entry or a bad id, ends in
                // the failure code.
                context.Response.Write("2");  //失败
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
