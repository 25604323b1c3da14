/*
 * Adds or edits one product category in the admin backstage and, when pid equals the fixed GUID
 * constant the code compares against, also its eight advertising image slots. The query string
 * picks the mode. "ot" with "id" means edit, and "ot" with "pid" means add, and Page_Load,
 * GetTitle, GetBcakLocation and btnSubmit_Click all apply these same tests. Page_Load fills the
 * form once on the first request. CategoryAdBind, GetBrand, GetBcakLocation and GetTitle return
 * HTML or script text as StringBuilder results. On submit, btnSubmit_Click saves the category
 * through CategoryManager, then reconciles brand links and, when eight files are posted, stores
 * the ad row and image files by position in the slot order CategoryAdBind writes.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using System.Threading;
using BLL;
using Models;

namespace Web.backstage
{
    public partial class category : System.Web.UI.Page
    {
        /// <summary>
        /// Filled from the form and query string in btnSubmit_Click and then handed to
        /// ModifyCategory or AddCategory. A fresh instance exists for each request because ASP.NET
        /// recreates the page object every time.
        /// </summary>
        protected Category cg = new Category();//实例化分类
        /// <summary>
        /// Reads and writes category rows. It serves the GUID lookups by id and pid and the save in
        /// btnSubmit_Click.
        /// </summary>
        protected CategoryManager cm = new CategoryManager();
        protected BrandManager bm = new BrandManager();
        /// <summary>
        /// Reused for every brand link added in one submit. Category and Brand are overwritten
        /// before each AddCategoryBrand call, so the manager receives the same object again with
        /// new values.
        /// </summary>
        protected CategoryBrand cb = new CategoryBrand();
        /// <summary>
        /// Reads, adds and deletes category-to-brand link rows, which are keyed by the integer
        /// categoryIdentity rather than the GUID id.
        /// </summary>
        protected CategoryBrandManager cbm = new CategoryBrandManager();
        /// <summary>
        /// Reads and writes ad rows, which are looked up by the category's GUID id string.
        /// </summary>
        protected CategoryAdManager cam = new CategoryAdManager();
        /// <summary>
        /// Runs on every request, postbacks included. The session check comes first, so no
        /// query-string lookup happens for a visitor who lacks either session value.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both values are needed. The language version is read later by GetBrand and by the
            // add branch of btnSubmit_Click, where ToString on a missing entry would throw.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                // The script sets top.location rather than location, so if the page sits inside a
                // frame the whole window goes to the login page.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                // Response.End stops the request here, so the rest of Page_Load and any event
                // handler are skipped for a visitor without a session.
                Response.End();
            }
            // Fields are filled only on the first request. On a postback the controls keep what
            // the user typed, and btnSubmit_Click reads those values.
            if (!IsPostBack)
            {
                // The id test comes first, so a URL carrying both id and pid is treated as edit.
                // Only the presence of ot is checked here, not its value.
                if (Request.QueryString["ot"] != null && Request.QueryString["id"] != null)
                {
                    //编辑
                    CategoryBind();
                }
                else if (Request.QueryString["ot"] != null && Request.QueryString["pid"] != null)
                {
                    //添加 父栏目名称,默认选中显示
                    if (Request.QueryString["pid"] == "00000000-0000-0000-0000-000000000000")
                    {
                        // For that pid a fixed label text is used and no database lookup is made.
                        this.lblParentCategory.InnerText = "顶级分类";
                    }
                    else
                    {
                        // Any other pid is looked up. If no row comes back, the label keeps its
                        // markup default.
                        DataTable dt = cm.GetCategoryById(Request.QueryString["pid"]);
                        if (dt.Rows.Count > 0)
                        {
                            this.lblParentCategory.InnerText = dt.Rows[0]["categoryName"].ToString();
                        }
                    }
                    // A new category starts with rdIsShow1 checked. In edit mode CategoryBind
                    // picks the radio from the stored isShow instead.
                    this.rdIsShow1.Checked = true;
                }
            }
        }

        /// <summary>
        /// 分类广告html
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CategoryAdBind()
        {
            // Builds ad-slot rows only for the fixed GUID pid combined with an ot of "ed" or "ad".
            // Every other request gets an empty builder.
            StringBuilder sbHtml = new StringBuilder();

            try
            {
                // Each slot is three table rows: a preview with a file input named categoryAd, an
                // alt input named categoryAdAlt, and a link input named categoryAdUrl. Because the
                // names repeat, the browser posts eight values per name in document order.
                // btnSubmit_Click maps indexes 0 to 7 to slidesLeft, slidesOne, slidesTwo,
                // categoryOne to categoryFour and middle, so this slot order must stay as it is.
                if (Request.QueryString["pid"] != null && Request.QueryString["ot"] != null)
                {
                    if (Request.QueryString["pid"] == "00000000-0000-0000-0000-000000000000" && Request.QueryString["ot"] == "ed")
                    {
                        // The ad row is looked up by the id query string, the category's own id,
                        // not by pid. With no row, every slot falls back to its default image path
                        // and to empty alt and link text.
                        DataTable dtCategoryAd = cam.GetCategoryAdByCategory(Request.QueryString["id"]);

                        // The header spans the four columns each slot row uses: title, preview,
                        // field title and field.
                        sbHtml.AppendLine("<tr><td colspan=\"4\">分类广告</td></tr>");
                        // With a stored row the preview src is the stored slidesLeft path,
                        // otherwise the shared default image. The file input itself is always
                        // empty because browsers do not prefill file inputs.
                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">幻灯片左侧广告：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 186px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelSlidesLeft.jpg" : dtCategoryAd.Rows[0]["slidesLeft"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：186*350 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        // Stored alt and link text pass through HtmlEncode, so quotes or angle
                        // brackets in them cannot end the value attribute early.
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["slidesLeftAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["slidesLeftUrl"].ToString()) + "\" /></td></tr>");

                        // The two slide ads are slots 1 and 2, at indexes 1 and 2 in
                        // btnSubmit_Click, with the same 810 by 350 hint.
                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">幻灯片广告一：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 405px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelSlides1.jpg" : dtCategoryAd.Rows[0]["slidesOne"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：810*350 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["slidesOneAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["slidesOneUrl"].ToString()) + "\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">幻灯片广告二：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 405px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelSlides2.jpg" : dtCategoryAd.Rows[0]["slidesTwo"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：810*350 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["slidesTwoAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["slidesTwoUrl"].ToString()) + "\" /></td></tr>");

                        // The four category ads are slots 3 to 6, at indexes 3 to 6 in
                        // btnSubmit_Click.
                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告一：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 190px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelCategory1.jpg" : dtCategoryAd.Rows[0]["categoryOne"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：380*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryOneAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryOneUrl"].ToString()) + "\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告二：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 190px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelCategory2.jpg" : dtCategoryAd.Rows[0]["categoryTwo"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：380*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryTwoAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryTwoUrl"].ToString()) + "\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告三：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 190px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelCategory3.jpg" : dtCategoryAd.Rows[0]["categoryThree"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：380*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryThreeAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryThreeUrl"].ToString()) + "\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告四：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 190px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelCategory4.jpg" : dtCategoryAd.Rows[0]["categoryFour"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：380*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryFourAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["categoryFourUrl"].ToString()) + "\" /></td></tr>");

                        // The middle ad is the eighth and last slot, index 7 in btnSubmit_Click.
                        // Its hint adds that the height can vary.
                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">中间广告：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 380px;\" src=\"" + (dtCategoryAd.Rows.Count == 0 ? "/cn/category_ad/ChannelMiddle.jpg" : dtCategoryAd.Rows[0]["middle"].ToString()) + "\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：1000*310 分辨率：72像素 格式：jpg,bmp,gif,png<br >提示：高度可自定</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["middleAlt"].ToString()) + "\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" value=\"" + HttpUtility.HtmlEncode(dtCategoryAd.Rows.Count == 0 ? "" : dtCategoryAd.Rows[0]["middleUrl"].ToString()) + "\" /></td></tr>");
                    }
                    else if (Request.QueryString["pid"] == "00000000-0000-0000-0000-000000000000" && Request.QueryString["ot"] == "ad")
                    {
                        // In add mode there is no stored row, so every slot shows its default
                        // image and empty alt and link inputs. Preview widths and size hints here
                        // differ from the edit branch, for example 210 against 186 pixels for the
                        // left slide preview.
                        sbHtml.AppendLine("<tr><td colspan=\"4\">分类广告</td></tr>");
                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">幻灯片左侧广告：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 210px;\" src=\"/cn/category_ad/ChannelSlidesLeft.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：210*350 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">幻灯片广告一：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 380px;\" src=\"/cn/category_ad/ChannelSlides1.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：790*350 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">幻灯片广告二：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 380px;\" src=\"/cn/category_ad/ChannelSlides2.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：790*350 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告一：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 210px;\" src=\"/cn/category_ad/ChannelCategory1.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：390*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告二：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 210px;\" src=\"/cn/category_ad/ChannelCategory2.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：390*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告三：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 210px;\" src=\"/cn/category_ad/ChannelCategory3.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：390*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">分类广告四：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 210px;\" src=\"/cn/category_ad/ChannelCategory4.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：390*520 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");

                        // The middle ad comes last here too, keeping index 7 aligned with
                        // btnSubmit_Click.
                        sbHtml.AppendLine("<tr><td rowspan=\"3\" class=\"td_title1\">中间广告：</td><td rowspan=\"3\" class=\"td_content1\" style=\"width: 40%\"><img style=\"width: 380px;\" src=\"/cn/category_ad/ChannelMiddle.jpg\" /></td><td class=\"td_title1\">图片路径：</td><td class=\"td_content1\"><input name=\"categoryAd\" type=\"file\" class=\"file\" /><br /><span class=\"imgClass\">图片大小：1000*310 分辨率：72像素 格式：jpg,bmp,gif,png</span></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">图片描述：</td><td class=\"td_content1\"> <input name=\"categoryAdAlt\" type=\"text\" class=\"file\" maxlength=\"50\" /></td></tr>");
                        sbHtml.AppendLine("<tr><td class=\"td_title1\">链接地址：</td><td class=\"td_content1\"><input name=\"categoryAdUrl\" type=\"text\" class=\"file\" maxlength=\"200\" /></td></tr>");
                    }
                }
            }
            catch
            {

            }

            // Any exception is swallowed, so the caller gets whatever rows were appended before
            // it, possibly none.
            return sbHtml;
        }

        /// <summary>
        /// 获取界面品牌html
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetBrand()
        {
            // Lists the brands for the session language and the pid as checkboxes named brand.
            // Those already linked to the category named by id are written checked.
            StringBuilder result = new StringBuilder();
            try
            {
                if (Request.QueryString["pid"] != null)
                {
                    // The brand list is keyed by the session language and the pid query string,
                    // not by the category's own id.
                    DataTable dt = bm.GetBrandByLanguageVersionAndParentId(Session["language_version"].ToString(), Request.QueryString["pid"]);
                    // An empty table stands in when there is no id, so the add form shows every
                    // checkbox unchecked.
                    DataTable dtCategoryBrand = new DataTable();
                    if (Request.QueryString["id"] != null)
                    {
                        // Brand links are keyed by the integer categoryIdentity, not the GUID id,
                        // so the category row is read first. If that lookup has no rows, Rows[0]
                        // throws and the catch leaves the result empty.
                        dtCategoryBrand = cbm.GetCategoryBrandByCategory(Convert.ToInt32(cm.GetCategoryById(Request.QueryString["id"]).Rows[0]["categoryIdentity"]));
                    }
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // A linear search of the link rows runs for each brand. With brands 3,
                            // 5 and 7 and a single link to 5, only cb5 is written checked.
                            bool isExist = false;
                            if (dtCategoryBrand.Rows.Count > 0)
                            {
                                foreach (DataRow drCategoryBrand in dtCategoryBrand.Rows)
                                {
                                    // Both sides go through Convert.ToInt32, so the match is
                                    // numeric whatever types the two columns come back as.
                                    if (Convert.ToInt32(drCategoryBrand["brand"]) == Convert.ToInt32(dr["id"]))
                                    {
                                        isExist = true;
                                        break;
                                    }
                                }
                            }

                            // The linked flag only adds the checked attribute. The id, name and
                            // value are the same either way.
                            if (isExist)
                            {
                                // The checkbox value is the brand id. Checked boxes post as one
                                // comma-joined brand field, which btnSubmit_Click splits.
                                result.AppendLine("<input id=\"cb" + dr["id"].ToString() + "\" name=\"brand\" value=\"" + dr["id"].ToString() + "\" type=\"checkbox\" checked=\"checked\" />" + dr["brandName"].ToString() + "");
                            }
                            else
                            {
                                result.AppendLine("<input id=\"cb" + dr["id"].ToString() + "\" name=\"brand\" value=\"" + dr["id"].ToString() + "\" type=\"checkbox\" />" + dr["brandName"].ToString() + "");
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            // The result is empty when pid is missing, when no brand is found, or when a lookup
            // throws.
            return result;
        }

        /// <summary>
        /// 返回位置
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetBcakLocation()
        {
            // Builds a script statement that sends the browser back to category_list.aspx at the
            // parent level of the category being edited or added.
            StringBuilder sbLocation = new StringBuilder();
            try
            {
                //返回页面默认至所属父栏目层级
                if (Request.QueryString["id"] != null)
                {
                    // In edit mode the parent comes from the stored row, so the back link does not
                    // need pid in the URL. For example, a row with parentId P yields
                    // location.href='category_list.aspx?pid=P';.
                    DataTable dt = cm.GetCategoryById(Request.QueryString["id"]);
                    if (dt.Rows.Count > 0)
                    {
                        sbLocation.Append("location.href='category_list.aspx?pid=" + dt.Rows[0]["parentId"].ToString() + "';");
                    }
                }
                else if (Request.QueryString["pid"] != null)
                {
                    // In add mode the parent is the pid itself, URL-encoded before it goes into
                    // the query string.
                    sbLocation.Append("location.href='category_list.aspx?pid=" + HttpUtility.UrlEncode(Request.QueryString["pid"]) + "';");
                }
            }
            catch
            {

            }

            // The result is empty when neither id nor pid is present, or when the lookup finds no
            // row or throws.
            return sbLocation;
        }

        /// <summary>
        /// 页标题
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetTitle()
        {
            // Follows the same tests, in the same order, as Page_Load: ot with id gives the edit
            // title, ot with pid gives the add title, anything else gives an empty title.
            StringBuilder sbTitle = new StringBuilder();
            try
            {
                // Only presence is tested. Any non-null ot value selects a title.
                if (Request.QueryString["ot"] != null && Request.QueryString["id"] != null)
                {
                    sbTitle.Append("编辑分类");
                }
                else if (Request.QueryString["ot"] != null && Request.QueryString["pid"] != null)
                {
                    sbTitle.Append("添加分类");
                }
            }
            catch
            {

            }

            return sbTitle;
        }

        /// <summary>
        /// 默认绑定方法
        /// </summary>
        private void CategoryBind()
        {
            // Any failure, such as a missing column, is swallowed, and the form stays filled only
            // as far as it got.
            try
            {
                // Fills the form from the row named by id. It is called only on the first,
                // non-postback edit request.
                DataTable dt = cm.GetCategoryById(Request.QueryString["id"]);

                if (dt.Rows.Count > 0)
                {
                    //父栏目名称
                    if (dt.Rows[0]["parentId"].ToString() != "00000000-0000-0000-0000-000000000000")
                    {
                        // Only a parent GUID other than the fixed constant is looked up for its
                        // name. A missing parent row leaves the label unchanged.
                        DataTable dtParent = cm.GetCategoryById(dt.Rows[0]["parentId"].ToString());
                        if (dtParent.Rows.Count > 0)
                        {
                            // The parent is shown as read-only text. btnSubmit_Click reloads
                            // parentId from the stored row rather than from the form.
                            lblParentCategory.InnerText = dtParent.Rows[0]["categoryName"].ToString();
                        }
                    }
                    else
                    {
                        // Uses the same fixed text that Page_Load shows for that pid in add mode.
                        lblParentCategory.InnerText = "顶级分类";
                    }

                    // Values are copied as text. btnSubmit_Click converts sortOrder back to an
                    // integer, so a stored number round-trips unchanged.
                    this.txtCategoryName.Value = dt.Rows[0]["categoryName"].ToString();
                    this.txtSortOrder.Value = dt.Rows[0]["sortOrder"].ToString();
                    // Only an isShow of exactly 1 checks rdIsShow1; 0 and every other number check
                    // rdIsShow0. A null or non-numeric value throws into the catch, leaving
                    // keywords and description unfilled.
                    if (Convert.ToInt32(dt.Rows[0]["isShow"]) == 1)
                    {
                        this.rdIsShow1.Checked = true;
                    }
                    else
                    {
                        this.rdIsShow0.Checked = true;
                    }
                    this.txtKeywords.Value = dt.Rows[0]["keywords"].ToString();
                    this.txtaDescription.Value = dt.Rows[0]["description"].ToString();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string returnUrl = HttpContext.Current.Request.Url.PathAndQuery;

            try
            {
                // Fields common to both modes are read first. The mode-specific Id, ParentId,
                // CategoryIdentity and LanguageVersion are set in each branch below.
                cg.CategoryName = this.txtCategoryName.Value;
                // A blank or non-numeric sort order makes Convert.ToInt32 throw. That skips the
                // whole save and shows the current mode's failure alert from the catch.
                cg.SortOrder = Convert.ToInt32(this.txtSortOrder.Value);
                cg.Keywords = this.txtKeywords.Value;
                cg.Description = this.txtaDescription.Value;
                // Read straight from the posted isShow value. If nothing is posted the string is
                // null and Convert.ToInt32 returns 0.
                cg.IsShow = Convert.ToInt32(Request.Form["isShow"]);

                // Same-named checkboxes arrive as one comma-joined string, for example "3,7" when
                // cb3 and cb7 are checked, and null when none is checked.
                string strBrand = Request.Form["brand"];
                ArrayList alBrand = new ArrayList();
                if (strBrand != null)
                {
                    // Adapter gives an ArrayList view of the split array. Only Contains and
                    // enumeration are used on it, and Contains compares strings, so a stored brand
                    // matches only when its text equals the posted value.
                    alBrand = ArrayList.Adapter(strBrand.Split(','));
                }

                // Edit mode needs ot exactly "ed" and an id; add mode, below, needs "ad" and a
                // pid. Any other combination saves nothing and shows no message.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    cg.Id = Request.QueryString["id"];
                    // parentId and categoryIdentity are not on the form, so they are carried over
                    // from the stored row. A missing row makes Rows[0] throw, which ends in the
                    // update-failed alert.
                    DataTable dtCategory = cm.GetCategoryById(cg.Id);
                    cg.ParentId = dtCategory.Rows[0]["parentId"].ToString();
                    cg.CategoryIdentity = Convert.ToInt32(dtCategory.Rows[0]["categoryIdentity"]);
                    // Links and ads are touched only after ModifyCategory reports success. A false
                    // result shows the update-failed alert and changes nothing else.
                    if (cm.ModifyCategory(cg))
                    {
                        //品牌
                        DataTable dtBrand = cbm.GetCategoryBrandByCategory(cg.CategoryIdentity);
                        // Reconciles stored links with the posted set in two passes. First, each
                        // stored brand is remembered, and its link is deleted if that brand was
                        // not posted. Then each posted brand not already linked is added. For
                        // example, stored 3 and 5 with posted 5 and 7 deletes the link to 3, adds
                        // 7 and leaves 5 alone.
                        ArrayList alBrandHis = new ArrayList();
                        foreach (DataRow dr in dtBrand.Rows)
                        {
                            alBrandHis.Add(dr["brand"].ToString());
                            // The comparison is by string, so the stored brand's text must equal
                            // the posted checkbox value exactly.
                            if (!alBrand.Contains(dr["brand"].ToString()))
                            {
                                // The link is deleted by the link row's own id, not by the brand
                                // id.
                                cbm.DeleteCategoryBrand(Convert.ToInt32(dr["id"]));
                            }
                        }
                        foreach (var obj in alBrand)
                        {
                            String strId = (String)obj;
                            // alBrandHis was filled in the first pass, so a brand that is already
                            // linked is skipped rather than added twice.
                            if (!alBrandHis.Contains(strId))
                            {
                                cb.Category = cg.CategoryIdentity;
                                cb.Brand = Convert.ToInt32(strId);
                                // The same cb object is sent on each pass, with only Brand
                                // changed.
                                cbm.AddCategoryBrand(cb);
                            }
                        }

                        //广告
                        HttpFileCollection hfc = HttpContext.Current.Request.Files;

                        // The section CategoryAdBind writes holds eight file inputs, so a count of
                        // exactly eight is how this method detects that the section was on the
                        // form. Otherwise the ad save is skipped and the alt and link values are
                        // never read.
                        if (hfc.Count == 8)
                        {
                            ArrayList alAd;
                            ArrayList alAdUrl;
                            // GetValues returns the posted values in document order. Indexes 0 to
                            // 7 therefore line up with hfc[0] to hfc[7] and with the slot order in
                            // CategoryAdBind.
                            alAd = ArrayList.Adapter(Request.Form.GetValues("categoryAdAlt"));
                            alAdUrl = ArrayList.Adapter(Request.Form.GetValues("categoryAdUrl"));

                            // Looked up by the same id query string that CategoryAdBind used. Only
                            // the first row is used.
                            DataTable dtCategoryAd = cam.GetCategoryAdByCategory(Request.QueryString["id"]);
                            // A new model is built on each submit. For an existing row, only Id
                            // and the alt and link properties are set on it.
                            Models.CategoryAd ca = new Models.CategoryAd();

                            // Alt and link text go into the model for every slot, whether or not a
                            // new image was chosen for it.
                            ca.SlidesLeftAlt = alAd[0].ToString();
                            ca.SlidesLeftUrl = alAdUrl[0].ToString();
                            ca.SlidesOneAlt = alAd[1].ToString();
                            ca.SlidesOneUrl = alAdUrl[1].ToString();
                            ca.SlidesTwoAlt = alAd[2].ToString();
                            ca.SlidesTwoUrl = alAdUrl[2].ToString();
                            ca.CategoryOneAlt = alAd[3].ToString();
                            ca.CategoryOneUrl = alAdUrl[3].ToString();
                            ca.CategoryTwoAlt = alAd[4].ToString();
                            ca.CategoryTwoUrl = alAdUrl[4].ToString();
                            ca.CategoryThreeAlt = alAd[5].ToString();
                            ca.CategoryThreeUrl = alAdUrl[5].ToString();
                            ca.CategoryFourAlt = alAd[6].ToString();
                            ca.CategoryFourUrl = alAdUrl[6].ToString();
                            ca.MiddleAlt = alAd[7].ToString();
                            ca.MiddleUrl = alAdUrl[7].ToString();

                            // With an existing row, the image path properties on ca are not set,
                            // and uploads are written over the files at the paths already stored.
                            if (dtCategoryAd.Rows.Count > 0)
                            {
                                // The row's integer id tells ModifyCategoryAd which ad row to
                                // update.
                                ca.Id = Convert.ToInt32(dtCategoryAd.Rows[0]["id"]);
                                // Files are written only after ModifyCategoryAd reports success. A
                                // false result leaves the old images in place.
                                if (cam.ModifyCategoryAd(ca))
                                {
                                    // A slot with an empty file name had no file chosen, so its
                                    // stored image stays. A chosen file is saved to the stored
                                    // path whatever its own extension, so the path in the row does
                                    // not change on edit.
                                    if (hfc[0].FileName != "")
                                        hfc[0].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["slidesLeft"].ToString()));
                                    if (hfc[1].FileName != "")
                                        hfc[1].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["slidesOne"].ToString()));
                                    if (hfc[2].FileName != "")
                                        hfc[2].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["slidesTwo"].ToString()));
                                    if (hfc[3].FileName != "")
                                        hfc[3].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["categoryOne"].ToString()));
                                    if (hfc[4].FileName != "")
                                        hfc[4].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["categoryTwo"].ToString()));
                                    if (hfc[5].FileName != "")
                                        hfc[5].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["categoryThree"].ToString()));
                                    if (hfc[6].FileName != "")
                                        hfc[6].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["categoryFour"].ToString()));
                                    if (hfc[7].FileName != "")
                                        hfc[7].SaveAs(Server.MapPath(dtCategoryAd.Rows[0]["middle"].ToString()));
                                }
                            }
                            else
                            {
                                // No ad row exists yet, so one is created for this category, with
                                // a new file name for each slot.
                                ca.Category = Request.QueryString["id"];
                                if (hfc[0].FileName != "")
                                {
                                    // A new name is "/cn/category_ad/" plus a 20-digit timestamp
                                    // running from the year down to millionths of a second, plus
                                    // the extension from ThumbnailImage.GetImageExtension. The
                                    // file is only named here; it is saved after AddCategoryAd
                                    // succeeds.
                                    ca.SlidesLeft = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[0].FileName);
                                    // Sleeping 50 ms after each name makes the next slot's
                                    // timestamp differ, so the eight names built in one request do
                                    // not collide.
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    // A slot without an upload gets its own copy of the default
                                    // image under a new .jpg name instead of pointing at the
                                    // shared default file. A later edit saves uploads over this
                                    // stored path, so the shared default is never overwritten.
                                    ca.SlidesLeft = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    // The true argument lets Copy replace an existing file of that
                                    // name. The copy runs before AddCategoryAd, so it is made
                                    // regardless of how the insert turns out.
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelSlidesLeft.jpg"), Server.MapPath(ca.SlidesLeft), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                // Slots 1 to 7 repeat the same choice with their own defaults:
                                // ChannelSlides1, ChannelSlides2, ChannelCategory1 to 4 and
                                // ChannelMiddle.
                                if (hfc[1].FileName != "")
                                {
                                    ca.SlidesOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[1].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.SlidesOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelSlides1.jpg"), Server.MapPath(ca.SlidesOne), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                if (hfc[2].FileName != "")
                                {
                                    ca.SlidesTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[2].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.SlidesTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelSlides2.jpg"), Server.MapPath(ca.SlidesTwo), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                if (hfc[3].FileName != "")
                                {
                                    ca.CategoryOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[3].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.CategoryOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory1.jpg"), Server.MapPath(ca.CategoryOne), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                if (hfc[4].FileName != "")
                                {
                                    ca.CategoryTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[4].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.CategoryTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory2.jpg"), Server.MapPath(ca.CategoryTwo), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                if (hfc[5].FileName != "")
                                {
                                    ca.CategoryThree = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[5].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.CategoryThree = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory3.jpg"), Server.MapPath(ca.CategoryThree), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                if (hfc[6].FileName != "")
                                {
                                    ca.CategoryFour = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[6].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.CategoryFour = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory4.jpg"), Server.MapPath(ca.CategoryFour), true);
                                    System.Threading.Thread.Sleep(50);
                                }
                                if (hfc[7].FileName != "")
                                {
                                    ca.Middle = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[7].FileName);
                                    System.Threading.Thread.Sleep(50);
                                }
                                else
                                {
                                    ca.Middle = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                    System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelMiddle.jpg"), Server.MapPath(ca.Middle), true);
                                    System.Threading.Thread.Sleep(50);
                                }

                                // Uploads are written only after the row is stored, and only for
                                // slots that had one. Slots without an upload already have their
                                // copied default.
                                if (cam.AddCategoryAd(ca))
                                {
                                    if (hfc[0].FileName != "")
                                        hfc[0].SaveAs(Server.MapPath(ca.SlidesLeft));
                                    if (hfc[1].FileName != "")
                                        hfc[1].SaveAs(Server.MapPath(ca.SlidesOne));
                                    if (hfc[2].FileName != "")
                                        hfc[2].SaveAs(Server.MapPath(ca.SlidesTwo));
                                    if (hfc[3].FileName != "")
                                        hfc[3].SaveAs(Server.MapPath(ca.CategoryOne));
                                    if (hfc[4].FileName != "")
                                        hfc[4].SaveAs(Server.MapPath(ca.CategoryTwo));
                                    if (hfc[5].FileName != "")
                                        hfc[5].SaveAs(Server.MapPath(ca.CategoryThree));
                                    if (hfc[6].FileName != "")
                                        hfc[6].SaveAs(Server.MapPath(ca.CategoryFour));
                                    if (hfc[7].FileName != "")
                                        hfc[7].SaveAs(Server.MapPath(ca.Middle));
                                }
                            }
                        }

                        // The success script returns to the list at the stored parent level. It is
                        // shown whether or not the ad section was saved.
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"category_list.aspx?pid=" + cg.ParentId + "\";</script>");
                    }
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else if (Request.QueryString["ot"] == "ad" && Request.QueryString["pid"] != null)
                {
                    // A new GUID becomes the category id. The integer identity comes back from
                    // AddCategory.
                    cg.Id = Guid.NewGuid().ToString();
                    cg.ParentId = Request.QueryString["pid"];
                    // Taken from the session, which Page_Load required, so the category is stored
                    // under the admin's current language.
                    cg.LanguageVersion = Session["language_version"].ToString();
                    cg.CategoryIdentity = cm.AddCategory(cg);
                    // AddCategory returning 0 counts as failure. Any other value is the new
                    // categoryIdentity used for the brand links below.
                    if (cg.CategoryIdentity != 0)
                    {
                        //品牌
                        foreach (var obj in alBrand)
                        {
                            // A new category has no links yet, so every posted brand is added
                            // without comparison. A non-numeric value throws into the catch after
                            // the category row has already been added.
                            String strId = (String)obj;
                            cb.Category = cg.CategoryIdentity;
                            cb.Brand = Convert.ToInt32(strId);
                            cbm.AddCategoryBrand(cb);
                        }

                        //广告
                        HttpFileCollection hfc = HttpContext.Current.Request.Files;

                        // Uses the same eight-input test as edit mode.
                        if (hfc.Count == 8)
                        {
                            ArrayList alAd;
                            ArrayList alAdUrl;
                            // Alt and link arrays are read in document order, matching hfc indexes
                            // 0 to 7.
                            alAd = ArrayList.Adapter(Request.Form.GetValues("categoryAdAlt"));
                            alAdUrl = ArrayList.Adapter(Request.Form.GetValues("categoryAdUrl"));

                            // The new category's GUID id is read back by its identity to key the
                            // ad row.
                            DataTable dtCategory = cm.GetCategoryByCategoryIdentity(cg.CategoryIdentity);
                            Models.CategoryAd ca = new Models.CategoryAd();
                            // ca.Category holds the GUID string, the same form the edit branch
                            // takes from the id query string and CategoryAdBind looks up by.
                            ca.Category = dtCategory.Rows[0]["id"].ToString();
                            ca.SlidesLeftAlt = alAd[0].ToString();
                            ca.SlidesLeftUrl = alAdUrl[0].ToString();
                            ca.SlidesOneAlt = alAd[1].ToString();
                            ca.SlidesOneUrl = alAdUrl[1].ToString();
                            ca.SlidesTwoAlt = alAd[2].ToString();
                            ca.SlidesTwoUrl = alAdUrl[2].ToString();
                            ca.CategoryOneAlt = alAd[3].ToString();
                            ca.CategoryOneUrl = alAdUrl[3].ToString();
                            ca.CategoryTwoAlt = alAd[4].ToString();
                            ca.CategoryTwoUrl = alAdUrl[4].ToString();
                            ca.CategoryThreeAlt = alAd[5].ToString();
                            ca.CategoryThreeUrl = alAdUrl[5].ToString();
                            ca.CategoryFourAlt = alAd[6].ToString();
                            ca.CategoryFourUrl = alAdUrl[6].ToString();
                            ca.MiddleAlt = alAd[7].ToString();
                            ca.MiddleUrl = alAdUrl[7].ToString();

                            // Uses the same naming, sleep and default-copy steps as the edit
                            // branch when no ad row exists.
                            if (hfc[0].FileName != "")
                            {
                                ca.SlidesLeft = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[0].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.SlidesLeft = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelSlidesLeft.jpg"), Server.MapPath(ca.SlidesLeft), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[1].FileName != "")
                            {
                                ca.SlidesOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[1].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.SlidesOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelSlides1.jpg"), Server.MapPath(ca.SlidesOne), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[2].FileName != "")
                            {
                                ca.SlidesTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[2].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.SlidesTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelSlides2.jpg"), Server.MapPath(ca.SlidesTwo), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[3].FileName != "")
                            {
                                ca.CategoryOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[3].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.CategoryOne = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory1.jpg"), Server.MapPath(ca.CategoryOne), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[4].FileName != "")
                            {
                                ca.CategoryTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[4].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.CategoryTwo = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory2.jpg"), Server.MapPath(ca.CategoryTwo), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[5].FileName != "")
                            {
                                ca.CategoryThree = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[5].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.CategoryThree = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory3.jpg"), Server.MapPath(ca.CategoryThree), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[6].FileName != "")
                            {
                                ca.CategoryFour = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[6].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.CategoryFour = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelCategory4.jpg"), Server.MapPath(ca.CategoryFour), true);
                                System.Threading.Thread.Sleep(50);
                            }
                            if (hfc[7].FileName != "")
                            {
                                ca.Middle = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + Old_App_Code.ThumbnailImage.GetImageExtension(hfc[7].FileName);
                                System.Threading.Thread.Sleep(50);
                            }
                            else
                            {
                                ca.Middle = "/cn/category_ad/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".jpg";
                                System.IO.File.Copy(Server.MapPath("/cn/category_ad/ChannelMiddle.jpg"), Server.MapPath(ca.Middle), true);
                                System.Threading.Thread.Sleep(50);
                            }

                            // As in edit mode, uploads are saved only after AddCategoryAd
                            // succeeds, and only for slots that had a file chosen.
                            if (cam.AddCategoryAd(ca))
                            {
                                if (hfc[0].FileName != "")
                                    hfc[0].SaveAs(Server.MapPath(ca.SlidesLeft));
                                if (hfc[1].FileName != "")
                                    hfc[1].SaveAs(Server.MapPath(ca.SlidesOne));
                                if (hfc[2].FileName != "")
                                    hfc[2].SaveAs(Server.MapPath(ca.SlidesTwo));
                                if (hfc[3].FileName != "")
                                    hfc[3].SaveAs(Server.MapPath(ca.CategoryOne));
                                if (hfc[4].FileName != "")
                                    hfc[4].SaveAs(Server.MapPath(ca.CategoryTwo));
                                if (hfc[5].FileName != "")
                                    hfc[5].SaveAs(Server.MapPath(ca.CategoryThree));
                                if (hfc[6].FileName != "")
                                    hfc[6].SaveAs(Server.MapPath(ca.CategoryFour));
                                if (hfc[7].FileName != "")
                                    hfc[7].SaveAs(Server.MapPath(ca.Middle));
                            }
                        }

                        // The parent id came from the query string, and it is URL-encoded before
                        // it goes back into a URL.
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"category_list.aspx?pid=" + HttpUtility.UrlEncode(cg.ParentId) + "\";</script>");
                    }
                    else
                    {
                        // Reached when AddCategory returns 0. Brand links and ads are not touched.
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                    }
                }
            }
            catch
            {
                // Any exception from either branch lands here, including one raised after the
                // category row was saved. The alert therefore reflects the mode in the query
                // string, not how far the save got.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                }
            }
        }
    }
}
