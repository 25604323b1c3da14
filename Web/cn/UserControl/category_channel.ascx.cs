/*
 * Builds the HTML for a channel page keyed by the cid query string value. It first renders a
 * new-arrival list for that category, then recommended-goods sections for the category's visible
 * child categories. Goods and categories come from GoodsManager and CategoryManager as DataTables.
 * Ad images and links come from one per-category row read through CategoryAdManager, with default
 * images when that row is absent. All output goes into one StringBuilder; any exception stops the
 * build and returns what was appended so far.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using Models;
using BLL;


namespace Web.cn.UserControl
{
    public partial class channel_navigation : System.Web.UI.UserControl
    {
        protected string xmlPath = "/cn/xml/channel.xml";

        /// <summary>
        /// Each manager call below returns a DataTable, and its rows are read by column name.
        /// </summary>
        protected CategoryManager cm = new CategoryManager();
        protected GoodsManager gm = new GoodsManager();
        protected CategoryAdManager cam = new CategoryAdManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 获取频道新品及分类推荐商品数据
        /// </summary>
        /// <returns>商品数据</returns>
        protected StringBuilder CategoryBestBind()
        {
            StringBuilder strHtml = new StringBuilder();

            try
            {
                // Without cid nothing is appended and an empty builder is returned.
                if (Request.QueryString["cid"] != null)
                {
                    // The new-arrival section is written only when this query returns rows. The
                    // channel sections further down run whether or not it did.
                    DataTable goodsTable = gm.GetGoodsByCategoryAndIsShelvesAndIsNewAndTop(
                        Request.QueryString["cid"], 1, 15, 1);
                    if (goodsTable.Rows.Count > 0) //如果有数据
                    {
                        // Row 0 supplies categoryIdentity for the "view more" link. An empty
                        // result throws here, before anything is appended, so the caller gets an
                        // empty builder.
                        DataTable categoryTable = cm.GetCategoryById(Request.QueryString["cid"]);
                        strHtml.AppendLine("<div class=\"prolist container\">");
                        strHtml.AppendLine("<h5 class=\"chanelnewspro\"><strong>新品上市</strong><span>New Arrival</span><a href=\"/cn/goods_list.html?cid=" +
                            categoryTable.Rows[0]["categoryIdentity"] + "\" title=\"查看更多\">查看更多&gt;&gt;</a></h5>");
                        strHtml.AppendLine("<ul>");
                        foreach (DataRow dr in goodsTable.Rows)
                        {
                            strHtml.AppendLine("<li>");
                            strHtml.AppendLine("<a href=\"/cn/goods.html?id=" + dr["id"] + "\"  name=\"#hoverinfo" + dr["id"] +
                                "\" class=\"pro_img\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["imgAlt"] + "\" /></a>");
                            // Names longer than 8 characters are cut to 8 plus "...". For example,
                            // a 10-character name shows its first 8 characters and then "...",
                            // while the full name stays in the title attribute and the hover
                            // block. Prices use the {0:C} currency format of the current culture.
                            strHtml.AppendLine("<p><a href=\"/cn/goods.html?id=" + dr["id"] + "\" title=\"" + dr["goodsName"] + "\">" + ((dr["goodsName"].ToString().Length > 8) ? (dr["goodsName"].ToString().Substring(0, 8) + "...") : dr["goodsName"]) +
                                "</a><span>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</span><em>会员价：<strong>" +
                                string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</strong></em></p>");
                            // Hidden hover block whose id equals the link's name attribute without
                            // the leading "#", so each product's link and detail block are paired
                            // by id.
                            strHtml.AppendLine("<div id=\"hoverinfo" + dr["id"] + "\" style=\"display: none;\"><img src=\"" + dr["thumbImg"] + "\" alt=\"" + dr["goodsName"] +
                                "\" /><p><strong>" + dr["goodsName"] + "</strong> <span>产品编号:" + dr["goodsNo"] + "</span> <span>会员价：<em>" +
                                   string.Format("{0:C}", Convert.ToDecimal(dr["salePrice"])) + "</em></span><span><del>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr["marketPrice"])) + "</del></span></p></div>");
                            strHtml.AppendLine("</li>");
                        }
                        strHtml.AppendLine("</ul>");
                        strHtml.AppendLine("<span class=\"clear\"></span>");
                        strHtml.AppendLine("</div>");
                    }

                    // If the setting is absent, Convert.ToInt32 of null yields 0 and no channel
                    // sections are rendered.
                    int ChannelCategoryMaxCount = Convert.ToInt32(ConfigurationManager.AppSettings["ChannelCategoryMaxCount"]); //获取频道分类最大显示数
                    // Child categories of cid, filtered to "zh-CN" and a show flag of 1. Their row
                    // order decides which of them fall within the cap.
                    DataTable channelCategoryTable = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(Request.QueryString["cid"], "zh-CN", 1);
                    // Only row 0 is used. When this table is empty, every ad slot falls back to a
                    // "#" link, a default image and empty alt text.
                    DataTable categoryAdTable = cam.GetCategoryAdByCategory(Request.QueryString["cid"]);
                    // Counts sections actually written, not children visited. A child with no
                    // recommended goods therefore takes no ad slot: if child 0 is empty, child 1
                    // gets the first category ad.
                    int intRowNum = 0;
                    for (int i = 0; i < channelCategoryTable.Rows.Count; i++)
                    {
                        // The cap counts children visited, not sections written. With a cap of 4,
                        // only the first 4 children are tried, even if some of them render
                        // nothing.
                        if (i < ChannelCategoryMaxCount) 
                        { 
                            DataRow dr = channelCategoryTable.Rows[i];
                            // Each child's section is written only when this query returns rows.
                            DataTable goodsTable2 = gm.GetGoodsByCategoryAndIsShelvesAndIsBestAndTop(
                                dr["id"].ToString(), 1, 1, 6);
                            if (goodsTable2.Rows.Count > 0) //如果有数据
                            {
                                // The middle banner is written once, directly before the second
                                // written section.
                                if (intRowNum == 1)
                                {
                                    strHtml.AppendLine("<div class=\"container\"><a href=\"" + (((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["middleUrl"].ToString() : "#")) +
                                        "\" target=\"_blank\"><img src=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["middle"].ToString() : "/cn/category_ad/ChannelMiddle.jpg") +
                                        "\" alt=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["middleAlt"].ToString() : "") + "\"/></a></div>");
                                }                               

                                strHtml.AppendLine("<div class=\"prolist container\">");
                                strHtml.AppendLine("<h5>");
                                strHtml.AppendLine("<strong>" + dr["categoryName"] + "·推荐</strong><a href=\"goods_list.html?cid=" +
                                    dr["categoryIdentity"] + "\" title=\"查看更多\">查看更多&gt;&gt;</a>");
                                strHtml.AppendLine("</h5>");

                                // Each of the first four written sections gets its own ad image
                                // and link, with a numbered default image. A fifth or later
                                // section gets no ad image.
                                switch(intRowNum)
                                {
                                    case 0:
                                        strHtml.AppendLine("<a href=\"" + (((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryOneUrl"].ToString() : "#")) +
                                            "\" target=\"_blank\"><img class=\"float\" src=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryOne"].ToString() : "/cn/category_ad/ChannelCategory1.jpg") +
                                            "\" alt=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryOneAlt"].ToString() : "") + "\" /></a>");
                                        break;

                                    case 1:
                                        strHtml.AppendLine("<a href=\"" + (((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryTwoUrl"].ToString() : "#")) +
                                            "\" target=\"_blank\"><img class=\"float\" src=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryTwo"].ToString() : "/cn/category_ad/ChannelCategory2.jpg") +
                                            "\" alt=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryTwoAlt"].ToString() : "") + "\" /></a>");
                                        break;
                                    case 2:
                                        strHtml.AppendLine("<a href=\"" + (((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryThreeUrl"].ToString() : "#")) +
                                            "\" target=\"_blank\"><img class=\"float\" src=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryThree"].ToString() : "/cn/category_ad/ChannelCategory3.jpg") +
                                            "\" alt=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryThreeAlt"].ToString() : "") + "\" /></a>");
                                        break;
                                    case 3:
                                        strHtml.AppendLine("<a href=\"" + (((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryFourUrl"].ToString() : "#")) +
                                            "\" target=\"_blank\"><img class=\"float\" src=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryFour"].ToString() : "/cn/category_ad/ChannelCategory4.jpg") +
                                            "\" alt=\"" + ((categoryAdTable.Rows.Count > 0) ? categoryAdTable.Rows[0]["categoryFourAlt"].ToString() : "") + "\" /></a>");
                                        break;
                                }

                                strHtml.AppendLine("<ul>");                                

                                // Product markup matches the new-arrival list, including the
                                // 8-character name cut and the paired hover block.
                                foreach (DataRow dr2 in goodsTable2.Rows)
                                {
                                    strHtml.AppendLine("<li>");
                                    strHtml.AppendLine("<a href=\"/cn/goods.html?id=" + dr2["id"] + "\"  name=\"#hoverinfo" + dr2["id"] +
                                        "\" class=\"pro_img\"><img src=\"" + dr2["thumbImg"] + "\" alt=\"" + dr2["imgAlt"] + "\" /></a>");
                                    strHtml.AppendLine("<p><a href=\"/cn/goods.html?id=" + dr2["id"] + "\" title=\"" + dr2["goodsName"] + "\">" + ((dr2["goodsName"].ToString().Length > 8) ? (dr2["goodsName"].ToString().Substring(0, 8) + "...") : dr2["goodsName"]) +
                                        "</a><span>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr2["marketPrice"])) + "</span><em>会员价：<strong>" +
                                        string.Format("{0:C}", Convert.ToDecimal(dr2["salePrice"])) + "</strong></em></p>");
                                    strHtml.AppendLine("<div id=\"hoverinfo" + dr2["id"] + "\" style=\"display: none;\"><img src=\"" + dr2["thumbImg"] + "\" alt=\"" + dr2["goodsName"] +
                                        "\" /><p><strong>" + dr2["goodsName"] + "</strong> <span>产品编号:" + dr2["goodsNo"] + "</span> <span>会员价：<em>" +
                                           string.Format("{0:C}", Convert.ToDecimal(dr2["salePrice"])) + "</em></span><span><del>市场价" + string.Format("{0:C}", Convert.ToDecimal(dr2["marketPrice"])) + "</del></span></p></div>");

                                    strHtml.AppendLine("</li>");
                                }

                                strHtml.AppendLine("</ul>");
                                strHtml.AppendLine("<span class=\"clear\"></span>");
                                strHtml.AppendLine("</div>");

                                // Incremented only after a whole section is written. This counter
                                // decides both where the middle banner goes and which ad slot the
                                // next section uses.
                                intRowNum++;
                            } 
                        } 
                    }
                }
            }
            catch { }

            // Also returned after a caught exception, holding whatever was appended before it was
            // thrown.
            return strHtml;
        }
    }
}
