/*
 * Lets a signed-in admin view and edit the site's advertising slots, which are kept as XML files
 * under /cn/xml, with their images under /cn/advertising. On the first GET, AdvertisingBind copies
 * each slot's src, alt and url into the page's server controls, while IpushSetBind and
 * CustomAdBind build HTML fragments for the variable-length iPush and custom-ad lists. On submit,
 * btnAdvertisingSubmit_Click reads the upload collection by position and rewrites each XML file in
 * turn. Indices 0–32 are the fixed slots and 33 onward are custom ads, so the order of the form's
 * file inputs must match the indices used here. View state is serialized with LosFormatter,
 * compressed and kept in the hidden field __MSPVSTATE; the load override reverses those steps.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.IO;
using System.Threading;

namespace Web.backstage
{
    public partial class advertising_set : System.Web.UI.Page
    {
        /// <summary>
        /// Virtual paths, resolved with Server.MapPath at each use. Binding and saving both use
        /// them, so a file read by one side is the same file the other writes.
        /// </summary>
        protected string homeXmlPath = "/cn/xml/home.xml";
        protected string goodsListXmlPath = "/cn/xml/goods_list.xml";
        protected string promotionGoodsListXmlPath = "/cn/xml/promotion_goods_list.xml";
        protected string pageXmlPath = "/cn/xml/page.xml";
        protected string customXmlPath = "/cn/xml/custom_advertising.xml";
        protected string ipushXmlPath = "/cn/xml/ipush_set.xml";

        /// <summary>
        /// Redirects anyone without an admin session, then binds the stored settings only on the
        /// initial request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no admin_user in session, it writes a script that sends the top-level window to
            // login.html.
            if (HttpContext.Current.Session["admin_user"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                // Response.End stops the request here, so no binding or submit handling runs for a
                // visitor without a session.
                Response.End();
            }

            // On postback the controls keep their posted values, so the submit handler reads what
            // the admin typed rather than what is in the files.
            if (!IsPostBack)
                AdvertisingBind();
        }

        /// <summary>
        /// iPush广告绑定
        /// </summary>
        protected StringBuilder IpushSetBind()
        {
            // Returns a table with one row per child of the root set element in ipush_set.xml. If
            // loading or reading fails, the empty catch returns whatever rows were already
            // appended, which may be none.
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(ipushXmlPath));

                // Rows are emitted in child order; the save handler writes chance and ad_title
                // back by that same index, so the two must stay in step.
                XmlNodeList nodes = doc.SelectSingleNode("set").ChildNodes;
                sb.AppendLine("<table>");
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlElement el = nodes[i] as XmlElement;

                    sb.AppendLine("<tr>");
                    // Every row repeats the input names ipushAd and ipushAdTitle, so the browser
                    // posts all values under one name in row order. The keypress filter lets only
                    // keys with codes 48–57 (digits) through, and maxlength 3 caps the entry at
                    // three characters. The preview image path is built from the element's title
                    // attribute plus .jpg.
                    sb.AppendLine("<td>" + el.GetAttribute("title") + "：</td><td><input name=\"ipushAd\" type=\"text\" maxlength=\"3\" value=\"" + el.GetAttribute("chance") + "\" onpaste=\"return false\" style=\"ime-mode: disabled\" onkeypress=\"if ((event.keyCode<48 || event.keyCode>57||event.keyCode==46)) event.returnValue=false\" /> *弹出机率(单位：百分比)</td><td>标题：</td><td><input name=\"ipushAdTitle\" type=\"text\" value=\"" + el.GetAttribute("ad_title") + "\" /></td><td>预览图：</td><td><img style=\"border: 1px solid #cfcfcf;\" src=\"/cn/advertising/" + el.GetAttribute("title") + ".jpg\"/></td>");
                    sb.AppendLine("</tr>");
                }
                sb.AppendLine("</table>");
            }
            catch { }

            // Returned even after an exception, so the page still renders and only the iPush table
            // is short.
            return sb;
        }

        /// <summary>
        /// 常规广告绑定
        /// </summary>
        private void AdvertisingBind()
        {
            // A single try covers all four files. A missing node or a list shorter than the
            // indices used throws, the empty catch swallows it, and every control after that point
            // keeps its markup default.
            try
            {
                #region 加载home(首页广告)
                // One XmlDocument is reused for each file; every later Load replaces its whole
                // content.
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(homeXmlPath));

                //轮播广告1
                XmlNodeList nodes = doc.SelectSingleNode("home_ad/slides").ChildNodes;

                //轮播广告1
                XmlElement el = (XmlElement)nodes[0];
                // Every slot follows the same pattern: src goes to the preview image, alt goes to
                // both the image alt and the editable text box, and url goes to the link box. The
                // save handler reads those same text boxes back.
                imgHomeSlides1.Src = el.GetAttribute("src");
                imgHomeSlides1.Alt = el.GetAttribute("alt");
                txtHomeSlidesAlt1.Value = el.GetAttribute("alt");
                txtHomeSlidesLink1.Value = el.GetAttribute("url");
                //轮播广告2
                XmlElement el2 = (XmlElement)nodes[1];
                imgHomeSlides2.Src = el2.GetAttribute("src");
                imgHomeSlides2.Alt = el2.GetAttribute("alt");
                txtHomeSlidesAlt2.Value = el2.GetAttribute("alt");
                txtHomeSlidesLink2.Value = el2.GetAttribute("url");
                //轮播广告3
                XmlElement el3 = (XmlElement)nodes[2];
                imgHomeSlides3.Src = el3.GetAttribute("src");
                imgHomeSlides3.Alt = el3.GetAttribute("alt");
                txtHomeSlidesAlt3.Value = el3.GetAttribute("alt");
                txtHomeSlidesLink3.Value = el3.GetAttribute("url");
                //轮播广告4
                XmlElement el4 = (XmlElement)nodes[3];
                imgHomeSlides4.Src = el4.GetAttribute("src");
                imgHomeSlides4.Alt = el4.GetAttribute("alt");
                txtHomeSlidesAlt4.Value = el4.GetAttribute("alt");
                txtHomeSlidesLink4.Value = el4.GetAttribute("url");
                //轮播广告5
                XmlElement el5 = (XmlElement)nodes[4];
                imgHomeSlides5.Src = el5.GetAttribute("src");
                imgHomeSlides5.Alt = el5.GetAttribute("alt");
                txtHomeSlidesAlt5.Value = el5.GetAttribute("alt");
                txtHomeSlidesLink5.Value = el5.GetAttribute("url");
                //底部大广告
                XmlElement el6 = (XmlElement)doc.SelectSingleNode("home_ad/slides_bottom");
                // slides_bottom is one element, not a list, so it is read directly.
                imgHomeSlidesFoot.Src = el6.GetAttribute("src");
                imgHomeSlidesFoot.Alt = el6.GetAttribute("alt");
                txtHomeSlidesFootAlt.Value = el6.GetAttribute("alt");
                txtHomeSlidesFootLink.Value = el6.GetAttribute("url");

                //轮播广告右侧
                XmlNodeList nodes5 = doc.SelectSingleNode("home_ad/slides_right").ChildNodes;
                //轮播广告1
                XmlElement el10 = (XmlElement)nodes5[0];
                // slides_right must have at least three children; indices 0–2 feed the three
                // right-hand slide controls.
                imgHomeSlidesRight1.Src = el10.GetAttribute("src");
                imgHomeSlidesRight1.Alt = el10.GetAttribute("alt");
                txtHomeSlidesRightAlt1.Value = el10.GetAttribute("alt");
                txtHomeSlidesRightLink1.Value = el10.GetAttribute("url");
                //轮播广告2
                XmlElement el11 = (XmlElement)nodes5[1];
                imgHomeSlidesRight2.Src = el11.GetAttribute("src");
                imgHomeSlidesRight2.Alt = el11.GetAttribute("alt");
                txtHomeSlidesRightAlt2.Value = el11.GetAttribute("alt");
                txtHomeSlidesRightLink2.Value = el11.GetAttribute("url");
                //轮播广告3
                XmlElement el12 = (XmlElement)nodes5[2];
                imgHomeSlidesRight3.Src = el12.GetAttribute("src");
                imgHomeSlidesRight3.Alt = el12.GetAttribute("alt");
                txtHomeSlidesRightAlt3.Value = el12.GetAttribute("alt");
                txtHomeSlidesRightLink3.Value = el12.GetAttribute("url");

                //分类右侧广告
                XmlNodeList nodes1 = doc.SelectSingleNode("home_ad/category_right").ChildNodes;

                // Only the first child of category_right is read; any further children are ignored
                // here and left untouched on save.
                XmlElement el7 = (XmlElement)nodes1[0];
                imgHomeCategoryRight.Src = el7.GetAttribute("src");
                imgHomeCategoryRight.Alt = el7.GetAttribute("alt");
                txtHomeCategoryRightAlt.Value = el7.GetAttribute("alt");
                txtHomeCategoryRightLink.Value = el7.GetAttribute("url");

                //新品左侧广告
                XmlNodeList nodes4 = doc.SelectSingleNode("home_ad/new/left").ChildNodes;
                // new/left needs at least two children, read by indices 0 and 1.
                XmlElement el8 = (XmlElement)nodes4[0];
                imgHomeNewLeft1.Src = el8.GetAttribute("src");
                imgHomeNewLeft1.Alt = el8.GetAttribute("alt");
                txtHomeNewLeftAlt1.Value = el8.GetAttribute("alt");
                txtHomeNewLeftLink1.Value = el8.GetAttribute("url");
                XmlElement el9 = (XmlElement)nodes4[1];
                imgHomeNewLeft2.Src = el9.GetAttribute("src");
                imgHomeNewLeft2.Alt = el9.GetAttribute("alt");
                txtHomeNewLeftAlt2.Value = el9.GetAttribute("alt");
                txtHomeNewLeftLink2.Value = el9.GetAttribute("url");

                //新品右侧广告
                XmlNodeList nodes8 = doc.SelectSingleNode("home_ad/new/right").ChildNodes;

                // new/right also needs at least two children, read by indices 0 and 1.
                XmlElement el16 = (XmlElement)nodes8[0];
                imgHomeNewRight1.Src = el16.GetAttribute("src");
                imgHomeNewRight1.Alt = el16.GetAttribute("alt");
                txtHomeNewRightAlt1.Value = el16.GetAttribute("alt");
                txtHomeNewRightLink1.Value = el16.GetAttribute("url");

                XmlElement el17 = (XmlElement)nodes8[1];
                imgHomeNewRight2.Src = el17.GetAttribute("src");
                imgHomeNewRight2.Alt = el17.GetAttribute("alt");
                txtHomeNewRightAlt2.Value = el17.GetAttribute("alt");
                txtHomeNewRightLink2.Value = el17.GetAttribute("url");

                //分类广告4个
                XmlNodeList nodes2 = doc.SelectSingleNode("home_ad/category_ad").ChildNodes;

                // category_ad needs four children, indices 0–3, matching the four category
                // controls.
                XmlElement el13 = (XmlElement)nodes2[0];
                imgHomeCategory1.Src = el13.GetAttribute("src");
                imgHomeCategory1.Alt = el13.GetAttribute("alt");
                txtHomeCategoryAlt1.Value = el13.GetAttribute("alt");
                txtHomeCategoryLink1.Value = el13.GetAttribute("url");
                XmlElement el14 = (XmlElement)nodes2[1];
                imgHomeCategory2.Src = el14.GetAttribute("src");
                imgHomeCategory2.Alt = el14.GetAttribute("alt");
                txtHomeCategoryAlt2.Value = el14.GetAttribute("alt");
                txtHomeCategoryLink2.Value = el14.GetAttribute("url");
                XmlElement el15 = (XmlElement)nodes2[2];
                imgHomeCategory3.Src = el15.GetAttribute("src");
                imgHomeCategory3.Alt = el15.GetAttribute("alt");
                txtHomeCategoryAlt3.Value = el15.GetAttribute("alt");
                txtHomeCategoryLink3.Value = el15.GetAttribute("url");
                XmlElement el16_ = (XmlElement)nodes2[3];
                imgHomeCategory4.Src = el16_.GetAttribute("src");
                imgHomeCategory4.Alt = el16_.GetAttribute("alt");
                txtHomeCategoryAlt4.Value = el16_.GetAttribute("alt");
                txtHomeCategoryLink4.Value = el16_.GetAttribute("url");

                //中间广告
                XmlElement el17_ = (XmlElement)doc.SelectSingleNode("home_ad/middle");
                // middle is a single element, like slides_bottom.
                imgHomeCategoryMiddle.Src = el17_.GetAttribute("src");
                imgHomeCategoryMiddle.Alt = el17_.GetAttribute("alt");
                txtHomeCategoryMiddleAlt.Value = el17_.GetAttribute("alt");
                txtHomeCategoryMiddleLink.Value = el17_.GetAttribute("url");

                //iPush广告
                XmlElement el18 = (XmlElement)doc.SelectSingleNode("home_ad/ipush");
                // Only the exact string "true" selects Radio1. Any other value, including a
                // missing attribute (GetAttribute returns an empty string), selects Radio2.
                if (el18.GetAttribute("enable") == "true")
                    Radio1.Checked = true;
                else
                    Radio2.Checked = true;

                //iPush广告
                XmlNodeList nodes3 = doc.SelectSingleNode("home_ad/ipush").ChildNodes;

                // The four children of home_ad/ipush hold the iPush images and links. Their popup
                // chance and title live in ipush_set.xml and are rendered by IpushSetBind.
                XmlElement el19 = (XmlElement)nodes3[0];
                imgIpush1.Src = el19.GetAttribute("src");
                imgIpush1.Alt = el19.GetAttribute("alt");
                txtIpushAlt1.Value = el19.GetAttribute("alt");
                txtIpushLink1.Value = el19.GetAttribute("url");

                XmlElement el20 = (XmlElement)nodes3[1];
                imgIpush2.Src = el20.GetAttribute("src");
                imgIpush2.Alt = el20.GetAttribute("alt");
                txtIpushAlt2.Value = el20.GetAttribute("alt");
                txtIpushLink2.Value = el20.GetAttribute("url");

                XmlElement el21 = (XmlElement)nodes3[2];
                imgIpush3.Src = el21.GetAttribute("src");
                imgIpush3.Alt = el21.GetAttribute("alt");
                txtIpushAlt3.Value = el21.GetAttribute("alt");
                txtIpushLink3.Value = el21.GetAttribute("url");

                XmlElement el22 = (XmlElement)nodes3[3];
                imgIpush4.Src = el22.GetAttribute("src");
                imgIpush4.Alt = el22.GetAttribute("alt");
                txtIpushAlt4.Value = el22.GetAttribute("alt");
                txtIpushLink4.Value = el22.GetAttribute("url");
                #endregion


                #region 加载goods_list(商品列表页面广告)
                // Reloading replaces the home document. Controls already set keep their values,
                // since they were copied, not bound.
                doc.Load(Server.MapPath(goodsListXmlPath));
                // goods_list_ad/right needs four children for the four goods-list slots.
                XmlNodeList nodes6 = doc.SelectSingleNode("goods_list_ad/right").ChildNodes;

                XmlElement el23 = (XmlElement)nodes6[0];
                imgGoodsListRight1.Src = el23.GetAttribute("src");
                imgGoodsListRight1.Alt = el23.GetAttribute("alt");
                txtGoodsListRightAlt1.Value = el23.GetAttribute("alt");
                txtGoodsListRightLink1.Value = el23.GetAttribute("url");

                XmlElement el24 = (XmlElement)nodes6[1];
                imgGoodsListRight2.Src = el24.GetAttribute("src");
                imgGoodsListRight2.Alt = el24.GetAttribute("alt");
                txtGoodsListRightAlt2.Value = el24.GetAttribute("alt");
                txtGoodsListRightLink2.Value = el24.GetAttribute("url");

                XmlElement el25 = (XmlElement)nodes6[2];
                imgGoodsListRight3.Src = el25.GetAttribute("src");
                imgGoodsListRight3.Alt = el25.GetAttribute("alt");
                txtGoodsListRightAlt3.Value = el25.GetAttribute("alt");
                txtGoodsListRightLink3.Value = el25.GetAttribute("url");

                XmlElement el26 = (XmlElement)nodes6[3];
                imgGoodsListRight4.Src = el26.GetAttribute("src");
                imgGoodsListRight4.Alt = el26.GetAttribute("alt");
                txtGoodsListRightAlt4.Value = el26.GetAttribute("alt");
                txtGoodsListRightLink4.Value = el26.GetAttribute("url");
                #endregion


                #region 加载promotion_goods_list(团购列表页面广告)
                // promotion_goods_list_ad/right needs three children, indices 0–2.
                doc.Load(Server.MapPath(promotionGoodsListXmlPath));
                XmlNodeList nodes7 = doc.SelectSingleNode("promotion_goods_list_ad/right").ChildNodes;

                XmlElement el27 = (XmlElement)nodes7[0];
                imgPromotionRight1.Src = el27.GetAttribute("src");
                imgPromotionRight1.Alt = el27.GetAttribute("alt");
                txtPromotionRightAlt1.Value = el27.GetAttribute("alt");
                txtPromotionRightLink1.Value = el27.GetAttribute("url");

                XmlElement el28 = (XmlElement)nodes7[1];
                imgPromotionRight2.Src = el28.GetAttribute("src");
                imgPromotionRight2.Alt = el28.GetAttribute("alt");
                txtPromotionRightAlt2.Value = el28.GetAttribute("alt");
                txtPromotionRightLink2.Value = el28.GetAttribute("url");

                XmlElement el29 = (XmlElement)nodes7[2];
                imgPromotionRight3.Src = el29.GetAttribute("src");
                imgPromotionRight3.Alt = el29.GetAttribute("alt");
                txtPromotionRightAlt3.Value = el29.GetAttribute("alt");
                txtPromotionRightLink3.Value = el29.GetAttribute("url");
                #endregion


                #region 加载page(内容页广告)
                // page.xml holds three single elements, top, bottom and bottom_freight, each read
                // with SelectSingleNode rather than by index.
                doc.Load(Server.MapPath(pageXmlPath));
                //页面顶端
                XmlElement el30 = (XmlElement)doc.SelectSingleNode("page_ad/top");
                imgPageTop.Src = el30.GetAttribute("src");
                imgPageTop.Alt = el30.GetAttribute("alt");
                txtPageTopAlt.Value = el30.GetAttribute("alt");
                txtPageTopLink.Value = el30.GetAttribute("url");
                //页面底端左侧
                XmlElement el31 = (XmlElement)doc.SelectSingleNode("page_ad/bottom");
                imgPageBottom.Src = el31.GetAttribute("src");
                imgPageBottom.Alt = el31.GetAttribute("alt");
                txtPageBottomAlt.Value = el31.GetAttribute("alt");
                txtPageBottomLink.Value = el31.GetAttribute("url");
                //页面底端右侧
                XmlElement el32 = (XmlElement)doc.SelectSingleNode("page_ad/bottom_freight");
                imgPageBottomFreight.Src = el32.GetAttribute("src");
                imgPageBottomFreight.Alt = el32.GetAttribute("alt");
                txtPageBottomFreightAlt.Value = el32.GetAttribute("alt");
                txtPageBottomFreightLink.Value = el32.GetAttribute("url");
                #endregion
            }
            catch { }
        }

        /// <summary>
        /// 自定义广告绑定
        /// </summary>
        protected StringBuilder CustomAdBind()
        {
            // Builds one table row per child of custom_ad. It emits no table element of its own,
            // so the surrounding markup must supply it. A failure partway returns the rows built
            // so far.
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(customXmlPath));
                // ChildNodes keeps document order, and the save handler rebuilds the list in
                // posted-row order, so rows and nodes line up one to one.
                XmlNodeList nodes = doc.SelectSingleNode("custom_ad").ChildNodes;

                for (int i = 0; i < nodes.Count; i++)
                {
                    // The cast throws on any non-element child. That jumps to the empty catch and
                    // ends the list at that point.
                    XmlElement el = (XmlElement)nodes[i];

                    //自定义广告
                    sb.AppendLine("<tr>");
                    sb.AppendLine("<td>自定义广告</td>");
                    // The preview shows the stored src at a fixed 380px width.
                    sb.AppendLine("<td><img id=\"img1\" src=\"" + el.GetAttribute("src") + "\" style=\"width: 380px;\" alt=\"" + el.GetAttribute("alt") + "\" /></td>");
                    sb.AppendLine("<td>");
                    sb.AppendLine("图片地址：" + el.GetAttribute("src") + "<br /><br />");
                    // Each row adds one file input named fileCustomAd. In the posted file
                    // collection these come after the 33 fixed-slot inputs, which is why saving
                    // starts at index 33.
                    sb.AppendLine("图片路径：<input name=\"fileCustomAd\" type=\"file\" class=\"file\" /><br /><br />");
                    sb.AppendLine("<span class=\"imgClass\">图片分辨率：72像素 格式：jpg,bmp,gif,png</span><br /><br />");
                    sb.AppendLine("图片描述：<input name=\"customAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + el.GetAttribute("alt") + "\" /><br /><br />");
                    // The hidden hdCustomAd carries the current src. On save it is either kept,
                    // when no new file is chosen, or used to find the old image to delete.
                    sb.AppendLine("链接地址：<input name=\"customAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + el.GetAttribute("url") + "\" /><input name=\"hdCustomAd\" type=\"hidden\" value=\"" + el.GetAttribute("src") + "\" />");
                    sb.AppendLine("</td>");
                    // Passes the row's index within its table to the client-side DelCustomAd,
                    // which works on the table in the browser. Nothing changes on the server until
                    // the form is submitted.
                    sb.AppendLine("<td><input id=\"Button1\" type=\"button\" class=\"formButton\" value=\"删除广告\" title=\"删除广告\" onclick=\"DelCustomAd(this.parentNode.parentNode.rowIndex);\" /></td>");
                    sb.AppendLine("</tr>");
                }
            }
            catch { }

            // Returned even on error, so the page renders with whatever rows were produced.
            return sb;
        }

        /// <summary>
        /// 更新广告设置
        /// </summary>
        protected void btnAdvertisingSubmit_Click(object sender, EventArgs e)
        {
            // Saves in a fixed order: home.xml (slides, fixed slots, iPush flag), ipush_set.xml,
            // home.xml again for the iPush images, then goods_list.xml, promotion_goods_list.xml,
            // page.xml and custom_advertising.xml. Each section saves its file before the next
            // loads, so a failure partway leaves the earlier files written.
            try
            {
                // Upload indices follow the order of file inputs in the posted form. An input with
                // nothing chosen still has an entry, with an empty FileName, which keeps every
                // index fixed.
                HttpFileCollection files = HttpContext.Current.Request.Files;

                #region 保存home(首页广告)
                // Reloads home.xml from disk instead of reusing bound data, so any node not
                // touched below keeps its stored attributes.
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(homeXmlPath));

                //轮播广告1
                XmlNodeList nodes = doc.SelectSingleNode("home_ad/slides").ChildNodes;

                //轮播广告1
                if (files[0].FileName != "")
                    files[0].SaveAs(Server.MapPath("/cn/advertising/HomeSlides1.jpg"));
                // src is always set to the fixed file name, whether or not a file came with this
                // post. A new upload overwrites the previous image at that name, so the XML entry
                // never changes between uploads.
                XmlElement el = (XmlElement)nodes[0];
                el.SetAttribute("src", "/cn/advertising/HomeSlides1.jpg");
                el.SetAttribute("alt", txtHomeSlidesAlt1.Value);
                el.SetAttribute("url", txtHomeSlidesLink1.Value);
                //轮播广告2
                if (files[1].FileName != "")
                    files[1].SaveAs(Server.MapPath("/cn/advertising/HomeSlides2.jpg"));
                XmlElement el2 = (XmlElement)nodes[1];
                el2.SetAttribute("src", "/cn/advertising/HomeSlides2.jpg");
                el2.SetAttribute("alt", txtHomeSlidesAlt2.Value);
                el2.SetAttribute("url", txtHomeSlidesLink2.Value);
                //轮播广告3
                if (files[2].FileName != "")
                    files[2].SaveAs(Server.MapPath("/cn/advertising/HomeSlides3.jpg"));
                XmlElement el3 = (XmlElement)nodes[2];
                el3.SetAttribute("src", "/cn/advertising/HomeSlides3.jpg");
                el3.SetAttribute("alt", txtHomeSlidesAlt3.Value);
                el3.SetAttribute("url", txtHomeSlidesLink3.Value);
                //轮播广告4
                if (files[3].FileName != "")
                    files[3].SaveAs(Server.MapPath("/cn/advertising/HomeSlides4.jpg"));
                XmlElement el4 = (XmlElement)nodes[3];
                el4.SetAttribute("src", "/cn/advertising/HomeSlides4.jpg");
                el4.SetAttribute("alt", txtHomeSlidesAlt4.Value);
                el4.SetAttribute("url", txtHomeSlidesLink4.Value);
                //轮播广告5
                if (files[4].FileName != "")
                    files[4].SaveAs(Server.MapPath("/cn/advertising/HomeSlides5.jpg"));
                XmlElement el5 = (XmlElement)nodes[4];
                el5.SetAttribute("src", "/cn/advertising/HomeSlides5.jpg");
                el5.SetAttribute("alt", txtHomeSlidesAlt5.Value);
                el5.SetAttribute("url", txtHomeSlidesLink5.Value);

                //底部大广告
                XmlElement el6 = (XmlElement)doc.SelectSingleNode("home_ad/slides_bottom");
                // Index 5 is the bottom banner, after the five slides at 0–4.
                if (files[5].FileName != "")
                    files[5].SaveAs(Server.MapPath("/cn/advertising/HomeSlidesFoot.jpg"));
                // As with the slides, src is always the fixed name HomeSlidesFoot.jpg.
                el6.SetAttribute("src", "/cn/advertising/HomeSlidesFoot.jpg");
                el6.SetAttribute("alt", txtHomeSlidesFootAlt.Value);
                el6.SetAttribute("url", txtHomeSlidesFootLink.Value);

                //轮播广告右侧
                XmlNodeList nodes5 = doc.SelectSingleNode("home_ad/slides_right").ChildNodes;
                //轮播广告右侧1
                if (files[6].FileName != "")
                    files[6].SaveAs(Server.MapPath("/cn/advertising/HomeSlidesRight1.jpg"));
                // Indices 6–8 map to the three right-hand slides.
                XmlElement el9 = (XmlElement)nodes5[0];
                el9.SetAttribute("src", "/cn/advertising/HomeSlidesRight1.jpg");
                el9.SetAttribute("alt", txtHomeSlidesRightAlt1.Value);
                el9.SetAttribute("url", txtHomeSlidesRightLink1.Value);
                //轮播广告右侧2
                if (files[7].FileName != "")
                    files[7].SaveAs(Server.MapPath("/cn/advertising/HomeSlidesRight2.jpg"));
                XmlElement el10 = (XmlElement)nodes5[1];
                el10.SetAttribute("src", "/cn/advertising/HomeSlidesRight2.jpg");
                el10.SetAttribute("alt", txtHomeSlidesRightAlt2.Value);
                el10.SetAttribute("url", txtHomeSlidesRightLink2.Value);
                //轮播广告右侧3
                if (files[8].FileName != "")
                    files[8].SaveAs(Server.MapPath("/cn/advertising/HomeSlidesRight3.jpg"));
                XmlElement el11 = (XmlElement)nodes5[2];
                el11.SetAttribute("src", "/cn/advertising/HomeSlidesRight3.jpg");
                el11.SetAttribute("alt", txtHomeSlidesRightAlt3.Value);
                el11.SetAttribute("url", txtHomeSlidesRightLink3.Value);

                //分类右侧广告
                XmlNodeList nodes1 = doc.SelectSingleNode("home_ad/category_right").ChildNodes;
                // Index 9 is the category-right image. Only the first child of category_right is
                // updated.
                if (files[9].FileName != "")
                    files[9].SaveAs(Server.MapPath("/cn/advertising/HomeCategoryRight.jpg"));

                // Only child 0 is written; any others stay as loaded.
                XmlElement el7 = (XmlElement)nodes1[0];
                el7.SetAttribute("src", "/cn/advertising/HomeCategoryRight.jpg");
                el7.SetAttribute("alt", txtHomeCategoryRightAlt.Value);
                el7.SetAttribute("url", txtHomeCategoryRightLink.Value);

                //新品左侧广告
                XmlNodeList nodes4 = doc.SelectSingleNode("home_ad/new/left").ChildNodes;
                // Indices 10–11 are the two new-items left images.
                if (files[10].FileName != "")
                    files[10].SaveAs(Server.MapPath("/cn/advertising/HomeNewLeft1.jpg"));
                XmlElement el12 = (XmlElement)nodes4[0];
                el12.SetAttribute("src", "/cn/advertising/HomeNewLeft1.jpg");
                el12.SetAttribute("alt", txtHomeNewLeftAlt1.Value);
                el12.SetAttribute("url", txtHomeNewLeftLink1.Value);

                if (files[11].FileName != "")
                    files[11].SaveAs(Server.MapPath("/cn/advertising/HomeNewLeft2.jpg"));
                XmlElement el13 = (XmlElement)nodes4[1];
                el13.SetAttribute("src", "/cn/advertising/HomeNewLeft2.jpg");
                el13.SetAttribute("alt", txtHomeNewLeftAlt2.Value);
                el13.SetAttribute("url", txtHomeNewLeftLink2.Value);

                //新品右侧广告
                XmlNodeList nodes8 = doc.SelectSingleNode("home_ad/new/right").ChildNodes;
                // Indices 12–13 are the two new-items right images.
                if (files[12].FileName != "")
                    files[12].SaveAs(Server.MapPath("/cn/advertising/HomeNewRight1.jpg"));
                XmlElement el16 = (XmlElement)nodes8[0];
                el16.SetAttribute("src", "/cn/advertising/HomeNewRight1.jpg");
                el16.SetAttribute("alt", txtHomeNewRightAlt1.Value);
                el16.SetAttribute("url", txtHomeNewRightLink1.Value);

                if (files[13].FileName != "")
                    files[13].SaveAs(Server.MapPath("/cn/advertising/HomeNewRight2.jpg"));
                XmlElement el17 = (XmlElement)nodes8[1];
                el17.SetAttribute("src", "/cn/advertising/HomeNewRight2.jpg");
                el17.SetAttribute("alt", txtHomeNewRightAlt2.Value);
                el17.SetAttribute("url", txtHomeNewRightLink2.Value);

                //分类广告4个
                XmlNodeList nodes2 = doc.SelectSingleNode("home_ad/category_ad").ChildNodes;
                // Indices 14–17 are the four category images, written to category_ad children 0–3.
                if (files[14].FileName != "")
                    files[14].SaveAs(Server.MapPath("/cn/advertising/HomeCategory1.jpg"));
                XmlElement el18 = (XmlElement)nodes2[0];
                el18.SetAttribute("src", "/cn/advertising/HomeCategory1.jpg");
                el18.SetAttribute("alt", txtHomeCategoryAlt1.Value);
                el18.SetAttribute("url", txtHomeCategoryLink1.Value);

                if (files[15].FileName != "")
                    files[15].SaveAs(Server.MapPath("/cn/advertising/HomeCategory2.jpg"));
                XmlElement el19 = (XmlElement)nodes2[1];
                el19.SetAttribute("src", "/cn/advertising/HomeCategory2.jpg");
                el19.SetAttribute("alt", txtHomeCategoryAlt2.Value);
                el19.SetAttribute("url", txtHomeCategoryLink2.Value);

                if (files[16].FileName != "")
                    files[16].SaveAs(Server.MapPath("/cn/advertising/HomeCategory3.jpg"));
                XmlElement el20 = (XmlElement)nodes2[2];
                el20.SetAttribute("src", "/cn/advertising/HomeCategory3.jpg");
                el20.SetAttribute("alt", txtHomeCategoryAlt3.Value);
                el20.SetAttribute("url", txtHomeCategoryLink3.Value);

                if (files[17].FileName != "")
                    files[17].SaveAs(Server.MapPath("/cn/advertising/HomeCategory4.jpg"));
                XmlElement el21 = (XmlElement)nodes2[3];
                el21.SetAttribute("src", "/cn/advertising/HomeCategory4.jpg");
                el21.SetAttribute("alt", txtHomeCategoryAlt4.Value);
                el21.SetAttribute("url", txtHomeCategoryLink4.Value);

                //中间广告
                XmlElement el22 = (XmlElement)doc.SelectSingleNode("home_ad/middle");
                // Index 18 is the middle banner.
                if (files[18].FileName != "")
                    files[18].SaveAs(Server.MapPath("/cn/advertising/HomeCategoryMiddle.jpg"));

                // The middle banner is single, so src is set on the element itself.
                el22.SetAttribute("src", "/cn/advertising/HomeCategoryMiddle.jpg");
                el22.SetAttribute("alt", txtHomeCategoryMiddleAlt.Value);
                el22.SetAttribute("url", txtHomeCategoryMiddleLink.Value);

                //iPush广告
                XmlElement el23 = (XmlElement)doc.SelectSingleNode("home_ad/ipush");
                // If neither radio is checked, enable keeps its loaded value.
                if (Radio1.Checked)
                    el23.SetAttribute("enable", "true");
                else if (Radio2.Checked)
                    el23.SetAttribute("enable", "false");

                // home.xml is saved here, before doc is reused. The iPush-image section later
                // reloads this saved version, so the enable flag and slot changes above carry
                // through.
                doc.Save(Server.MapPath(homeXmlPath));
                #endregion


                #region 保存iPush_set(iPush弹出机率)
                // Loading replaces the home document held in doc; everything from it is already on
                // disk.
                doc.Load(Server.MapPath(ipushXmlPath));

                // Nodes are visited in the same child order that IpushSetBind used to emit the
                // rows.
                XmlNodeList nodes9 = doc.SelectSingleNode("set").ChildNodes;
                // Request.Form joins repeated values with commas, and Split recovers them.
                // Example: rows posting 10, 25 and 5 give "10,25,5", which becomes
                // ["10","25","5"]. The digit-only input filter keeps commas out of these values.
                ArrayList al = ArrayList.Adapter(Request.Form["ipushAd"].Split(','));
                // Titles use GetValues instead of splitting, so a title that contains a comma
                // still lands in one entry.
                ArrayList al2 = ArrayList.Adapter(Request.Form.GetValues("ipushAdTitle"));
                // Node i pairs with posted value i. Fewer posted values than nodes makes al[i]
                // throw, which reaches the outer catch and shows the failure alert after home.xml
                // has already been saved.
                for (int i = 0; i < nodes9.Count; i++)
                {
                    XmlElement el24 = nodes9[i] as XmlElement;
                    el24.SetAttribute("chance", al[i].ToString());
                    el24.SetAttribute("ad_title", al2[i].ToString());
                }

                // ipush_set.xml is written before the home file is reopened for the iPush images.
                doc.Save(Server.MapPath(ipushXmlPath));
                #endregion


                #region 保存iPush(iPush广告)
                // Starts from the home.xml saved just above, so only the ipush children change in
                // this pass.
                doc.Load(Server.MapPath(homeXmlPath));

                // Indices 19–22 map to the four iPush children, in the same order AdvertisingBind
                // used for imgIpush1–4.
                XmlNodeList nodes3 = doc.SelectSingleNode("home_ad/ipush").ChildNodes;

                // Same pattern as the other fixed slots: a new file is saved only if one was
                // chosen, but src is always the fixed ipushN.jpg.
                if (files[19].FileName != "")
                    files[19].SaveAs(Server.MapPath("/cn/advertising/ipush1.jpg"));
                XmlElement el25 = (XmlElement)nodes3[0];
                el25.SetAttribute("src", "/cn/advertising/ipush1.jpg");
                el25.SetAttribute("alt", txtIpushAlt1.Value);
                el25.SetAttribute("url", txtIpushLink1.Value);

                if (files[20].FileName != "")
                    files[20].SaveAs(Server.MapPath("/cn/advertising/ipush2.jpg"));
                XmlElement el26 = (XmlElement)nodes3[1];
                el26.SetAttribute("src", "/cn/advertising/ipush2.jpg");
                el26.SetAttribute("alt", txtIpushAlt2.Value);
                el26.SetAttribute("url", txtIpushLink2.Value);

                if (files[21].FileName != "")
                    files[21].SaveAs(Server.MapPath("/cn/advertising/ipush3.jpg"));
                XmlElement el27 = (XmlElement)nodes3[2];
                el27.SetAttribute("src", "/cn/advertising/ipush3.jpg");
                el27.SetAttribute("alt", txtIpushAlt3.Value);
                el27.SetAttribute("url", txtIpushLink3.Value);

                if (files[22].FileName != "")
                    files[22].SaveAs(Server.MapPath("/cn/advertising/ipush4.jpg"));
                XmlElement el28 = (XmlElement)nodes3[3];
                el28.SetAttribute("src", "/cn/advertising/ipush4.jpg");
                el28.SetAttribute("alt", txtIpushAlt4.Value);
                el28.SetAttribute("url", txtIpushLink4.Value);

                // Second save of home.xml, now with the iPush images and links included.
                doc.Save(Server.MapPath(homeXmlPath));
                #endregion


                #region 保存goods_list(商品列表页面广告)
                // Indices 23–26 map to the four goods-list children.
                doc.Load(Server.MapPath(goodsListXmlPath));
                XmlNodeList nodes6 = doc.SelectSingleNode("goods_list_ad/right").ChildNodes;

                // Only a non-empty FileName writes the image; the src attribute below is set
                // either way.
                if (files[23].FileName != "")
                    files[23].SaveAs(Server.MapPath("/cn/advertising/GoodsListRight1.jpg"));
                XmlElement el29 = (XmlElement)nodes6[0];
                el29.SetAttribute("src", "/cn/advertising/GoodsListRight1.jpg");
                el29.SetAttribute("alt", txtGoodsListRightAlt1.Value);
                el29.SetAttribute("url", txtGoodsListRightLink1.Value);

                if (files[24].FileName != "")
                    files[24].SaveAs(Server.MapPath("/cn/advertising/GoodsListRight2.jpg"));
                XmlElement el30 = (XmlElement)nodes6[1];
                el30.SetAttribute("src", "/cn/advertising/GoodsListRight2.jpg");
                el30.SetAttribute("alt", txtGoodsListRightAlt2.Value);
                el30.SetAttribute("url", txtGoodsListRightLink2.Value);

                if (files[25].FileName != "")
                    files[25].SaveAs(Server.MapPath("/cn/advertising/GoodsListRight3.jpg"));
                XmlElement el31 = (XmlElement)nodes6[2];
                el31.SetAttribute("src", "/cn/advertising/GoodsListRight3.jpg");
                el31.SetAttribute("alt", txtGoodsListRightAlt3.Value);
                el31.SetAttribute("url", txtGoodsListRightLink3.Value);

                if (files[26].FileName != "")
                    files[26].SaveAs(Server.MapPath("/cn/advertising/GoodsListRight4.jpg"));
                XmlElement el32 = (XmlElement)nodes6[3];
                el32.SetAttribute("src", "/cn/advertising/GoodsListRight4.jpg");
                el32.SetAttribute("alt", txtGoodsListRightAlt4.Value);
                el32.SetAttribute("url", txtGoodsListRightLink4.Value);

                // goods_list.xml is complete and written.
                doc.Save(Server.MapPath(goodsListXmlPath));
                #endregion


                #region 保存promotion_goods_list(团购列表页面广告)
                // Indices 27–29 map to the three promotion-list children.
                doc.Load(Server.MapPath(promotionGoodsListXmlPath));
                XmlNodeList nodes7 = doc.SelectSingleNode("promotion_goods_list_ad/right").ChildNodes;

                // Each element is fetched before its upload is handled. The order makes no
                // difference, since the file and the XML are separate.
                XmlElement el33 = (XmlElement)nodes7[0];
                if (files[27].FileName != "")
                    files[27].SaveAs(Server.MapPath("/cn/advertising/PromotionGoodsListRight1.jpg"));
                el33.SetAttribute("src", "/cn/advertising/PromotionGoodsListRight1.jpg");
                el33.SetAttribute("alt", txtPromotionRightAlt1.Value);
                el33.SetAttribute("url", txtPromotionRightLink1.Value);

                XmlElement el34 = (XmlElement)nodes7[1];
                if (files[28].FileName != "")
                    files[28].SaveAs(Server.MapPath("/cn/advertising/PromotionGoodsListRight2.jpg"));
                el34.SetAttribute("src", "/cn/advertising/PromotionGoodsListRight2.jpg");
                el34.SetAttribute("alt", txtPromotionRightAlt2.Value);
                el34.SetAttribute("url", txtPromotionRightLink2.Value);

                XmlElement el35 = (XmlElement)nodes7[2];
                if (files[29].FileName != "")
                    files[29].SaveAs(Server.MapPath("/cn/advertising/PromotionGoodsListRight3.jpg"));
                el35.SetAttribute("src", "/cn/advertising/PromotionGoodsListRight3.jpg");
                el35.SetAttribute("alt", txtPromotionRightAlt3.Value);
                el35.SetAttribute("url", txtPromotionRightLink3.Value);

                // promotion_goods_list.xml is complete and written.
                doc.Save(Server.MapPath(promotionGoodsListXmlPath));
                #endregion


                #region 保存page(内容页广告)
                // Indices 30–32 map to page top, bottom and bottom_freight; 32 is the last
                // fixed-slot index.
                doc.Load(Server.MapPath(pageXmlPath));
                //页面顶端
                XmlElement el36 = (XmlElement)doc.SelectSingleNode("page_ad/top");
                // Page images follow the fixed-name rule used by the other slots.
                if (files[30].FileName != "")
                    files[30].SaveAs(Server.MapPath("/cn/advertising/PageTop.jpg"));
                el36.SetAttribute("src", "/cn/advertising/PageTop.jpg");
                el36.SetAttribute("alt", txtPageTopAlt.Value);
                el36.SetAttribute("url", txtPageTopLink.Value);

                //页面底端左侧
                XmlElement el37 = (XmlElement)doc.SelectSingleNode("page_ad/bottom");
                if (files[31].FileName != "")
                    files[31].SaveAs(Server.MapPath("/cn/advertising/PageBottom.jpg"));
                el37.SetAttribute("src", "/cn/advertising/PageBottom.jpg");
                el37.SetAttribute("alt", txtPageBottomAlt.Value);
                el37.SetAttribute("url", txtPageBottomLink.Value);

                //页面底端右侧
                XmlElement el38 = (XmlElement)doc.SelectSingleNode("page_ad/bottom_freight");
                if (files[32].FileName != "")
                    files[32].SaveAs(Server.MapPath("/cn/advertising/PageBottomFreight.jpg"));
                el38.SetAttribute("src", "/cn/advertising/PageBottomFreight.jpg");
                el38.SetAttribute("alt", txtPageBottomFreightAlt.Value);
                el38.SetAttribute("url", txtPageBottomFreightLink.Value);

                // page.xml is written before the custom-ad section begins.
                doc.Save(Server.MapPath(pageXmlPath));
                #endregion


                #region 保存custom_advertising(自定义广告)
                // The custom list is rebuilt from the posted rows, not edited node by node. Rows
                // removed in the browser simply aren't reposted, so they drop out.
                doc.Load(Server.MapPath(customXmlPath));
                // custom_ad must exist, or the method below throws and the failure alert runs.
                XmlElement adParentNode = (XmlElement)doc.SelectSingleNode("custom_ad");
                //判断HttpFileCollection的值是否>33是否有要上传的自定义广告
                if (files.Count > 33)
                {
                    // These arrays hold one entry per posted custom row, in row order. Example: 35
                    // uploads mean two rows, so each array is read at indices 0 and 1.
                    string[] hdCustomAd = Request.Form.GetValues("hdCustomAd");
                    string[] customAdAlt = Request.Form.GetValues("customAdAlt");
                    string[] customAdUrl = Request.Form.GetValues("customAdUrl");
                    adParentNode.RemoveAll();//清空custom_ad标签下全部节点后再保存，再用循环生成各个节点
                    //从HttpFileCollection第33位开始遍历自定义广告的上传文件
                    for (int i = 33; i < files.Count; i++)
                    {
                        // j turns the upload index into a row index: i = 33 gives j = 0, and i =
                        // 34 gives j = 1.
                        int j = i - 33;
                        // Ends up either as a newly generated path or as the src carried in
                        // hdCustomAd.
                        string filePath = "";
                        //判断文件是否有选，有选中的话先生成新的文件地址，否则用原来的
                        if (files[i].FileName != "")
                        {
                            // The name is a timestamp with six fractional-second digits. The 100
                            // ms sleep at the end of each pass stops two rows in the same request
                            // from getting the same name.
                            filePath = "/cn/advertising/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                            // The new image is saved before the old one is removed. The old file
                            // named in hdCustomAd is deleted only if that value is not "0" and its
                            // mapped parent directory equals the mapped /cn/advertising folder,
                            // compared case-insensitively after trimming the trailing separator.
                            files[i].SaveAs(Server.MapPath(filePath));
                            //最后需要删除原来的图片文件(首行有=0的判断)
                            if (hdCustomAd.GetValue(j).ToString() != "0" && string.Equals(Path.GetDirectoryName(Server.MapPath(hdCustomAd.GetValue(j).ToString())), Server.MapPath("/cn/advertising/").TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                                File.Delete(Server.MapPath(hdCustomAd.GetValue(j).ToString()));
                        }
                        else//否则使用已有的图片文件地址
                            filePath = hdCustomAd.GetValue(j).ToString();

                        // A fresh ad element per row, holding the chosen src and the posted alt
                        // and url.
                        XmlElement ad = doc.CreateElement("ad");
                        ad.SetAttribute("src", filePath);
                        ad.SetAttribute("alt", customAdAlt.GetValue(j).ToString());
                        ad.SetAttribute("url", customAdUrl.GetValue(j).ToString());
                        // Appended in row order, which is the order CustomAdBind will list them on
                        // the next load.
                        adParentNode.AppendChild(ad);

                        //为了确保生成不同文件名所以稍等100ms
                        Thread.Sleep(100);
                    }
                }
                else
                    adParentNode.RemoveAll();//清空custom_ad标签下全部节点

                // Written in both branches, so the custom list is replaced even when it is
                // cleared.
                doc.Save(Server.MapPath(customXmlPath));
                #endregion


                // On success it alerts, then navigates to the page again. That request is a fresh
                // GET, so AdvertisingBind rereads every file just written.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"advertising_set.aspx\";</script>");
            }
            catch (Exception)
            {
                // Only the alert is shown. Files saved by earlier sections stay as written, and
                // uploads already stored stay on disk.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
            }
        }

        #region 压缩ViewState并存入__MSPVSTATE隐藏域
        /// <summary>
        /// Replaces the default view-state storage: the state goes into the hidden field
        /// __MSPVSTATE, so LoadPageStateFromPersistenceMedium must read that same field.
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            // The first argument turns on MAC checking, and ViewStateCompression.MacKey is the key
            // modifier. The load override must build its formatter the same way or deserialization
            // fails.
            LosFormatter formatter = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);

            System.IO.StringWriter writer = new System.IO.StringWriter();

            // LosFormatter writes its output to the writer as base64 text.
            formatter.Serialize(writer, pViewState);

            string viewStateString = writer.ToString();

            // Decoded back to raw bytes so they can go through ViewStateCompression.Compress.
            byte[] bytes = Convert.FromBase64String(viewStateString);

            //压缩ViewState
            bytes = Old_App_Code.ViewStateCompression.Compress(bytes);

            // Re-encoded so the result can travel in a hidden form field.
            string compressedState = Convert.ToBase64String(bytes);

            // Registered as a hidden input, so it posts back with the form that contains the
            // fields read on submit.
            ClientScript.RegisterHiddenField("__MSPVSTATE", compressedState);
        }

        /// <summary>
        /// Runs on postback and undoes the save steps in reverse order: base64 decode, DeCompress,
        /// base64 encode, then LosFormatter.Deserialize.
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            //解压ViewState
            string viewState = Request.Form.Get("__MSPVSTATE");

            // If the field is absent from the post, the value is null and FromBase64String throws.
            byte[] bytes = Convert.FromBase64String(viewState);

            // Must be the inverse of the Compress call used when saving, or the bytes passed on
            // are not a valid LosFormatter payload.
            bytes = Old_App_Code.ViewStateCompression.DeCompress(bytes);

            // Same MAC flag and key modifier as the save side, so the signature written there can
            // be checked here.
            LosFormatter formatter = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);

            // Deserialize takes a base64 string, hence the re-encode of the decompressed bytes.
            return formatter.Deserialize(Convert.ToBase64String(bytes));
        }
        #endregion
    }
}
