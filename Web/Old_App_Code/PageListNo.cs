/*
 * Builds HTML pager markup for list pages from a record total, a page size and a current page
 * index. Both pager builders first derive the page count by ceiling division. They then ask
 * get_midpageno for a window of up to ten page numbers around the current page, and emit
 * first/previous links, the numbered window and next/last links. Each link carries every current
 * query parameter except "p". DelPageSize runs after a page of rows has been fetched and redirects
 * to the previous page number when records exist but the fetched page is empty. All link building
 * reads the request through HttpContext.Current, so these methods only work inside an ASP.NET
 * request.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Text;

namespace Web.Old_App_Code
{
    public class PageListNo
    {
        /// <summary>
        /// 根据当前页、显示页数、总页数、取到需要的页数。如果现在是第1页则总共显示10页。如果现在是第5页则总共显示的是第1至10页。如果现在是第30页则总共显示21至30页
        /// </summary>
        /// <returns>如果现在是第1页则总共显示10页</returns>
        public List<int> get_midpageno(int pageindex, int display_count, int PageCount)
        {
            // Returns page numbers in ascending order. When PageCount exceeds display_count, at
            // most one of the three branches below runs, because PageCount - c is then greater
            // than c.
            List<int> midPageList = new List<int>();
            // Half-width of the window; with display_count 10, c is 5.
            int c = display_count / 2;
            if (PageCount > display_count)
            {
                // Near the start the list is pages 1..display_count, e.g. pageindex 3 of 30 gives
                // 1..10. A zero or negative pageindex also lands here.
                if (pageindex <= c)
                {
                    for (int i = 1; i < display_count + 1; i++)
                    {
                        midPageList.Add(i);
                    }
                }
                // Near the end the list is the last display_count pages, e.g. pageindex 28 of 30
                // with c 5 gives 21..30. A pageindex beyond PageCount also lands here.
                if (pageindex > PageCount - c)
                {
                    for (int i = PageCount - display_count + 1; i < PageCount + 1; i++)
                    {
                        midPageList.Add(i);
                    }
                }
                if (pageindex > c && pageindex <= PageCount - c)
                {
                    // In the middle the list runs from pageindex - c through pageindex + c
                    // inclusive, so an even display_count yields one more number than
                    // display_count, e.g. pageindex 12 with c 5 gives 7..17, eleven pages.
                    for (int i = pageindex - c; i < pageindex + c + 1; i++)
                    {
                        midPageList.Add(i);
                    }
                }
            }
            else
            {
                // When there are few pages every page is listed; PageCount 0 gives an empty list.
                for (int i = 1; i < PageCount + 1; i++)
                {
                    midPageList.Add(i);
                }
            }
            return midPageList;
        }

        /// <summary>
        /// Front-end pager with the same flow as DisplayPage, but its links and disabled spans
        /// carry title attributes and prepage/nextpage classes, and no go-to-page box is added.
        /// </summary>
        public StringBuilder FrontDeskDisplayPage(int total, int pageSize, int pageIndex)
        {
            StringBuilder sb = new StringBuilder();
            // Ceiling division, e.g. total 45 with pageSize 20 gives 3 pages and total 40 gives 2;
            // a pageSize of 0 throws DivideByZeroException.
            int PageCount = (total % pageSize == 0) ? (total / pageSize) : (total / pageSize + 1);

            // With no records nothing is appended and the empty builder is returned.
            if (PageCount > 0)
            {
                sb.AppendLine("<div class=\"pagebottom\"><span class=\"total\">总记录数：<strong>" + total + "</strong>共" + PageCount + "页</span>");
                // On page 1 the first/previous controls are rendered as disabled spans instead of
                // links.
                if (pageIndex != 1)
                {
                    string strURL1 = "<a href=\"?p=1";
                    string strURL2 = "<a href=\"?p=" + (pageIndex - 1);
                    // Copies every other query parameter, URL-encoded, so filters, sorting and
                    // page size survive navigation; "p" is skipped because each link sets its own.
                    if (HttpContext.Current.Request.QueryString.AllKeys.Length > 0)
                    {
                        foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                        {
                            if (key != "p")
                            {
                                strURL1 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                                strURL2 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                            }
                        }
                    }
                    strURL1 += "\" title=\"首页\">首页</a>";
                    strURL2 += "\" title=\"上一页\" class=\"prepage\">上一页</a>";
                    sb.AppendLine(strURL1);
                    sb.AppendLine(strURL2);
                }
                else
                {
                    sb.AppendLine("<span class=\"disabled\" title=\"首页\">首页</span>");
                    sb.AppendLine("<span class=\"disabled prepage\" title=\"上一页\">上一页</span>");
                }
                #region a标记
                // The window holds at most ten page numbers, and the current one is rendered as a
                // non-link span.
                List<int> midpageno = new PageListNo().get_midpageno(pageIndex, 10, PageCount);//显示的页数
                foreach (int pi in midpageno)
                {
                    if (pi == pageIndex)
                        sb.AppendLine("<span class=\"current\">" + pi + "</span>");
                    else
                    {
                        string strURL = "<a href=\"?p=" + pi;
                        if (HttpContext.Current.Request.QueryString.AllKeys.Length > 0)
                        {
                            foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                            {
                                if (key != "p")
                                    strURL += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                            }
                        }
                        strURL += "\">" + pi + "</a>";
                        sb.AppendLine(strURL);
                    }
                }
                #endregion
                // The next/last links point to pageIndex + 1 and PageCount; on the last page they
                // become disabled spans.
                if (pageIndex != PageCount && PageCount > 0)
                {
                    string strURL1 = "<a href=\"?p=" + (pageIndex + 1);
                    string strURL2 = "<a href=\"?p=" + PageCount;
                    if (HttpContext.Current.Request.QueryString.AllKeys.Length > 0)
                    {
                        foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                        {
                            if (key != "p")
                            {
                                strURL1 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                                strURL2 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                            }
                        }
                    }
                    strURL1 += "\" title=\"下一页\" class=\"nextpage\">下一页</a>";
                    strURL2 += "\" title=\"尾页\">尾页</a>";
                    sb.AppendLine(strURL1);
                    sb.AppendLine(strURL2);
                }
                else if (pageIndex == PageCount)
                {
                    sb.AppendLine("<span class=\"disabled nextpage\" title=\"下一页\">下一页</span>");
                    sb.AppendLine("<span class=\"disabled\" title=\"尾页\">尾页</span>");
                }
                sb.AppendLine("</div>");
            }
            return sb;
        }

        /// <summary>
        /// 分页导航
        /// </summary>
        /// <param name="total">总记录数</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="pageIndex">当前页</param>
        /// <returns></returns>
        public StringBuilder DisplayPage(int total, int pageSize, int pageIndex)
        {
            // Back-office pager with the same first/previous, numbered window and next/last
            // sequence as FrontDeskDisplayPage. It uses plain link text and space-padded disabled
            // spans, and ends with a go-to-page box.
            StringBuilder sb = new StringBuilder();
            int PageCount = (total % pageSize == 0) ? (total / pageSize) : (total / pageSize + 1);

            if (PageCount > 0)
            {
                sb.AppendLine("<div class=\"pagebottom\"><span class=\"total\">总记录数：<strong>" + total + "</strong>共" + PageCount + "页</span>");
                if (pageIndex != 1)
                {
                    string strURL1 = "<a href=\"?p=1";
                    string strURL2 = "<a href=\"?p=" + (pageIndex - 1);
                    if (HttpContext.Current.Request.QueryString.AllKeys.Length > 0)
                    {
                        foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                        {
                            if (key != "p")
                            {
                                strURL1 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                                strURL2 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                            }
                        }
                    }
                    strURL1 += "\">首页</a>";
                    strURL2 += "\">上一页</a>";
                    sb.AppendLine(strURL1);
                    sb.AppendLine(strURL2);
                }
                else
                {
                    sb.AppendLine("<span class=\"disabled\"> 首页 </span>");
                    sb.AppendLine("<span class=\"disabled\"> 上一页 </span>");
                }
                #region a标记
                List<int> midpageno = new PageListNo().get_midpageno(pageIndex, 10, PageCount);//显示的页数
                foreach (int pi in midpageno)
                {
                    if (pi == pageIndex)
                        sb.AppendLine("<span class=\"current\">" + pi + "</span>");
                    else
                    {
                        string strURL = "<a href=\"?p=" + pi;
                        if (HttpContext.Current.Request.QueryString.AllKeys.Length > 0)
                        {
                            foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                            {
                                if (key != "p")
                                    strURL += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                            }
                        }
                        strURL += "\">" + pi + "</a>";
                        sb.AppendLine(strURL);
                    }
                }
                #endregion
                if (pageIndex != PageCount && PageCount > 0)
                {
                    string strURL1 = "<a href=\"?p=" + (pageIndex + 1);
                    string strURL2 = "<a href=\"?p=" + PageCount;
                    if (HttpContext.Current.Request.QueryString.AllKeys.Length > 0)
                    {
                        foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                        {
                            if (key != "p")
                            {
                                strURL1 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                                strURL2 += "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString[key]) + "";
                            }
                        }
                    }
                    strURL1 += "\">下一页</a>";
                    strURL2 += "\">尾页</a>";
                    sb.AppendLine(strURL1);
                    sb.AppendLine(strURL2);
                }
                else if (pageIndex == PageCount)
                {
                    sb.AppendLine("<span class=\"disabled\"> 下一页 </span>");
                    sb.AppendLine("<span class=\"disabled\"> 尾页 </span>");
                }
                // The go-to-page box is prefilled with the HTML-encoded raw "p" value and accepts
                // at most six characters. Its keypress handler allows only key codes 48-57, the
                // digits. The button calls the client-side GotoPage function with PageCount.
                sb.AppendLine("<input id=\"txtGotoPage\" type=\"text\" maxlength=\"6\" class=\"shorttxt\" onpaste=\"return false\" style=\"ime-mode:disabled\" onkeypress=\"if ((event.keyCode<48 || event.keyCode>57||event.keyCode==46)) event.returnValue=false\" value=\"" + HttpUtility.HtmlEncode(HttpContext.Current.Request.QueryString["p"] != null ? HttpContext.Current.Request.QueryString["p"] : "") + "\" /><input id=\"btnGotoPage\" type=\"button\" class=\"formButton\" value=\"跳转\" onclick=\"GotoPage(" + PageCount + ");\" />");
                sb.AppendLine("</div>");
            }
            return sb;
        }

        /// <summary>
        /// 删除最后页的地址参数
        /// </summary>
        /// <param name="dt">数据表</param>
        public void DelPageSize(DataTable dt, int total)
        {
            // Acts only when records exist but the fetched page came back empty, such as a page
            // index past the end after rows were removed.
            if (total > 0)
            {
                if (dt.Rows.Count == 0)
                {
                    // Rebuilds the URL from the raw query text, so kept parameters are copied as
                    // they are, without re-encoding; Substring(1) drops the leading "?".
                    string keyValue = HttpContext.Current.Request.Url.Query;
                    string url = HttpContext.Current.Request.Url.LocalPath + "?";
                    bool flag = false;
                    foreach (string vals in keyValue.Substring(1).Split('&'))
                    {
                        string[] keys = vals.Split('=');
                        // Every pair except "p" is appended, joined by "&"; flag records whether a
                        // pair has been written yet.
                        if (keys.GetValue(0).ToString() != "p")
                        {
                            if (!flag)
                            {
                                url += keys.GetValue(0) + "=" + keys.GetValue(1);
                                flag = true;
                            }
                            else
                                url += "&" + keys.GetValue(0) + "=" + keys.GetValue(1);
                        }
                    }
                    // The target is the requested page minus one, e.g. "?kw=a&p=3" redirects to
                    // "?kw=a&p=2"; "p" is always appended last.
                    int pIndex = Convert.ToInt32(HttpContext.Current.Request.QueryString["p"]) - 1;
                    if (!flag)
                        url += "p=" + pIndex;
                    else
                        url += "&p=" + pIndex;
                    // Response.Redirect with a single argument also ends the current response.
                    HttpContext.Current.Response.Redirect(url);
                }
            }
        }
    }
}
