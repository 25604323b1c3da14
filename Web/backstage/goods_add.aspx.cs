/*
 * Adds a new product from a back-office form that only loads when an admin user and a language
 * version are in the session. On first load, Page_Load sets default choices, and the bind methods
 * build HTML options and checkboxes for freight templates, specifications, categories and product
 * types in that language. On submit, btnSubmit_Click saves the product row first and uses the id
 * it gets back to add category links, one entity row per index of the posted comma-separated
 * lists, and specification values for each entity. It then adds gallery images with two resized
 * copies and the attribute values. Each step runs inside one try block, and the outcome is shown
 * as a browser alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.IO;
using Models;
using BLL;
using System.Text;
using AjaxPro;
using System.Drawing;
using System.Collections;
using System.Web.SessionState;

namespace Web.backstage
{
    public partial class goods_add : System.Web.UI.Page
    {
        protected BLL.GoodGalleryManager ggm = new BLL.GoodGalleryManager();
        /// <summary>
        /// Filled by btnSubmit_Click and then given the id returned by AddGoods, which every later
        /// insert uses as the product key.
        /// </summary>
        protected Models.Goods gs = new Models.Goods();
        protected BLL.GoodsManager gm = new BLL.GoodsManager();
        protected BLL.GoodsTypeManager gtm = new BLL.GoodsTypeManager();
        protected BLL.AttributesManager am = new BLL.AttributesManager();
        protected BLL.GoodsAttributeManager gam=new BLL.GoodsAttributeManager();
        protected BLL.SpecificationsManager sm = new BLL.SpecificationsManager();
        protected BLL.GoodsEntitysManager gem = new BLL.GoodsEntitysManager();
        protected BLL.CategoryManager cm = new BLL.CategoryManager();
        protected BLL.GoodsEntitysSpecificationsManager gesm=new BLL.GoodsEntitysSpecificationsManager();
        protected BLL.FreightTemplateManager ftm = new BLL.FreightTemplateManager();
        /// <summary>
        /// One instance serves every category link, since only Goods and Category are set again on
        /// each loop pass.
        /// </summary>
        protected Models.GoodsCategory gc = new Models.GoodsCategory();
        protected BLL.GoodsCategoryManager gcm = new BLL.GoodsCategoryManager();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys are needed: admin_user supplies Creator on submit, and language_version is
            // read by every bind method and by the submit handler.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                // Sends the top frame to the login page, and Response.End stops the request so
                // nothing below runs.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            // Lets client script on this page call methods of Goods_ajax through AjaxPro.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(Web.Old_App_Code.Goods_ajax));

            // Defaults are set only on the first request, so a postback keeps what the user chose.
            if (!IsPostBack)
            {
                rdIsBest0.Checked = true;
                rdIsNew0.Checked = true;
                rdIsTopSelling0.Checked = true;
                rdIsShelves1.Checked = true;
                rdIsPromote0.Checked = true;
                rdIsUserDiscount1.Checked = true;
                cbIsOrderFromFreight.Checked = true;
                cbIsDiscount.Checked = true;
                cbIsTotalReduce.Checked = true;
                cbIsGifts.Checked = true;
                cbIsSendIntegral.Checked = true;
                rdIsFromFreight0.Checked = true;


                txtGoodsName.Focus();

            }
        }

        /// <summary>
        /// Builds one option per freight template of the session language; if anything throws, the
        /// builder is returned with whatever was appended before the failure.
        /// </summary>
        protected StringBuilder FreightTemplateBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = ftm.GetFreightTemplateByLanguageVersion(Session["language_version"].ToString());
                foreach (DataRow dr in dt.Rows)
                {
                    sb.AppendLine("<option value=\"" + dr["id"] + "\">" + dr["freightTemplateName"] + "</option>");
                }
            }
            catch
            {
            }
            return sb;
        }

        /// <summary>
        /// 规格列表绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder SpecificationsBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = sm.GetSpecificationsByLanguageVersion(Session["language_version"].ToString());
                // Flag that puts a <br/> before every checkbox except the first; three
                // specifications give cb1, <br/>cb2, <br/>cb3.
                bool i = false;
                foreach (DataRow dr in dt.Rows)
                {
                    // All checkboxes share the name ss and pass their row id to getSpecifications
                    // in the page script.
                    sb.AppendLine("" + ((i == false) ? "" : "<br/>") + "<input id=\"cb" + dr["id"] + "\" value=\"" + dr["id"] + "\" name=\"ss\" type=\"checkbox\" onclick=\"getSpecifications(" + dr["id"] + ",this);\" />[" + dr["specificationsName"] + "]");
                    i = true;
                }
            }
            catch
            { }
            return sb;
        }

        /// <summary>
        /// 分类列表绑定
        /// </summary>
        /// <returns></returns>
        protected StringBuilder CategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Any exception thrown in the recursion stops further output, but options already
                // appended are kept.
                RecursionCategory(sb, "00000000-0000-0000-0000-000000000000", Session["language_version"].ToString());
            }
            catch
            { }
            return sb;
        }

        /// <summary>
        /// 分类递归算法
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="parentCategory"></param>
        /// <param name="languageVersion"></param>
        private void RecursionCategory(StringBuilder sb, string parentCategory, string languageVersion)
        {
            // Walks the tree depth-first: each category is appended and then its children right
            // below it, so children follow their parent in the list; the walk stops at a category
            // whose child query returns no rows.
            DataTable dt = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(parentCategory, languageVersion,-1);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string fillStr = "";
                    int depth = Convert.ToInt32(dr["depth"]);
                    if (depth > 0)
                    {
                        // Indentation comes from the depth column: depth 2 gives eight &nbsp;
                        // followed by ┣, and depth 0 gets no prefix.
                        for (int i = 0; i < depth; i++)
                        {
                            fillStr = fillStr + "&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        fillStr = fillStr + "┣";
                    }
                    // The option value is categoryIdentity, but the recursion uses id; the submit
                    // handler converts each posted value to an int.
                    sb.AppendLine("<option value=\"" + dr["categoryIdentity"].ToString() + "\">" + fillStr + dr["categoryName"].ToString() + "</option>");
                    RecursionCategory(sb, dr["id"].ToString(), languageVersion);
                }
            }
        }

        /// <summary>
        /// 商品类型绑定
        /// </summary>

        protected StringBuilder GoodsTypeBind()
        {
            // Builds one option per product type; the id posted back as sGoodsType later picks
            // which attributes are saved.
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dt = gtm.GetGoodsTypeByLanguageVersion(Session["language_version"].ToString());
                foreach (DataRow dr in dt.Rows)
                {
                    sb.AppendLine("<option value=\"" + dr["id"].ToString() + "\">" + dr["typeName"].ToString() + "</option>");
                }
            }
            catch
            { }
            return sb;
        }

        /// <summary>
        /// Steps run in order: product, categories, entities with specifications, gallery, then
        /// attributes; rows inserted before an exception are not removed here.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                gs.CategoryId = Request.Form["addCategory"];
                // Convert.ToInt32 turns a missing field (null) into 0, but an empty or non-numeric
                // value throws and leads to the failure alert.
                gs.Brand = Convert.ToInt32(Request.Form["brand"]);
                gs.GoodsType = Convert.ToInt32(Request.Form["sGoodsType"]);
                gs.GoodsName = txtGoodsName.Value;
                gs.GoodsNo = txtGoodsNo.Value;
                gs.Origin = txtOrigin.Value;
                gs.IsBest = Convert.ToInt32(Request.Form["isBest"]);
                gs.IsNew = Convert.ToInt32(Request.Form["isNew"]);
                gs.IsTopSelling = Convert.ToInt32(Request.Form["isTopSelling"]);

                gs.IsShelves = Convert.ToInt32(Request.Form["isShelves"]);
                gs.IsPromote = Convert.ToInt32(Request.Form["isPromote"]);
                gs.IsUserDiscount = Convert.ToInt32(Request.Form["isUserDiscount"]);
                gs.IsOrderFromFreight = (cbIsOrderFromFreight.Checked == true) ? 1 : 0;
                gs.IsDiscount = (cbIsDiscount.Checked == true) ? 1 : 0;
                gs.IsTotalReduce = (cbIsTotalReduce.Checked == true) ? 1 : 0;
                gs.IsGifts = (cbIsGifts.Checked == true) ? 1 : 0;
                gs.IsSendIntegral = (cbIsSendIntegral.Checked == true) ? 1 : 0;
                gs.IsFromFreight = Convert.ToInt32(Request.Form["isFromFreight"]);
                // When IsFromFreight is 1, the template is set to 0 and the posted freightTemplate
                // is ignored.
                gs.FreightTemplate = (gs.IsFromFreight == 1) ? 0 : Convert.ToInt32(Request.Form["freightTemplate"]);
                gs.Keywords = txtKeywords.Value;
                gs.Description = txtaDescription.Value;
                Admin admin = Session["admin_user"] as Admin;
                // If the session object is not an Admin, admin is null and this throws, which the
                // outer catch turns into the failure alert.
                gs.Creator = admin.Id;
                gs.LanguageVersion = Session["language_version"].ToString();
                gs.GoodsRemark = fckGoodsRemark.Value;
                gs.Id = gm.AddGoods(gs);
                // A returned id of 0 is treated as a failed insert, and all child inserts are
                // skipped.
                if (gs.Id != 0)
                {
                    #region 添加商品分类语句
                    // addCategory holds comma-separated ids, so "3,7" gives two link rows; each
                    // part must parse as an int.
                    string[] category=gs.CategoryId.Split(',');
                    foreach (string item in category)
                    {
                        gc.Goods = gs.Id; 
                        gc.Category = Convert.ToInt32(item);
                        gcm.AddGoodsCategory(gc);
                    }
                    #endregion 

                    #region 添加商品规格明细语句
                    

                    // These are parallel lists in which index i holds the values of one entity
                    // row; a missing field makes Split throw, and a list shorter than goodsArtno
                    // throws on indexing.
                    ArrayList barCode = ArrayList.Adapter(Request.Form["barCode"].Split(','));
                    ArrayList goodsArtno = ArrayList.Adapter(Request.Form["goodsArtno"].Split(','));
                    ArrayList salePrice = ArrayList.Adapter(Request.Form["salePrice"].Split(','));
                    ArrayList costPrice = ArrayList.Adapter(Request.Form["costPrice"].Split(','));
                    ArrayList marketPrice = ArrayList.Adapter(Request.Form["marketPrice"].Split(','));
                    ArrayList giveIntegral = ArrayList.Adapter(Request.Form["giveIntegral"].Split(','));
                    ArrayList goodsWeight = ArrayList.Adapter(Request.Form["goodsWeight"].Split(','));
                    ArrayList weightUnit = ArrayList.Adapter(Request.Form["selectWeightUnit"].Split(','));
                    ArrayList inventory = ArrayList.Adapter(Request.Form["inventory"].Split(','));
                    
                    // The number of entity rows is set by the goodsArtno count only.
                    for (int i = 0; i < goodsArtno.Count; i++)
                    {                        
                        Models.GoodsEntitys ge = new Models.GoodsEntitys();
                        ge.Goods = gs.Id;
                        ge.BarCode = barCode[i].ToString();
                        ge.GoodsArtno = goodsArtno[i].ToString();
                        ge.SalePrice = Convert.ToDecimal(salePrice[i]);
                        ge.CostPrice = Convert.ToDecimal(costPrice[i]);
                        ge.MarketPrice = Convert.ToDecimal(marketPrice[i]);
                        // Integral is always stored as 0; only GiveIntegral comes from the form.
                        ge.Integral = 0;
                        ge.GiveIntegral = Convert.ToInt32(giveIntegral[i]);
                        ge.GoodsWeight = Convert.ToDecimal(goodsWeight[i]);
                        ge.WeightUnit = weightUnit[i].ToString();
                        ge.Inventory = Convert.ToInt32(inventory[i]);
                        ge.Id = gem.AddGoodsEntitys(ge);
                        if (ge.Id != 0)
                        {
                            // One object is reused for every specification of this entity, with
                            // all three fields set again before each insert.
                            Models.GoodsEntitysSpecifications ges = new Models.GoodsEntitysSpecifications();
                            // The specification list is queried again for each entity and filtered
                            // by which SpecificationsValue{id} fields were posted.
                            DataTable dtSpecificationsValue = sm.GetSpecificationsByLanguageVersion(Session["language_version"].ToString());
                            foreach (DataRow dr in dtSpecificationsValue.Rows)
                            {
                                if (Request.Form["SpecificationsValue" + dr["id"].ToString() + ""] != null)
                                {
                                    ges.GoodsEntitys = ge.Id;
                                    ges.Specifications = Convert.ToInt32(dr["id"]);
                                    // Takes the i-th posted value for this specification: with
                                    // SpecificationsValue5 = "11,12", entity 0 gets 11 and entity
                                    // 1 gets 12.
                                    ges.SpecificationsValue = Convert.ToInt32(ArrayList.Adapter(Request.Form["SpecificationsValue" + dr["id"].ToString() + ""].Split(','))[i]);
                                    gesm.AddGoodsEntitysSpecifications(ges);
                                }
                            }
                        }
                    }
                    #endregion

                    #region 添加商品相册语句
                    // Every posted file is used, and imgAlt is paired with each file by the same
                    // index.
                    HttpFileCollection imgFiles = HttpContext.Current.Request.Files;
                    ArrayList imgAlt = ArrayList.Adapter(Request.Form["imgAlt"].Split(','));
                    for (int i = 0; i < imgFiles.Count; i++)
                    {
                        GoodGallery gg = new Models.GoodGallery();
                        gg.Goods = gs.Id;
                        // The three image sizes share one base name from the current time and are
                        // kept apart by their folders.
                        string fileName = DateTime.Now.ToString("yyyyMMddHHssffffff");
                        string imgExt = Web.Old_App_Code.ThumbnailImage.GetImageExtension(imgFiles[i].FileName);
                        gg.BigImg = "/cn/goods/big/" + fileName + imgExt;
                        gg.SmallImg = "/cn/goods/small/" + fileName + imgExt;
                        gg.ThumbImg = "/cn/goods/thumb/" + fileName + imgExt;
                        // The full-size file must be saved first because both resized copies are
                        // made from it.
                        imgFiles[i].SaveAs(Server.MapPath(gg.BigImg));


                        var myThumb = new Web.Old_App_Code.ThumbnailImage();//实例化对象   

                        // Makes a 500×500 small copy here and a 200×200 thumb on the next line,
                        // each from the saved big image.
                        myThumb.GetThumbnail(Server.MapPath(gg.BigImg), Server.MapPath(gg.SmallImg), 500, 500, 1, Color.White);//生成图片的大小
                        myThumb.GetThumbnail(Server.MapPath(gg.BigImg), Server.MapPath(gg.ThumbImg), 200, 200, 1, Color.White);
                        gg.ImgAlt = imgAlt[i].ToString();
                        ggm.AddGoodGallery(gg);
                    }
                    #endregion

                    #region 商品属性语句
                    // Only attributes of the chosen product type with state 1 are saved.
                    DataTable dtAtrributes = am.GetAtrributesByGoodsTypeAndState(gs.GoodsType,1);
                    // A separate counter that moves forward only for input types 0, 1, 2 and 5,
                    // because atrributesValue holds values just for those; types [0,3,1] use
                    // values 0 and 1 for rows 0 and 2.
                    int ipGoodsTypeAtrributesNum = 0;

                    if (dtAtrributes.Rows.Count > 0)
                    {

                        // Stays empty when the field is not posted, so the first attribute of a
                        // text-style type then throws on indexing.
                        ArrayList atrributesValue = new ArrayList();

                        if (Request.Form["atrributesValue"] != null){
                            atrributesValue = ArrayList.Adapter(Request.Form["atrributesValue"].Split(','));
                        }
                        
                        for (int i = 0; i < dtAtrributes.Rows.Count; i++)
                        {
                            Models.GoodsAttribute mga = new Models.GoodsAttribute();
                            mga.Goods = gs.Id;
                            mga.Attributes = Convert.ToInt32(dtAtrributes.Rows[i]["id"]);
                            int attributeInputType = Convert.ToInt32(dtAtrributes.Rows[i]["attributeInputType"]);
                            if (attributeInputType == 0 || attributeInputType == 1 || attributeInputType == 2 || attributeInputType == 5)
                            {
                                mga.InputValue = atrributesValue[ipGoodsTypeAtrributesNum].ToString();
                                mga.AttributeValue = "0";
                                gam.AddGoodsAttribute(mga);
                                ipGoodsTypeAtrributesNum++;
                            }
                            else if (attributeInputType == 3)
                            { 
                                string group = "rdAtrributes" + dtAtrributes.Rows[i]["id"].ToString();
                                // Stores the selected radio value of the group named after the
                                // attribute id.
                                mga.AttributeValue = Request.Form[group];
                                mga.InputValue = "";
                                gam.AddGoodsAttribute(mga);
                            }
                            else if (attributeInputType == 4)
                            {
                                string group = "cbAtrributes" + dtAtrributes.Rows[i]["id"].ToString();
                                // When several boxes in the group are checked, Request.Form gives
                                // their values joined by commas; input types not handled here get
                                // no row.
                                mga.AttributeValue = Request.Form[group];
                                mga.InputValue = "";
                                gam.AddGoodsAttribute(mga);
                            }
                        }

                    }
                    #endregion

                    // RegisterStartupScript ignores a later registration with the same type and
                    // key, so after this call the failure alert below is not added; without it,
                    // the failure alert is shown.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"goods_list.aspx\";</script>");
                }
                Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");

            }
            catch
            {
                // Any exception from parsing, indexing, saving files or the managers ends up here
                // with the same failure alert.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
            }

        }
    }
}
