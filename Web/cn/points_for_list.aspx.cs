/*
 * Builds the HTML for a paged list of zh-CN points-exchange items from tb_pointsFor, 32 per page,
 * with the page number taken from the p query value. The paging manager is called twice with the
 * same settings: first with DoCount set, to read the total, then without it, to read the page's
 * rows. Each row also gets a count from the points-for order manager, shown as its exchange count.
 * The total, page size and page index then feed the shared front-desk pager appended at the end.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using Models;
using BLL;


namespace Web.cn {
    /// <summary>
    /// points_for_list 的摘要说明
    /// </summary>
    public partial class points_for_list : System.Web.UI.Page {
        protected PointsForOrderManager pfom = new PointsForOrderManager(); //声明积分兑换商品订单表管理器
        protected PageList pl = new PageList(); //声明翻页实体
        protected PageListManager plm = new PageListManager(); //声明翻页管理器
        protected int pageIndex = 1; //当前页
        protected int pageSize = 32; //页大小
        protected int total = 0; //记录总数
        protected int pageCount = 0; //总页数

        protected String order = "id"; //排序字段
        protected int ot = 0; //排序规则

        protected void Page_Load(object sender, EventArgs e) {
        }

        //积分兑换商品生成
        protected StringBuilder PointsForBind() {
            StringBuilder htmlResult = new StringBuilder();

            try {
                // A missing p keeps page 1; a non-numeric p throws into the catch, so nothing is
                // rendered.
                if (Request.QueryString["p"] != null)
                    pageIndex = Convert.ToInt32(Request.QueryString["p"]);

                pl.TblName = "tb_pointsFor";
                pl.StrGetFields = "id,[name],[image],exchangePoints";
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.StrWhere = "languageVersion='zh-CN'";
                pl.FldName = order;
                pl.OrderType = 1;
                pl.DoCount = 1;
                // This assumes the counting call returns at least one row with a Total column; if
                // it does not, rendering stops with an empty result.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);

                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                htmlResult.AppendLine("<div class=\"container exchange\">");
                htmlResult.AppendLine("<h1>积分兑换区</h1>");
                htmlResult.AppendLine("<ul>");
                foreach (DataRow dr in dt.Rows) {
                    // This is one extra manager call per item, so a full page issues 32 of them
                    // after the two paging calls.
                    int cfp = pfom.GetCountByPointsFor(Convert.ToInt32(dr["id"]));
                    htmlResult.AppendLine("<li>");
                    htmlResult.AppendLine("<div class=\"info\">");
                    htmlResult.AppendLine("<h6><a href=\"/cn/points_for.html?id=" + dr["id"] + "\">" + dr["name"] + "</a></h6>");
                    htmlResult.AppendLine("<span><input type=\"button\" value=\"立即兑换\" onclick=\"pointsFor('" + dr["id"] + "','" + dr["exchangePoints"] + "');\" /></span>");
                    htmlResult.AppendLine("<p><em>兑换次数:" + cfp + "次</em>所需积分：<strong>" + dr["exchangePoints"] + "</strong></p>");
                    htmlResult.AppendLine("</div>");
                    htmlResult.AppendLine("<div><a href=\"/cn/points_for.html?id=" + dr["id"] + "\"><img src=\"" + dr["image"] + "\" alt=\"" + dr["name"] + "\" /></a></div>");
                    htmlResult.AppendLine("</li>");
                }
                htmlResult.AppendLine("</ul>");
                htmlResult.AppendLine(new Web.Old_App_Code.PageListNo().FrontDeskDisplayPage(total, pageSize, pageIndex).ToString());
                htmlResult.AppendLine("</div>");
            }
            catch { }

            // If a later step fails, whatever was already appended is still returned.
            return htmlResult;
        }
    }
}
