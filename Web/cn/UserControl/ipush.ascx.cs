/*
 * Builds one HTML fragment for a set of bottom-right floating ad pop-ups from two XML files. The
 * markup is produced only when the home file's `home_ad/ipush` element has `enable="true"`. The
 * fragment holds an inline script that fills an array `da` from `ipush_set.xml`, three script
 * includes, and seven pop-up panels (`floatad-winpop1` to `floatad-winpop7`). Each panel lists the
 * same ipush child ads twice, once as hover tabs and once as image blocks, numbered from 1 in
 * document order. Panels 2, 5, 6 and 7 also take a heading from `ipush_set.xml` by position.
 * `Page_Load` does nothing, so output exists only when `IpushBind` is called, and any exception
 * yields whatever markup was built before it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Text;

namespace Web.cn.UserControl
{
    public class ipush : System.Web.UI.UserControl
    {
        /// <summary>
        /// App-relative path resolved with `Server.MapPath`. The file must have a root `home_ad`
        /// with an `ipush` child, whose `enable` and `count` attributes and whose element children
        /// (`url`, `src`, `alt`) drive all seven panels.
        /// </summary>
        protected string xmlPath = "/cn/xml/home.xml";
        /// <summary>
        /// App-relative path to a file whose root `set` has element children. Each child gives
        /// `title` and `chance` for the script array, and children at positions 1, 4, 5 and 6 also
        /// supply `ad_title` headings.
        /// </summary>
        protected string ipushXmlPath = "/cn/xml/ipush_set.xml";

        /// <summary>
        /// Left empty: nothing is bound or rendered at load time; the markup comes only from
        /// `IpushBind`.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the builder rather than a string. It is empty when the feature is off, and it
        /// holds the complete fragment only when every step below succeeds. Both XML files are
        /// loaded again on each call; nothing is cached in fields.
        /// </summary>
        protected StringBuilder IpushBind()
        {
            StringBuilder strBui = new StringBuilder();
            // The empty catch swallows every exception, such as a missing file, a missing element,
            // a non-numeric attribute or a too-short `set` list. The method then returns the
            // partly filled builder, so a failure midway can emit unclosed tags and no error.
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(Server.MapPath(xmlPath));
                // The path is relative to the document node, so it only matches when the root
                // element is named `home_ad`. If it matches nothing, the cast gives null and the
                // next line throws, which the catch turns into an empty result.
                XmlElement xe = (XmlElement)xml.SelectSingleNode("home_ad/ipush");
                // Plain string comparison: only the exact lowercase value `true` enables output. A
                // missing attribute gives an empty string, and `True` also leaves the builder
                // empty.
                if (xe.GetAttribute("enable")== "true")
                {
                    XmlDocument xmlIpush = new XmlDocument();
                    xmlIpush.Load(Server.MapPath(ipushXmlPath));
                    // `ChildNodes` includes comment nodes as well as elements. A comment in `set`
                    // makes the `as XmlElement` below give null and the loop throw.
                    XmlNodeList xnlist_Ipush = xmlIpush.SelectSingleNode("set").ChildNodes;
                    // Opens the inline script. `mbsgg` is a constructor storing a url and a
                    // chance, and `da` is the array the loop fills.
                    strBui.AppendLine("<script type=\"text/javascript\">function mbsgg(url, chance) { this.url = url; this.chance = chance;} var da, dalen, chance_limit, random_sel_num; da = new Array(); ");
                    // One array entry per `set` child, indexed from 0 in document order. For
                    // example, a first child with `title="a.htm"` and `chance="30"` emits `da[0] =
                    // new mbsgg("a.htm", 30);`.
                    for (int i = 0; i < xnlist_Ipush.Count; i++)
                    {
                        XmlElement x = xnlist_Ipush[i] as XmlElement;
                        // `chance` must parse as a 32-bit integer. An empty or non-numeric value
                        // throws, which ends the whole method through the catch.
                        int chance = Convert.ToInt32(x.GetAttribute("chance"));
                        // The `title` attribute is what becomes the `url` field of each array
                        // entry.
                        strBui.AppendLine("da["+i+"] = new mbsgg(\"" + x.GetAttribute("title") + "\", "+chance+");");
                    }
                    // Closes the inline script after the array is complete, so `da.length` counts
                    // every entry written above.
                    strBui.AppendLine("var dalen = da.length; </script>");
                    // `TemplateCssLoad` supplies a path prefix to which `ad/...` is appended. A
                    // new `TemplateLoad` is created for each use here and below, so every include
                    // and close icon is built from a fresh call.
                    strBui.AppendLine("<script language=\"javascript\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/jquery.autocomplete.mini.js\" type=\"text/javascript\"></script>");
                    strBui.AppendLine("<script language=\"javascript\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/jquery.lazyload.mini.js\" type=\"text/javascript\"></script>");
                    strBui.AppendLine("<script language=\"javascript\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/ad.js\" type=\"text/javascript\"></script>");
                    // Panel 1 starts with height 0 and overflow hidden, so it is invisible until
                    // something changes its height. The underscore-prefixed declarations and
                    // `expression()` are only read by old Internet Explorer and pin the box to the
                    // viewport bottom there.
                    strBui.AppendLine("<div style=\"z-index: 9999; height: 0; right: 0; bottom: 0; overflow: hidden; position: fixed;_position: absolute; _margin-top: expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\" title=\"粉色\" id=\"floatad-winpop1\">");
                    // Every close button calls `tips_pop()` and every tab calls `setTab(...)`. The
                    // inline script block above defines neither name.
                    strBui.AppendLine("<span onclick=\"tips_pop()\" class=\"close1\"><img height=\"13\" width=\"13\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" alt=\"关闭\" title=\"关闭\" /></span>");
                    strBui.AppendLine("<a class=\"tit\" href=\"#\"></a>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder1\">");
                    strBui.AppendLine("<div class=\"floatad-setTab-area1\">");
                    strBui.AppendLine("<div class=\"floatad-setTabCon1\">");
                    // The same child list is walked twice per panel, 14 times in all. The direct
                    // `(XmlElement)` cast in each loop throws on any non-element child, such as a
                    // comment inside `ipush`.
                    XmlNodeList xnlist_IPushHome = xe.ChildNodes;
                    // A 1-based counter, reset before every loop, so the Nth tab and the Nth image
                    // block of a panel share the number N.
                    int OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        // Panel 1 puts its image blocks (`con_one_N`) before its tab menu. Panels
                        // 2, 4, 5, 6 and 7 emit the menu first.
                        strBui.AppendLine("<div id=\"con_one_" + OrderBy1 + "\">");
                        strBui.AppendLine("<a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\"><img src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu1\">");
                    strBui.AppendLine("<ul>");
                    // Reset so the tab ids `one1`, `one2`, … line up with `con_one_1`,
                    // `con_one_2`, … written above.
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        // Example: with three ad children and `count="3"`, the first tab gets
                        // `setTab('one',1,3)` and id `one1`. The third argument comes from the
                        // `count` attribute, not from the number of children, and a non-numeric
                        // `count` throws.
                        strBui.AppendLine("<li style=\"margin-left: 3px;\" onmouseover=\"setTab('one'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\" class=\"hover\" id=\"one" + OrderBy1 + "\"><a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</ul>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    // Panel 2 has the same height-0 fixed positioning, with its styling inline.
                    // Its tabs use the prefix `two`.
                    strBui.AppendLine("<div id=\"floatad-winpop2\" title=\"黑色\" style=\"z-index: 9999; position: fixed; _position: absolute;bottom: 0px; background: #101010; height: 0px; overflow: hidden; right: 0px; margin-top: 0px; _margin-top: expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\">");
                    strBui.AppendLine("<span class=\"close2\" onclick=\"tips_pop()\"><img width=\"13\" height=\"13\" align=\"absMiddle\" title=\"关闭\" alt=\"关闭\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" /></span>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder2\">");
                    // Heading from the second `set` child (index 1). If there is no element there,
                    // the lookup yields null and the call throws.
                    strBui.AppendLine("<div class=\"adtitle\">" + (xnlist_Ipush[1] as XmlElement).GetAttribute("ad_title") + "</div>");
                    strBui.AppendLine("<div class=\"floatad-setTab-area2\">");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu2\">");
                    strBui.AppendLine("<ul>");
                    // Panel 2's tab menu comes before its image blocks, the reverse of panel 1.
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<li id=\"two" + OrderBy1 + "\" class=\"hover\" onmouseover=\"setTab('two'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\"><a rel=\"nofollow\" target=\"_blank\" href=\"" + xn.GetAttribute("url") + "\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</ul>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabCon2\">");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<div id=\"con_two_" + OrderBy1 + "\">");
                        strBui.AppendLine("<a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\"><img src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad_line\">&nbsp;</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    // Panel 3 follows panel 1's layout, image blocks then menu, with the prefix
                    // `three`.
                    strBui.AppendLine("<div style=\"z-index: 9999; height: 0; right: 0; bottom: 0; overflow: hidden; position: fixed;_position: absolute; _margin-top: expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\" title=\"红色经典\" id=\"floatad-winpop3\">");
                    strBui.AppendLine("<span onclick=\"tips_pop()\" class=\"close3\"><img height=\"13\" width=\"13\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" alt=\"关闭\" title=\"关闭\" /></span>");
                    strBui.AppendLine("<a class=\"tit\" target=\"_blank\" href=\"#\">&nbsp;</a>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder3\">");
                    strBui.AppendLine("<div class=\"floatad-setTab-area3\">");
                    strBui.AppendLine("<div class=\"floatad-setTabCon3\">");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<div id=\"con_three_" + OrderBy1 + "\">");
                        // Panels 3 and 4 force every image to 324×202. Panels 1, 2 and 6 leave the
                        // size to the image itself.
                        strBui.AppendLine("<a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\"><img height=\"202\" width=\"324\" src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu3\">");
                    strBui.AppendLine("<ul>");
                    // Reset so panel 3's tab ids `threeN` match its `con_three_N` blocks.
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<li style=\"margin-left: 3px;\" onmouseover=\"setTab('three'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\" class=\"hover\" id=\"three" + OrderBy1 + "\"><a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }

                    strBui.AppendLine("</ul>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");

                    // Panel 4 uses the prefix `four`, with the menu first and then the images.
                    strBui.AppendLine("<div style=\"z-index: 9999; height: 0; right: 0; bottom: 0; overflow: hidden; position: fixed;_position: absolute; _margin-top: expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\" title=\"蓝色\" id=\"floatad-winpop4\">");
                    strBui.AppendLine("<span class=\"close4\" onclick=\"tips_pop()\"><img height=\"13\" width=\"13\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" alt=\"关闭\" /></span>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder4\">");
                    strBui.AppendLine("<div class=\"floatad-setTab-area4\">");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu4\">");
                    strBui.AppendLine("<ul>");
                    // Tab numbering restarts at 1 for panel 4.
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<li onmouseover=\"setTab('four'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\" class=\"hover\" id=\"four" + OrderBy1 + "\"><a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</ul>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabCon4\">");
                    // An empty `imgtop` div precedes panel 4's image blocks and takes no ad data.
                    strBui.AppendLine("<div class=\"imgtop\"></div>");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<div id=\"con_four_" + OrderBy1 + "\">");
                        strBui.AppendLine("<a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\"><img height=\"202\" width=\"324\" src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");

                    // Panel 5 uses the prefix `five`. It has a heading but no `floatad_line`
                    // divider.
                    strBui.AppendLine("<div style=\"z-index:9999;height:0;right:0;bottom:0;overflow:hidden;position:fixed;_position:absolute;_margin-top:expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\" title=\"灰色\" id=\"floatad-winpop5\">");
                    strBui.AppendLine("<span class=\"close5\" onclick=\"tips_pop()\"><img height=\"13\" width=\"13\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" alt=\"关闭\" title=\"关闭\" /></span>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder5\">");
                    // Heading from the fifth `set` child (index 4).
                    strBui.AppendLine("<div class=\"cl_style\">" + (xnlist_Ipush[4] as XmlElement).GetAttribute("ad_title") + "</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu5\">");
                    strBui.AppendLine("<ul>");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<li onmouseover=\"setTab('five'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\" class=\"hover\" id=\"five" + OrderBy1 + "\"><a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</ul>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad-setTab-area5\">");
                    strBui.AppendLine("<div class=\"floatad-setTabCon5\">");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<div id=\"con_five_" + OrderBy1 + "\">");
                        // Panel 5 forces images to 401×228.
                        strBui.AppendLine("<a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\"><img height=\"228\" width=\"401\" src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    // Panel 6 uses the prefix `six` and adds a `floatad_line` divider after its
                    // image area.
                    strBui.AppendLine("<div style=\"z-index: 9999; height: 0; right: 0; bottom: 0; overflow: hidden; position: fixed;_position: absolute; _margin-top: expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\" title=\"绿色\" id=\"floatad-winpop6\">");
                    strBui.AppendLine("<span class=\"close6\" onclick=\"tips_pop()\"><img height=\"13\" width=\"13\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" alt=\"关闭\" title=\"关闭\" /></span>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder6\">");
                    // Heading from the sixth `set` child (index 5).
                    strBui.AppendLine("<div class=\"cl_style6\">" + (xnlist_Ipush[5] as XmlElement).GetAttribute("ad_title") + "</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu6\">");
                    strBui.AppendLine("<ul>");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<li onmouseover=\"setTab('six'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\" class=\"hover\" id=\"six" + OrderBy1 + "\"><a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</ul>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad-setTab-area6\">");
                    strBui.AppendLine("<div class=\"floatad-setTabCon6\">");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<div id=\"con_six_" + OrderBy1 + "\">");
                        strBui.AppendLine("<a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\" rel=\"nofollow\"><img src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad_line\">&nbsp;</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    // Panel 7 uses the prefix `seven`. Its close button reuses the class `close5`
                    // rather than a seventh class.
                    strBui.AppendLine("<div style=\"z-index: 9999; height: 0; right: 0; bottom: 0; overflow: hidden; position: fixed;_position: absolute; _margin-top: expression(document.documentElement.clientHeight-this.style.pixelHeight+document.documentElement.scrollTop);\" title=\"黑色经典\" id=\"floatad-winpop7\">");
                    strBui.AppendLine("<span class=\"close5\" onclick=\"tips_pop()\"><img height=\"13\" width=\"13\" src=\"" + new Old_App_Code.TemplateLoad().TemplateCssLoad() + "ad/images/20100803_03_12.jpg\" alt=\"关闭\" title=\"关闭\" /></span>");
                    strBui.AppendLine("<div class=\"floatad-floatBorder7\">");
                    // Heading from the seventh `set` child (index 6). This is the highest index
                    // read, so `set` needs at least seven element children for the method to
                    // finish.
                    strBui.AppendLine("<div class=\"cl_style7\">" + (xnlist_Ipush[6] as XmlElement).GetAttribute("ad_title") + "</div>");
                    strBui.AppendLine("<div class=\"floatad-setTabMenu7\">");
                    strBui.AppendLine("<ul>");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        // Unlike the other panels, panel 7's tab links carry no `rel="nofollow"`.
                        strBui.AppendLine("<li onmouseover=\"setTab('seven'," + OrderBy1 + "," + Convert.ToInt32(xe.GetAttribute("count")) + ")\" class=\"hover\" id=\"seven" + OrderBy1 + "\"><a href=\"" + xn.GetAttribute("url") + "\" target=\"_blank\">" + xn.GetAttribute("alt") + "</a></li>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</ul>");
                    // A fixed link ends panel 7's menu and takes no data from the XML.
                    strBui.AppendLine("<a href=\"#\" target=\"_blank\" class=\"i2i_link\">ing2ing</a></div>");
                    strBui.AppendLine("<div class=\"floatad-setTab-area7\">");
                    strBui.AppendLine("<div class=\"floatad-setTabCon7\">");
                    OrderBy1 = 1;
                    foreach (XmlNode xnd in xnlist_IPushHome)
                    {
                        XmlElement xn = (XmlElement)xnd;
                        strBui.AppendLine("<div id=\"con_seven_" + OrderBy1 + "\">");
                        // Panel 7's image blocks link to `#` and ignore each ad's `url`. Only
                        // `src` and `alt` are used, with images forced to 402×216.
                        strBui.AppendLine("<a href=\"#\" target=\"_blank\"><img height=\"216\" width=\"402\" src=\"" + xn.GetAttribute("src") + "\" alt=\"" + xn.GetAttribute("alt") + "\" /></a>");
                        strBui.AppendLine("</div>");
                        OrderBy1++;

                    }
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("<div class=\"floatad_line\"></div>");
                    strBui.AppendLine("</div>");
                    strBui.AppendLine("</div>");

                }
            }
            catch
            {
                
            }
            
            // Returned as a builder whether it is empty (disabled or early failure), partial
            // (later failure) or complete.
            return strBui;
        }
    }
}
