/*
 * Builds the HTML for a paged list of recruitment postings that are marked as shown and in the
 * zh-CN language version. The page number comes from the "p" query value. RecruitmentBind queries
 * the same paging settings twice: first for the row total, then for the rows of the current page.
 * Each row becomes a heading and a table with an apply button, and a pager built from the total is
 * appended after the list.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web.cn.recruitment
{
    /// <summary>
    /// Summary description for recruitment_list
    /// </summary>
    public partial class recruitment_list : System.Web.UI.Page
    {
        protected BLL.RecruitmentManager rm = new BLL.RecruitmentManager();
        protected BLL.PageListManager plm = new BLL.PageListManager();
        protected Models.PageList pl = new Models.PageList();

        /// <summary>
        /// Rows per page, passed to both the query and the pager.
        /// </summary>
        protected int pageSize = 10;
        /// <summary>
        /// Defaults to the first page when no "p" query value is given.
        /// </summary>
        protected int pageIndex = 1;
        /// <summary>
        /// Column name passed to the paging query as the sort field.
        /// </summary>
        protected string order = "createTime";
        /// <summary>
        /// Passed unchanged as the paging query's order type.
        /// </summary>
        protected int ot = 1;
        /// <summary>
        /// Set by the count query in RecruitmentBind and read by the pager; it stays 0 if that
        /// query fails.
        /// </summary>
        protected int total = 0;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the markup as a StringBuilder. Any exception is caught silently, so the caller
        /// gets whatever was appended before the failure, possibly nothing.
        /// </summary>
        protected StringBuilder RecruitmentBind()
        {
            StringBuilder RecruitmentBind = new StringBuilder();
            try
            {
                #region 分页
                // A non-numeric "p" throws here, before anything is appended, so the result is
                // empty. For example, "?p=3" requests the third page.
                if (Request.QueryString["p"] != null) pageIndex = Convert.ToInt32(Request.QueryString["p"]);
                pl.TblName = "tb_recruitment";
                pl.StrGetFields = "id,jobTitle,workAddress,recruitmentCount,convert(nvarchar(10),startDate,121) as startDate,convert(nvarchar(10),endDate,121) as endDate,skill";
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // With DoCount set to 1, the call below is read only for a "Total" column in its
                // first row.
                pl.DoCount = 1;
                pl.OrderType = ot;
                pl.StrWhere = "isShow=1 and languageVersion='zh-CN'";
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                // Clearing DoCount must happen before the second call, so that it returns the
                // page's rows rather than the count.
                pl.DoCount = 0;
                #endregion

                DataTable dt = plm.GetPageList(pl);
                RecruitmentBind.AppendLine("<div class=\"help_content\">");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        RecruitmentBind.AppendLine("<h4>职位名称:<strong>" + dr["jobTitle"] + "</strong></h4>");
                        RecruitmentBind.AppendLine("<table>");
                        RecruitmentBind.AppendLine("<tr>");
                        RecruitmentBind.AppendLine("<td><strong>职位名称:</strong></td>");
                        RecruitmentBind.AppendLine("<td>" + dr["jobTitle"] + "</td>");
                        RecruitmentBind.AppendLine("<td><strong>工作地点 :</strong></td>");
                        RecruitmentBind.AppendLine("<td>" + dr["workAddress"] + "</td>");
                        RecruitmentBind.AppendLine("</tr>");
                        RecruitmentBind.AppendLine("<tr>");
                        RecruitmentBind.AppendLine("<td><strong>有效期：</strong></td>");
                        RecruitmentBind.AppendLine("<td>" + dr["startDate"] + "至" + dr["endDate"] + "</td>");
                        RecruitmentBind.AppendLine("<td><strong>招聘人数：</strong></td>");
                        RecruitmentBind.AppendLine("<td>" + dr["recruitmentCount"] + "</td>");
                        RecruitmentBind.AppendLine("</tr>");
                        RecruitmentBind.AppendLine("<tr>");
                        RecruitmentBind.AppendLine("<td><strong>技能要求：</strong></td>");
                        RecruitmentBind.AppendLine("<td class=\"textleft\" colspan=\"3\">" + dr["skill"] + "</td>");
                        RecruitmentBind.AppendLine("</tr>");
                        RecruitmentBind.AppendLine("<tr>");
                        // The button navigates to the application page, carrying the posting's id
                        // in the query string.
                        RecruitmentBind.AppendLine("<td colspan=\"4\"><strong><input type=\"submit\" class=\"submit\" value=\"立即应聘\" onclick=\"location.href='applyingfora_job.html?id=" + dr["id"] + "'\" /></strong></td>");
                        RecruitmentBind.AppendLine("</tr>");
                        RecruitmentBind.AppendLine("</table>");
                    }
                }
                RecruitmentBind.AppendLine("</div>");

                // The pager is built from the total, page size and current page index.
                RecruitmentBind.AppendLine(new Old_App_Code.PageListNo().FrontDeskDisplayPage(total, pageSize, pageIndex).ToString());
            }
            catch
            {
            }
            return RecruitmentBind;
        }
    }
}
