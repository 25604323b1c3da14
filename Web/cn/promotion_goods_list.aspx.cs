/*
 * Builds three HTML fragments for the zh-CN promotional goods listing: a category bar, one page of
 * promoted goods with paging links, and a sidebar of recent promotions followed by ad images read
 * from an XML file. CategoryBind and GoodsBind both copy the cid query value into the shared cid
 * field. GoodsBind also sets pageIndex from the request and total from a count query. Each method
 * catches every exception and returns whatever markup it had built up to that point.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using Models;
using BLL;
using Web.Old_App_Code;
using System.Xml;

namespace Web.cn
{
    public partial class promotion_goods_list : System.Web.UI.Page
    {
        /// <summary>
        /// Mapped through Server.MapPath; the file needs a promotion_goods_list_ad/right element
        /// whose child elements carry url, src and alt attributes.
        /// </summary>
        protected string xmlPath = "/cn/xml/promotion_goods_list.xml";

        protected CategoryManager cm = new CategoryManager();
        /// <summary>
        /// The category filter kept when the request has no cid, or when GoodsBind cannot parse it;
        /// it equals Guid.Empty's string.
        /// </summary>
        protected string cid = "00000000-0000-0000-0000-000000000000";
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        protected GoodsManager gm = new GoodsManager();
        protected int pageIndex = 1;
        /// <summary>
        /// Passed both to the paging query and to the page-link builder, so the rows shown and the
        /// links agree.
        /// </summary>
        protected int pageSize = 32;
        protected int total = 0;
        protected int pageCount = 0;
        protected string order = "id";
        protected int ot = 1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region 类目
        /// <summary>
        /// 类目
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CategoryBind()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                // Here cid is taken as given, without parsing; it is only compared with each
                // category id to pick the highlighted link.
                if (Request.QueryString["cid"] != null) cid = Request.QueryString["cid"];

                DataTable dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", "zh-CN", 1);
                result.AppendLine("<div class=\"proclass\">");
                result.AppendLine("<div class=\"classlist\">");
                result.AppendLine("<ul>");
                result.AppendLine("<li class=\"hoverli\"><strong>分类</strong>");
                foreach (DataRow dr in dt.Rows)
                {
                    // Issues a separate count query for each category row listed.
                    int count = cm.GetCountByCaterotyAndLanguageVersionAndIsShowAndisPromote(dr["id"].ToString(), "zh-CN", 1);
                    // Links carry only a query string, so they stay on the current page. The
                    // comparison is an exact ordinal match, so hovera applies only when cid is
                    // spelled exactly like the row's id.
                    result.AppendLine("<a href=\"?cid=" + dr["id"] + "\" " + (dr["id"].ToString() == cid ? "class='hovera'" : "") + ">" + dr["categoryName"] + "<span>(" + count + ")</span></a>");
                }
                result.AppendLine("</li>");
                result.AppendLine("</ul>");
                result.AppendLine("</div>");
                result.AppendLine("<span class=\"clear\"></span>");
                result.AppendLine("</div>");
            }
            catch { }
            return result;
        }
        #endregion 类目

        #region 商品列表
        /// <summary>
        /// 商品列表
        /// </summary>
        /// <returns></returns>
        protected StringBuilder GoodsBind()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                if (Request.QueryString["cid"] != null) cid = Request.QueryString["cid"];
                Guid cidGuid;
                // A cid that Guid.TryParse rejects falls back to Guid.Empty, so the filter text
                // below only embeds strings that parse as a GUID.
                if (!Guid.TryParse(cid, out cidGuid)) cid = Guid.Empty.ToString();

                // A non-numeric p makes Convert.ToInt32 throw, and the catch then returns an empty
                // builder.
                if (Request.QueryString["p"] != null) pageIndex = Convert.ToInt32(Request.QueryString["p"]);
                pl.TblName = "view_googsEntitys";
                pl.StrGetFields = "id,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores";
                pl.PageSize = pageSize;//每页记录数
                pl.PageIndex = pageIndex;
                pl.FldName = order;
                pl.DoCount = 1;
                // Goods qualify when linked to the chosen category, to one whose parentId is cid,
                // or to one whose parentIdStr contains cid. They must also be promoted, zh-CN and
                // on the shelf. Grouping by goods collapses a product linked to several matching
                // categories into one id.
                pl.StrWhere = "id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id='" + cid + "' or b.parentId='" + cid + "' or parentIdStr like '%" + cid + "%' group by goods) and isPromote=1 and languageVersion='zh-CN' and isShelves=1";
                // With DoCount 1, the count is read from the first row's Total column. This must
                // run before the page fetch so the paging links get the full count.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);

                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                result.AppendLine("<div class=\"prolist salelist\">");
                result.AppendLine("<ul>");
                foreach (DataRow dr in dt.Rows)
                {
                    result.AppendLine("<li>");
                    result.AppendLine("<strong class=\"sales\">促销商品</strong><a href=\"goods.html?id=" + dr["id"] + "\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["imgAlt"] + "\" /></a>");
                    // Names over 12 characters are cut, so a 15-character name shows its first 12
                    // characters plus "...", while the title keeps the full name. Prices use the
                    // current culture's currency format.
                    result.AppendLine("<p><a href=\"goods.html?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">" + (dr["goodsName"].ToString().Length > 12 ? dr["goodsName"].ToString().Substring(0, 12) + "..." : dr["goodsName"]) + "</a><span>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</span><em>促销价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>");
                    result.AppendLine("</li>");
                }
                result.AppendLine("</ul>");
                result.AppendLine("<span class=\"clear\"></span>");
                PageListNo pln = new PageListNo();
                result.AppendLine(pln.FrontDeskDisplayPage(total, pageSize, pageIndex).ToString());
                result.AppendLine("</div>");
            }
            catch { }
            return result;
        }
        #endregion 商品列表

        #region 最新促销商品
        /// <summary>
        /// 最新促销商品
        /// </summary>
        /// <returns></returns>
        protected StringBuilder NewPromotionGoods()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                result.AppendLine("<div class=\"sidebar sale_sider\">");
                result.AppendLine("<div class=\"sidelist\">");
                result.AppendLine("<h6><strong>最新促销商品</strong></h6>");
                result.AppendLine("<ul>");
                // The arguments 1, 1, 5 and zh-CN fill the promoted, shelved, top-count and
                // language positions named by the method.
                DataTable dt = gm.GetGoodsByIsPromoteAndIsShelvesAndTopAndLanguageVersion(1, 1, 5, "zh-CN");
                foreach (DataRow dr in dt.Rows)
                {
                    result.AppendLine("<li>");
                    result.AppendLine("<a href=\"goods.html?id=" + dr["id"] + "\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["imgAlt"] + "\" /></a>");
                    result.AppendLine("<p><a href=\"goods.html?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">" + dr["goodsName"] + "</a><em>促销价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em><span>已有<strong>" + dr["scoreNumber"] + "</strong>人评分</span></p>");
                    result.AppendLine("</li>");
                }
                result.AppendLine("</ul>");
                result.AppendLine("<span class=\"clear\"></span>");
                result.AppendLine("</div>");

                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(xmlPath));
                // If the right element is missing, SelectSingleNode returns null and the access
                // throws; a non-element child such as a comment fails the XmlElement cast. In
                // either case the catch returns the goods list without the outer closing div.
                XmlNodeList xnl = doc.SelectSingleNode("promotion_goods_list_ad/right").ChildNodes;
                foreach (XmlNode xn in xnl)
                {
                    XmlElement xe = (XmlElement)xn;
                    result.AppendLine("<a href=\"" + xe.GetAttribute("url") + "\"><img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" /></a>");
                }
                // Closes the outer sidebar div; the inner sidelist div was already closed before
                // the ads.
                result.AppendLine("</div>");
            }
            catch { }
            return result;
        }
        #endregion 最新促销商品

    }
}
