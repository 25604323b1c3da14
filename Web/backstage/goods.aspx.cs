/*
 * Edits one stored goods record, selected by the "id" query string value, on an admin page.
 * Page_Load requires an admin session. On the first non-postback request, GoodsBind copies the
 * goods row into the server controls. The protected StringBuilder methods each re-query data and
 * return an HTML fragment, swallowing exceptions and returning whatever was built so far.
 * btnSubmit_Click reads those fragments back as posted fields, mostly comma-joined lists indexed
 * in the row order the fragments emitted. It updates the goods row, then resynchronises
 * categories, entities with their specification values, gallery files and attributes, while view
 * state is stored compressed in a custom hidden field.
 */
namespace Web.backstage
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Collections;
    using System.Drawing;
    using System.Text;
    using System.Data;
    using Models;
    using BLL;
    using Web.Old_App_Code;

    /// <summary>
    /// Page class whose protected control fields are bound by ASP.NET to the page's server controls
    /// of the same id; a new instance, with its own manager objects below, serves each request.
    /// </summary>
    public class goods : System.Web.UI.Page
    {
        #region 页面控件
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText txtGoodsName;
        protected HtmlInputText txtGoodsNo;
        protected HtmlInputText txtOrigin;
        /// <summary>
        /// Each flag is shown as a radio pair: the control ending in 0 is checked when the stored
        /// value is 0, and the one ending in 1 for any other value. On submit these flags are read
        /// from Request.Form by field name, not from these controls.
        /// </summary>
        protected HtmlInputRadioButton rdIsBest1;
        protected HtmlInputRadioButton rdIsBest0;
        protected HtmlInputRadioButton rdIsNew1;
        protected HtmlInputRadioButton rdIsNew0;
        protected HtmlInputRadioButton rdIsTopSelling1;
        protected HtmlInputRadioButton rdIsTopSelling0;
        protected HtmlInputRadioButton rdIsShelves1;
        protected HtmlInputRadioButton rdIsShelves0;
        protected HtmlInputRadioButton rdIsPromote1;
        protected HtmlInputRadioButton rdIsPromote0;
        protected HtmlInputRadioButton rdIsUserDiscount1;
        protected HtmlInputRadioButton rdIsUserDiscount0;
        /// <summary>
        /// Unlike the radio pairs, these checkbox flags are both set by GoodsBind and read back
        /// through Checked on submit, mapping checked to 1 and unchecked to 0.
        /// </summary>
        protected HtmlInputCheckBox cbIsOrderFromFreight;
        protected HtmlInputCheckBox cbIsDiscount;
        protected HtmlInputCheckBox cbIsTotalReduce;
        protected HtmlInputCheckBox cbIsGifts;
        protected HtmlInputCheckBox cbIsSendIntegral;
        protected HtmlInputRadioButton rdIsFromFreight1;
        protected HtmlInputRadioButton rdIsFromFreight0;
        /// <summary>
        /// Rich text editor whose Value carries the goods remark HTML both when loading and when
        /// saving.
        /// </summary>
        protected FredCK.FCKeditorV2.FCKeditor fckGoodsRemark;
        protected HtmlInputText txtKeywords;
        protected HtmlTextArea txtaDescription;
        protected Button btnSubmit;
        #endregion

        #region 声明层
        /// <summary>
        /// Business-layer managers used for every read and write on this page; each page instance
        /// creates its own set.
        /// </summary>
        protected GoodGalleryManager ggm = new GoodGalleryManager();
        /// <summary>
        /// Entity object filled field by field in btnSubmit_Click and passed to ModifyGoods; its Id
        /// and CategoryId are then reused by the later sync steps.
        /// </summary>
        protected Goods gs = new Goods();
        protected GoodsManager gm = new GoodsManager();
        protected GoodsTypeManager gtm = new GoodsTypeManager();
        protected AttributesManager am = new AttributesManager();
        protected GoodsAttributeManager gam = new GoodsAttributeManager();
        protected SpecificationsManager sm = new SpecificationsManager();
        protected SpecificationsValueManager sfvm = new SpecificationsValueManager();
        protected GoodsEntitysManager gem = new GoodsEntitysManager();
        protected CategoryManager cm = new CategoryManager();
        protected GoodsEntitysSpecificationsManager gesm = new GoodsEntitysSpecificationsManager();
        protected FreightTemplateManager ftm = new FreightTemplateManager();
        /// <summary>
        /// Link object reused for every category added in the category sync; only its Category
        /// changes between AddGoodsCategory calls.
        /// </summary>
        protected GoodsCategory gc = new GoodsCategory();
        protected GoodsCategoryManager gcm = new GoodsCategoryManager();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are needed, because later code calls
            // Session["language_version"].ToString() in many places and that call throws when the
            // value is missing.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                // The script targets top.location, so the whole window goes to the login page and
                // not just a frame holding this page. Response.End then stops the request before
                // any binding runs.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            // Registers the Goods_ajax type with AjaxPro so client script on this page can call
            // its server methods.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(Old_App_Code.Goods_ajax));

            // Binding only on the first GET keeps the user's edits on postback; rebinding then
            // would overwrite the posted control values with the stored ones. Without an id
            // nothing is bound.
            if (!IsPostBack && Request.QueryString["id"] != null)
                GoodsBind();
        }

        #region 商品图库绑定
        /// <summary>
        /// Emits one table row per stored gallery image of the goods. Each row posts a hidden
        /// hdGoodGallery id, a file input and an imgAlt text, which btnSubmit_Click reads by the
        /// same index, so the row order here defines the index used there. On any exception the
        /// rows built so far are returned.
        /// </summary>
        protected StringBuilder GoodGalleryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtGoodGallery = ggm.GetGoodGalleryByGoods(Convert.ToInt32(Request.QueryString["id"]));

                foreach (DataRow dr in dtGoodGallery.Rows)
                {
                    sb.AppendLine("<tr>");
                    // A nonzero value in the hidden field tells the submit handler to update this
                    // image; a 0 makes it insert a new one.
                    sb.AppendLine("<td><input name=\"hdGoodGallery\" type=\"hidden\" value=\"" + dr["id"] + "\" /><img src=\"" + dr["thumbImg"].ToString() + "\" alt=\"" + dr["imgAlt"].ToString() + "\" style=\"width:50px; height:50px;\" /><br /><input name=\"fileGoodGallery\" type=\"file\" /><span class=\"imgClass\"> *分辨率大于500*500的等比例图片</span></td>");
                    sb.AppendLine("<td><input name=\"imgAlt\" type=\"text\" value=\"" + dr["imgAlt"] + "\" /></td>");
                    // The delete button passes its own table row index and the gallery id to the
                    // client function delGalleryInput.
                    sb.AppendLine("<td><input type=\"button\" class=\"formButton\" value=\"删除\" title=\"删除图片\" onclick=\"delGalleryInput(this.parentNode.parentNode.rowIndex," + dr["id"].ToString() + ");\"/></td>");
                    sb.AppendLine("</tr>");
                }
            }
            catch { }

            return sb;
        }
        #endregion

        #region 绑定运费模版
        /// <summary>
        /// Builds the freight template select for the session language, followed by a span. The
        /// option matching the stored template is not marked here; GoodsBind registers a startup
        /// script that selects it. If the goods row is missing, Rows[0] throws after the select is
        /// complete, and the catch returns the select without the span.
        /// </summary>
        protected StringBuilder FreightTemplateBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtFreightTemplate = ftm.GetFreightTemplateByLanguageVersion(Session["language_version"].ToString());
                DataTable dtGoods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));

                sb.AppendLine("<select id=\"selectFreightTemplate\" name=\"freightTemplate\" onchange=\"setFreightTemplate();\">");
                // Value 0 is the placeholder; if it is still selected on submit while a template
                // applies, the goods is saved with FreightTemplate 0.
                sb.AppendLine("<option value=\"0\">请选择运费模版...</option>");
                foreach (DataRow dr in dtFreightTemplate.Rows)
                {
                    sb.AppendLine("<option value=\"" + dr["id"] + "\">" + dr["freightTemplateName"] + "</option>");
                }
                sb.AppendLine("</select>");

                // isFromFreight 0 is the case where a template applies (GoodsBind shows the
                // template row for it). In that case a link carries the stored template id and the
                // goods id to freight_way_list.aspx. Otherwise an empty span keeps the
                // spFreightTemplate element on the page.
                if (Convert.ToInt32(dtGoods.Rows[0]["isFromFreight"]) == 0)
                {
                    sb.AppendLine("<span id=\"spFreightTemplate\"><a href=\"freight_way_list.aspx?tid=" + dtGoods.Rows[0]["freightTemplate"] + "&gId=" + Request.QueryString["id"] + "\">设置运费方式</a></span>");
                }
                else
                    sb.AppendLine("<span id=\"spFreightTemplate\"></span>");
            }
            catch { }

            return sb;
        }
        #endregion

        #region 根据所属栏目绑定品牌
        /// <summary>
        /// Returns brand options for every category the goods belongs to, merged and de-duplicated,
        /// with the goods' own brand marked selected. Example: category "3,7", where category 3 has
        /// brands 1 and 2 and category 7 has brands 2 and 5, gives options 1, 2, 5 in that order.
        /// </summary>
        protected StringBuilder BrandBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtGoods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                // The category column is a comma-separated list of category identities. An empty
                // value splits to one empty string, whose Convert.ToInt32 throws and leaves no
                // options.
                string[] stCategory = dtGoods.Rows[0]["category"].ToString().Split(',');
                DataTable dtBrand = new DataTable();
                ArrayList arrBrandId = new ArrayList();
                bool isColumns = false;
                foreach (string st in stCategory)
                {
                    DataTable dt = new BrandManager().GetBrandByCategoryIdentity(Convert.ToInt32(st));
                    if (!isColumns)
                    {
                        // The first lookup's result supplies the column layout of the merged
                        // table; Clone copies the structure without any rows.
                        dtBrand = dt.Clone();
                        dtBrand.Clear();
                        isColumns = true;
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Brand ids are compared as strings, and the first category that returns a
                        // brand fixes its position in the list.
                        if (!arrBrandId.Contains(dr["id"].ToString()))
                        {
                            arrBrandId.Add(dr["id"].ToString());
                            // ItemArray copies the values into a new row of dtBrand, because a
                            // DataRow already owned by one table cannot be added to another.
                            dtBrand.Rows.Add(dr.ItemArray);
                        }
                    }
                }

                foreach (DataRow dr in dtBrand.Rows)
                {
                    // Both ids are converted to int before comparing, so the match does not depend
                    // on how either column is typed.
                    if (Convert.ToInt32(dtGoods.Rows[0]["brand"]) == Convert.ToInt32(dr["id"]))
                    {
                        sb.AppendLine("<option value=\"" + dr["id"].ToString() + "\" selected=\"selected\" >" + dr["brandName"].ToString() + "</option>");
                    }
                    else
                    {
                        sb.AppendLine("<option value=\"" + dr["id"].ToString() + "\">" + dr["brandName"].ToString() + "</option>");
                    }
                }
            }
            catch { }

            return sb;
        }
        #endregion

        #region 绑定商品
        /// <summary>
        /// Copies the stored goods row into the server controls. Every integer flag maps 0 to the
        /// control ending in 0, and any other value (1, 2, -1 ...) to the one ending in 1, or to
        /// checked for checkboxes. If no row matches the id nothing is set. An exception part way
        /// through leaves the controls filled up to that point.
        /// </summary>
        private void GoodsBind()
        {
            try
            {
                // Rows.Count is checked here, whereas the StringBuilder methods index Rows[0]
                // directly and rely on their catch blocks.
                DataTable dtGoods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                if (dtGoods.Rows.Count > 0)
                {
                    DataRow drGoods = dtGoods.Rows[0];

                    txtGoodsName.Value = drGoods["goodsName"].ToString();
                    txtGoodsNo.Value = drGoods["goodsNo"].ToString();
                    txtOrigin.Value = drGoods["origin"].ToString();

                    // Example: isBest 1 checks rdIsBest1; isBest 0 checks rdIsBest0.
                    if (Convert.ToInt32(drGoods["isBest"]) == 0)
                        rdIsBest0.Checked = true;
                    else
                        rdIsBest1.Checked = true;

                    if (Convert.ToInt32(drGoods["isNew"]) == 0)
                        rdIsNew0.Checked = true;
                    else
                        rdIsNew1.Checked = true;

                    if (Convert.ToInt32(drGoods["isTopSelling"]) == 0)
                        rdIsTopSelling0.Checked = true;
                    else
                        rdIsTopSelling1.Checked = true;

                    if (Convert.ToInt32(drGoods["isShelves"]) == 0)
                        rdIsShelves0.Checked = true;
                    else
                        rdIsShelves1.Checked = true;

                    if (Convert.ToInt32(drGoods["isPromote"]) == 0)
                        rdIsPromote0.Checked = true;
                    else
                        rdIsPromote1.Checked = true;

                    if (Convert.ToInt32(drGoods["isUserDiscount"]) == 0)
                        rdIsUserDiscount0.Checked = true;
                    else
                        rdIsUserDiscount1.Checked = true;

                    // Checkbox flags: any nonzero value sets Checked, and 0 clears it.
                    if (Convert.ToInt32(drGoods["isOrderFromFreight"]) == 0)
                        cbIsOrderFromFreight.Checked = false;
                    else
                        cbIsOrderFromFreight.Checked = true;

                    if (Convert.ToInt32(drGoods["isDiscount"]) == 0)
                        cbIsDiscount.Checked = false;
                    else
                        cbIsDiscount.Checked = true;

					if (Convert.ToInt32(drGoods["isTotalReduce"]) == 0)
                        cbIsTotalReduce.Checked = false;
                    else
                        cbIsTotalReduce.Checked = true;

					if (Convert.ToInt32(drGoods["isGifts"]) == 0)
                        cbIsGifts.Checked = false;
                    else
                        cbIsGifts.Checked = true;

					if (Convert.ToInt32(drGoods["isSendIntegral"]) == 0)
                        cbIsSendIntegral.Checked = false;
                    else
                        cbIsSendIntegral.Checked = true;

                    // isFromFreight 0 means a freight template applies. The startup script then
                    // shows the trFreightTemplate row and calls selectIsExitItem to select the
                    // stored template in the select that FreightTemplateBind emits; otherwise the
                    // row is hidden. Both branches register under key "sFT", so only one script is
                    // emitted.
                    if (Convert.ToInt32(drGoods["isFromFreight"]) == 0)
                    {
                        ClientScript.RegisterStartupScript(GetType(), "sFT", "<script language=\"javascript\" defer>$(\"#trFreightTemplate\").show();" + "selectIsExitItem(\"selectFreightTemplate\",\""+drGoods["freightTemplate"].ToString()+"\");" + "</script>");
                        rdIsFromFreight0.Checked = true;
                    }
                    else
                    {
                        ClientScript.RegisterStartupScript(GetType(), "sFT", "<script language=\"javascript\" defer>$(\"#trFreightTemplate\").hide();</script>");
                        rdIsFromFreight1.Checked = true;
                    }

                    // Keywords and description go to plain text fields, and goodsRemark goes to
                    // the rich text editor.
                    txtKeywords.Value = drGoods["keywords"].ToString();
                    txtaDescription.Value = drGoods["description"].ToString();
                    fckGoodsRemark.Value = drGoods["goodsRemark"].ToString();

                    // Puts the initial cursor in the goods name box.
                    txtGoodsName.Focus();
                }
            }
            catch { }
        }
        #endregion

        #region 根据商品绑定货品
        /// <summary>
        /// Builds the goods entity grid: a header row, then one row per entity with bar code,
        /// article number, one select per specification, prices, integral, weight, unit and
        /// inventory. Inputs repeat the same names on every row, so the form posts comma-joined
        /// lists that btnSubmit_Click splits and indexes by row. The specification columns come
        /// from the first entity only and are then applied to every row.
        /// </summary>
        protected StringBuilder GoodsEntitysBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtGoodsEntitys = gem.GetGoodsEntitysByGoods(Convert.ToInt32(Request.QueryString["id"]));
                DataTable dtSpecificationss = new DataTable();
                // With no entities the specification table stays empty, so only the header with
                // its fixed columns is emitted and no data rows follow.
                if (dtGoodsEntitys.Rows.Count > 0)
                    dtSpecificationss = sm.GetSpecificationsNameByGoodsEntitys(Convert.ToInt32(dtGoodsEntitys.Rows[0]["id"]));

                sb.AppendLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" id=\"GoodsEntitysSpecifications\">");
                sb.AppendLine("<tr><td>条形码</td><td>货号</td>");
                foreach (DataRow dr in dtSpecificationss.Rows)
                {
                    // Each specification header is wrapped in a span whose id is spanS plus the
                    // specification id.
                    sb.AppendLine("<td><span id=\"spanS" + dr["id"].ToString() + "\">" + dr["specificationsName"].ToString() + "</span></td>");
                }
                sb.AppendLine("<td>销售价</td><td>成本价</td><td>市场价</td><td>赠送积分</td><td>重量</td><td>重量单位</td><td>库存</td><td>操作</td></tr> ");
                for (int x = 0; x < dtGoodsEntitys.Rows.Count; x++)
                {
                    DataRow drGoodsEntitys = dtGoodsEntitys.Rows[x];

                    sb.AppendLine("<tr><td><input name=\"hdGoodsEntitys\" type=\"hidden\" value=\"" + drGoodsEntitys["id"] + "\" /><input name=\"barCode\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["barCode"].ToString() + "\" /></td>");
                    sb.AppendLine("<td><input name=\"goodsArtno\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["goodsArtno"].ToString() + "\" /></td>");
                    foreach (DataRow dr in dtSpecificationss.Rows)
                    {
                        // Two lookups run for every entity and specification: all values of that
                        // specification, and the value this entity stores for it.
                        DataTable dtSpecificationsValues = sfvm.GetSpecificationsValueBySpecifications(Convert.ToInt32(dr["id"]));
                        // The select name, SpecificationsValue plus the specification id, is the
                        // key the submit handler looks up for each specification; its posted list
                        // is indexed by row like the other fields.
                        sb.AppendLine("<td><select name=\"SpecificationsValue" + dr["id"].ToString() + "\">");
                        DataTable dtGoodsEntitysSpecificationss = gesm.GetGoodsEntitysSpecificationsByGoodsEntitysAndSpecifications(Convert.ToInt32(drGoodsEntitys["id"]), Convert.ToInt32(dr["id"]));
                        foreach (DataRow drSpecificationsValue in dtSpecificationsValues.Rows)
                        {
                            // When the entity stores no value for this specification, no option is
                            // marked, and the browser shows the first option, which is then posted
                            // as the entity's value.
                            if (dtGoodsEntitysSpecificationss.Rows.Count > 0)
                            {
                                // Only the first stored mapping row is compared against each
                                // option.
                                if (Convert.ToInt32(drSpecificationsValue["id"]) == Convert.ToInt32(dtGoodsEntitysSpecificationss.Rows[0]["specificationsValue"]))
                                {
                                    sb.AppendLine("<option value=\"" + drSpecificationsValue["id"] + "\" selected=\"selected\">" + drSpecificationsValue["specificationsValueName"] + "</option>");
                                }
                                else
                                {
                                    sb.AppendLine("<option value=\"" + drSpecificationsValue["id"] + "\">" + drSpecificationsValue["specificationsValueName"] + "</option>");
                                }
                            }
                            else
                            {
                                sb.AppendLine("<option value=\"" + drSpecificationsValue["id"] + "\">" + drSpecificationsValue["specificationsValueName"] + "</option>");
                            }
                        }
                        sb.AppendLine("</select></td>");
                    }
                    sb.AppendLine("<td><input name=\"salePrice\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["salePrice"].ToString() + "\" /></td>");
                    sb.AppendLine("<td><input name=\"costPrice\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["costPrice"].ToString() + "\" /></td>");
                    sb.AppendLine("<td><input name=\"marketPrice\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["marketPrice"].ToString() + "\" /></td>");
                    sb.AppendLine("<td><input name=\"giveIntegral\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["giveIntegral"].ToString() + "\" /></td>");
                    sb.AppendLine("<td><input name=\"goodsWeight\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["goodsWeight"].ToString() + "\" /></td>");

                    // A stored unit of 克 or 千克 marks that option; any other value, including an
                    // empty one, marks 吨.
                    if (drGoodsEntitys["weightUnit"].ToString() == "克")
                        sb.AppendLine("<td><select name=\"selectWeightUnit\"><option value=\"克\" selected=\"selected\">克 </option><option value=\"千克\">千克 </option><option value=\"吨\">吨 </option></select></td>");
                    else if (drGoodsEntitys["weightUnit"].ToString() == "千克")
                        sb.AppendLine("<td><select name=\"selectWeightUnit\"><option value=\"克\">克 </option><option value=\"千克\" selected=\"selected\">千克 </option><option value=\"吨\">吨 </option></select></td>");
                    else
                        sb.AppendLine("<td><select name=\"selectWeightUnit\"><option value=\"克\">克 </option><option value=\"千克\">千克 </option><option value=\"吨\" selected=\"selected\">吨 </option></select></td>");

                    sb.AppendLine("<td><input name=\"inventory\" type=\"text\" class=\"specifications\" value=\"" + drGoodsEntitys["inventory"].ToString() + "\" /></td>");

                    // The first row carries the add button with id btnAddGoodsEntitys. Every later
                    // row gets a delete button that passes its row index and entity id to
                    // delGoodsEntitys.
                    if (x == 0)
                        sb.AppendLine("<td><input id=\"btnAddGoodsEntitys\" type=\"button\" class=\"formButton\" value=\"添加\" title=\"添加货品\" onclick=\"AddGoodsEntitys();\" /></td>");
                    else
                        sb.AppendLine("<td><input type=\"button\" class=\"formButton\" value=\"删除\" title=\"删除货品\" onclick=\"delGoodsEntitys(this.parentNode.parentNode.rowIndex," + drGoodsEntitys["id"].ToString() + ");\"></td>");
                }
                sb.AppendLine("</table>");
            }
            catch { }

            return sb;
        }
        #endregion

        #region 根据商品绑定商品规格
        /// <summary>
        /// Emits one checkbox per specification of the session language, checked when any entity of
        /// this goods already stores a value for that specification.
        /// </summary>
        protected StringBuilder SpecificationsBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtSpecifications = sm.GetSpecificationsByLanguageVersion(Session["language_version"].ToString());
                DataTable dtGoodsEntitySpecification = gesm.GetGoodsEntitysSpecificationsByGoods(Convert.ToInt32(Request.QueryString["id"]));

                //将货品中已经设置的“规格名”添加到List
                ArrayList arrSpecifications = new ArrayList();
                foreach (DataRow dr in dtGoodsEntitySpecification.Rows)
                {
                    // One entry is added per stored entity-specification row, so a specification
                    // used by several entities appears several times; the Contains check below
                    // still works with duplicates.
                    arrSpecifications.Add(Convert.ToInt32(dr["specifications"]));
                }

                //判断，如果没有规格名，则不用加换行符
                bool isRBReturn = false;                     
                // isRBReturn starts false and turns true after the first checkbox, so a <br />
                // precedes every checkbox except the first.
                foreach (DataRow dr in dtSpecifications.Rows)
                {
                    // Both sides are converted to int so ArrayList.Contains compares boxed ints by
                    // value. The onclick passes the specification id and the checkbox itself to
                    // getSpecifications.
                    sb.AppendLine("" + ((isRBReturn)? "<br />" :"") + "<input id=\"cb" + dr["id"].ToString() + "\" value=\"" + dr["id"].ToString() + "\" name=\"ss\" type=\"checkbox\" " + (arrSpecifications.Contains(Convert.ToInt32(dr["id"])) ? "checked='checked'" : "") + " onclick=\"getSpecifications(" + dr["id"].ToString() + ",this);\" />[" + dr["specificationsName"].ToString() + "]");
                    isRBReturn = true;
                }
            }
            catch { }

            return sb;
        }
        #endregion

        #region 绑定商品栏目
        /// <summary>
        /// Returns the full category tree as option tags for the session language, starting the
        /// recursion at a fixed parent id string.
        /// </summary>
        protected StringBuilder CategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                RecursionCategory(sb, "00000000-0000-0000-0000-000000000000", Session["language_version"].ToString());
            }
            catch { }

            return sb;
        }

        /// <summary>
        /// Works depth-first: each category's option is written before its children's, so the
        /// options appear in tree order. Children are looked up by the row's "id", while the option
        /// value is "categoryIdentity". Recursion stops at a category with no children. The indent
        /// is four &amp;nbsp; per depth level plus ┣: depth 2 gives eight &amp;nbsp; then ┣, and
        /// depth 0 gets no prefix.
        /// </summary>
        private void RecursionCategory(StringBuilder sb, string parentCategory, string languageVersion)
        {
            DataTable dtCategory = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow(parentCategory, languageVersion, -1);

            if (dtCategory.Rows.Count > 0)
            {
                string space;
                int depth;
                foreach (DataRow dr in dtCategory.Rows)
                {
                    space = "";
                    depth = Convert.ToInt32(dr["depth"]);
                    if (depth > 0)
                    {
                        for (int x = 0; x < depth; x++)
                        {
                            space += "&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        space += "┣";
                    }
                    sb.AppendLine("<option value=\"" + dr["categoryIdentity"].ToString() + "\">" + space + dr["categoryName"].ToString() + "</option>");
                    // Recurses before moving to the next sibling. An exception at any depth
                    // propagates up to CategoryBind's catch, which keeps the options already
                    // written.
                    RecursionCategory(sb, dr["id"].ToString(), languageVersion);
                }
            }
        }
        #endregion

        #region 绑定已添加商品栏目
        /// <summary>
        /// Lists the categories already assigned to the goods as option tags, in the stored order,
        /// with one lookup per identity in the comma-separated category column. If an identity has
        /// no category, Rows[0] throws, and the catch drops that identity and all the ones after
        /// it.
        /// </summary>
        protected StringBuilder AddCategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtGoods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                string strCategory = dtGoods.Rows[0]["category"].ToString();

                // ArrayList.Adapter wraps the split array as an IList for the loop below.
                ArrayList stringList = ArrayList.Adapter(strCategory.Split(','));
                foreach (string st in stringList)
                {
                    DataTable dtCategory = cm.GetCategoryByCategoryIdentity(Convert.ToInt32(st));

                    sb.AppendLine("<option value=\"" + dtCategory.Rows[0]["categoryIdentity"] + "\">" + dtCategory.Rows[0]["categoryName"] + "</option>");
                }
            }
            catch { }

            return sb;
        }
        #endregion

        #region 绑定商品类型
        /// <summary>
        /// Emits one option per goods type of the session language and marks the goods' stored type
        /// selected. If the goods row is missing, the first comparison throws and the result is
        /// empty.
        /// </summary>
        protected StringBuilder GoodsTypeBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtGoods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                DataTable dtGoodsType = gtm.GetGoodsTypeByLanguageVersion(Session["language_version"].ToString());
                foreach (DataRow dr in dtGoodsType.Rows)
                {
                    if (Convert.ToInt32(dtGoods.Rows[0]["goodsType"]) == Convert.ToInt32(dr["id"]))
                    {
                        sb.AppendLine("<option value=\"" + dr["id"].ToString() + "\" selected=\"selected\">" + dr["typeName"].ToString() + "</option>");
                    }
                    else
                    {
                        sb.AppendLine("<option value=\"" + dr["id"].ToString() + "\">" + dr["typeName"].ToString() + "</option>");
                    }
                }
            }
            catch { }

            return sb;
        }
        #endregion

        #region 绑定属性
        /// <summary>
        /// Renders the goods' stored attributes as table rows, one per attribute, with the input
        /// kind set by attributeInputType: 0 free text, 1 digits only, 2 letters only, 3 radio
        /// group, 4 checkbox group, 5 date picker. All text kinds share the name atrributesValue,
        /// so their posted order must match the order in which the submit handler walks the
        /// attributes. Any other type value emits nothing, and with no stored attributes no table
        /// is emitted.
        /// </summary>
        protected StringBuilder AtrributesBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtGoods = gm.GetGoodsById(Convert.ToInt32(Request.QueryString["id"]));
                DataTable dtGoodsAttribute = gam.GetGoodsAttributeByGood(Convert.ToInt32(Request.QueryString["id"]));
                if (dtGoodsAttribute.Rows.Count > 0)
                {
                    sb.AppendLine("<table cellspacing=\"0\" cellpadding=\"0\">");
                    foreach (DataRow dr in dtGoodsAttribute.Rows)
                    {
                        // Optional attributes (isRequired 0) get a hidden hdAtrributesValue of 0.
                        // The required branch below writes the same inputs, but adds a title
                        // holding the attribute name and sets the hidden value to 1. For checkbox
                        // groups it also adds an hdAtrributes field naming the group.
                        if (Convert.ToInt32(dr["isRequired"]) == 0)
                        {
                            switch (Convert.ToInt32(dr["attributeInputType"]))
                            {
                                case 0://手工录入
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>");
                                    break;
                                case 1://Numeric
                                    // The key filter lets through only codes 48–57, the digits
                                    // 0–9. Enter is turned into Tab, paste is blocked, and IME
                                    // input is disabled by style.
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<48 || event.keyCode>57)) event.returnValue=false\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>");
                                    break;
                                case 2://英文
                                    // Allows only codes 65–90 and 97–122, the ASCII letters A–Z
                                    // and a–z; the other handlers match the digit case.
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<65 || event.keyCode>90)&&(event.keyCode<97 || event.keyCode>122)) event.returnValue=false\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>");
                                    break;
                                case 3://单选
                                    // Loads every possible value of this attribute. Each becomes a
                                    // radio button in a group named rdAtrributes plus the
                                    // attribute id, which is the field name the submit handler
                                    // reads.
                                    DataTable dtAV = new AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    // attributeValue stores the chosen value ids comma-separated;
                                    // for example "4,9" checks the options with ids 4 and 9. Ids
                                    // are compared as strings.
                                    ArrayList arrA = ArrayList.Adapter(dr["attributeValue"].ToString().Split(','));

                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">");
                                    foreach (DataRow drAV in dtAV.Rows)
                                    {
                                        if (arrA.Contains(drAV["id"].ToString()))
                                        {
                                            sb.AppendLine("<input name=\"rdAtrributes" + dr["id"].ToString() + "\" type=\"radio\" value=\"" + drAV["id"].ToString() + "\" checked=\"checked\" />" + drAV["value"].ToString() + "");
                                        }
                                        else
                                        {
                                            sb.AppendLine("<input name=\"rdAtrributes" + dr["id"].ToString() + "\" type=\"radio\" value=\"" + drAV["id"].ToString() + "\" />" + drAV["value"].ToString() + "");
                                        }
                                    }
                                    // The hidden hdAtrributes field names the radio group and
                                    // carries the attribute name as its title.
                                    sb.AppendLine("<input name=\"hdAtrributes\" type=\"hidden\" value=\"rdAtrributes" + dr["id"].ToString() + "\" title=\"" + dr["attributeName"].ToString() + "\" /></td></tr>");
                                    break;
                                case 4://多选
                                    // Checkbox group named cbAtrributes plus the attribute id. The
                                    // form posts all checked ids joined by commas, the same format
                                    // that attributeValue stores.
                                    DataTable dtAV1 = new AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    ArrayList arrA2 = ArrayList.Adapter(dr["attributeValue"].ToString().Split(','));

                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">");
                                    foreach (DataRow drAV in dtAV1.Rows)
                                    {
                                        if (arrA2.Contains(drAV["id"].ToString()))
                                        {
                                            sb.AppendLine("<input type=\"checkbox\" name=\"cbAtrributes" + dr["id"].ToString() + "\" value=\"" + drAV["id"].ToString() + "\" checked=\"checked\"/>" + drAV["value"].ToString() + "");
                                        }
                                        else
                                        {
                                            sb.AppendLine("<input type=\"checkbox\" name=\"cbAtrributes" + dr["id"].ToString() + "\" value=\"" + drAV["id"].ToString() + "\" />" + drAV["value"].ToString() + "");
                                        }
                                    }
                                    sb.AppendLine("</td></tr>");
                                    break;
                                case 5://日期
                                    // The date input opens WdatePicker on focus with the
                                    // '%Y-%M-%D' format; its id is txtAtrributes plus the
                                    // attribute id.
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input id=\"txtAtrributes" + dr["id"].ToString() + "\" name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" onfocus=\"new WdatePicker(this,'%Y-%M-%D',true,'default')\" style=\"ime-mode:disabled\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>");
                                    break;
                            }
                        }
                        else
                        {
                            switch (Convert.ToInt32(dr["attributeInputType"]))
                            {
                                case 0://手工录入
                                    // Required variant: the title carries the attribute name, and
                                    // the hidden flag is 1.
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>");
                                    break;
                                case 1://Numeric
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<48 || event.keyCode>57)) event.returnValue=false\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>");
                                    break;
                                case 2://英文
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<65 || event.keyCode>90)&&(event.keyCode<97 || event.keyCode>122)) event.returnValue=false\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>");
                                    break;
                                case 3://单选
                                    DataTable dtAV = new AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    ArrayList arrA = ArrayList.Adapter(dr["attributeValue"].ToString().Split(','));

                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">");
                                    foreach (DataRow drAV in dtAV.Rows)
                                    {
                                        if (arrA.Contains(drAV["id"].ToString()))
                                        {
                                            sb.AppendLine("<input name=\"rdAtrributes" + dr["id"].ToString() + "\" type=\"radio\" value=\"" + drAV["id"].ToString() + "\" checked=\"checked\" />" + drAV["value"].ToString() + "");
                                        }
                                        else
                                        {
                                            sb.AppendLine("<input name=\"rdAtrributes" + dr["id"].ToString() + "\" type=\"radio\" value=\"" + drAV["id"].ToString() + "\" />" + drAV["value"].ToString() + "");
                                        }
                                    }
                                    sb.AppendLine("<input name=\"hdAtrributes\" type=\"hidden\" value=\"rdAtrributes" + dr["id"].ToString() + "\" title=\"" + dr["attributeName"].ToString() + "\" /></td></tr>");
                                    break;
                                case 4://多选
                                    DataTable dtAV1 = new AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    ArrayList arrA2 = ArrayList.Adapter(dr["attributeValue"].ToString().Split(','));

                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">");
                                    foreach (DataRow drAV in dtAV1.Rows)
                                    {
                                        if (arrA2.Contains(drAV["id"].ToString()))
                                        {
                                            sb.AppendLine("<input type=\"checkbox\" name=\"cbAtrributes" + dr["id"].ToString() + "\" value=\"" + drAV["id"].ToString() + "\" checked=\"checked\" />" + drAV["value"].ToString() + "");
                                        }
                                        else
                                        {
                                            sb.AppendLine("<input type=\"checkbox\" name=\"cbAtrributes" + dr["id"].ToString() + "\" value=\"" + drAV["id"].ToString() + "\" />" + drAV["value"].ToString() + "");
                                        }
                                    }
                                    // Only the required checkbox group adds this hidden
                                    // hdAtrributes field naming the group.
                                    sb.AppendLine("<input name=\"hdAtrributes\" type=\"hidden\" value=\"cbAtrributes" + dr["id"].ToString() + "\" title=\"" + dr["attributeName"].ToString() + "\" /></td></tr>");
                                    break;
                                case 5://日期
                                    sb.AppendLine("<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" value=\"" + dr["inputValue"].ToString() + "\" onfocus=\"new WdatePicker(this,'%Y-%M-%D',true,'default')\" style=\"ime-mode:disabled\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>");
                                    break;
                            }
                        }
                    }
                    sb.AppendLine("</table>");
                }
            }
            catch { }

            return sb;
        }
        #endregion

        #region 更新商品
        /// <summary>
        /// Saves the edit. Posted fields are copied into gs and ModifyGoods runs; only if it
        /// returns true are categories, entities, gallery and attributes synced, after which a
        /// success alert leads to goods_list.aspx. An exception at any point shows the failure
        /// alert, but steps already written stay written, since nothing here undoes them.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // A posted multi-value field arrives as one comma-joined string, so addCategory
                // holds every chosen category identity, for example "3,9".
                gs.CategoryId = Request.Form["addCategory"]; //绑定商品栏目
                // Convert.ToInt32 on a missing field (null) gives 0, while a non-numeric value
                // throws and ends in the failure alert.
                gs.Brand = Convert.ToInt32(Request.Form["brand"]); //绑定所属品牌
                gs.GoodsType = Convert.ToInt32(Request.Form["sGoodsType"]);
                gs.GoodsName = txtGoodsName.Value;
                gs.GoodsNo = txtGoodsNo.Value;
                gs.Origin = txtOrigin.Value;

                // Radio group values are read straight from the form by field name; the
                // server-side radio controls are not consulted.
                gs.IsBest = Convert.ToInt32(Request.Form["isBest"]); ;
                gs.IsNew = Convert.ToInt32(Request.Form["isNew"]);
                gs.IsTopSelling = Convert.ToInt32(Request.Form["isTopSelling"]);
                gs.IsShelves = Convert.ToInt32(Request.Form["isShelves"]);
                gs.IsPromote = Convert.ToInt32(Request.Form["isPromote"]);
                gs.IsUserDiscount = Convert.ToInt32(Request.Form["isUserDiscount"]);

                gs.IsOrderFromFreight = cbIsOrderFromFreight.Checked ? 1 : 0;
                gs.IsDiscount = cbIsDiscount.Checked ? 1 : 0;
				gs.IsTotalReduce = cbIsTotalReduce.Checked ? 1 : 0;
				gs.IsGifts = cbIsGifts.Checked ? 1 : 0;
				gs.IsSendIntegral = cbIsSendIntegral.Checked ? 1 : 0;

                gs.IsFromFreight = Convert.ToInt32(Request.Form["isFromFreight"]);
                // When isFromFreight is 1 the template is stored as 0. Otherwise the posted
                // template id is stored, which is 0 if the placeholder was left selected.
                gs.FreightTemplate = (gs.IsFromFreight == 1) ? 0 : Convert.ToInt32(Request.Form["freightTemplate"]);

                gs.Keywords = txtKeywords.Value;
                gs.Description = txtaDescription.Value;
                // The language comes from the session, not from the form.
                gs.LanguageVersion = Session["language_version"].ToString();
                gs.GoodsRemark = fckGoodsRemark.Value;
                // If the id is missing from the query string, Convert.ToInt32(null) gives 0.
                gs.Id = Convert.ToInt32(Request.QueryString["id"]);
                if (gm.ModifyGoods(gs))
                {
                    #region 栏目商品处理
                    //添加栏目商品关联
                    string[] strCategory = gs.CategoryId.Split(',');
                    // Category sync: links whose category is not in the posted list are deleted,
                    // posted categories without a link are added, and the rest are left as they
                    // are. Example: stored 3 and 7 with posted "7,9" deletes the link for 3 and
                    // adds 9. Categories are compared as strings, exactly as posted and stored.
                    ArrayList arrCategory = ArrayList.Adapter(strCategory);
                    ArrayList arrOldCategory = new ArrayList();
                    DataTable dtGoodsCategory = gcm.GetGoodsCategoryByGoods(gs.Id);
                    gc.Goods = gs.Id;
                    foreach (DataRow dr in dtGoodsCategory.Rows)
                    {
                        arrOldCategory.Add(dr["category"].ToString());
                        if (!arrCategory.Contains(dr["category"].ToString()))
                            gcm.DeleteGoodsCategory(Convert.ToInt32(dr["id"]));
                    }
                    foreach (string st in arrCategory)
                    {
                        if (!arrOldCategory.Contains(st))
                        {
                            gc.Category = Convert.ToInt32(st);
                            // gc carries the goods id set above; only Category changes between
                            // calls.
                            gcm.AddGoodsCategory(gc);
                        }
                    }
                    #endregion

                    #region 货品处理
                    // Entity sync: each of these fields is posted once per grid row and
                    // comma-joined, so index x in every list refers to the same row. Values must
                    // not contain commas, because a comma would split one value into two entries
                    // and shift every later index. A missing field makes Split throw, which ends
                    // in the failure alert.
                    string[] strEntityId = Request.Form["hdGoodsEntitys"].Split(',');
                    ArrayList arrEntityId = ArrayList.Adapter(strEntityId);
                    
                    string[] strBarCode = Request.Form["barCode"].Split(',');
                    ArrayList arrBarCode = ArrayList.Adapter(strBarCode);

                    string[] strGoodsArtno = Request.Form["goodsArtno"].Split(',');
                    ArrayList arrGoodsArtno = ArrayList.Adapter(strGoodsArtno);

                    string[] strSalePrice = Request.Form["salePrice"].Split(',');
                    ArrayList arrSalePrice = ArrayList.Adapter(strSalePrice);

                    string[] strCostPrice = Request.Form["costPrice"].Split(',');
                    ArrayList arrCostPrice = ArrayList.Adapter(strCostPrice);

                    string[] strMarketPrice = Request.Form["marketPrice"].Split(',');
                    ArrayList arrMarketPrice = ArrayList.Adapter(strMarketPrice);

                    string[] strGiveIntegral = Request.Form["giveIntegral"].Split(',');
                    ArrayList arrGiveIntegral = ArrayList.Adapter(strGiveIntegral);

                    string[] strGoodsWeight = Request.Form["goodsWeight"].Split(',');
                    ArrayList arrGoodsWeight = ArrayList.Adapter(strGoodsWeight);

                    string[] strWeightUnit = Request.Form["selectWeightUnit"].Split(',');
                    ArrayList arrWeightUnit = ArrayList.Adapter(strWeightUnit);

                    string[] strInventory = Request.Form["inventory"].Split(',');
                    ArrayList arrInventory = ArrayList.Adapter(strInventory);

                    // The row count comes from the hidden id list. A row whose id is 0 is
                    // inserted, and any other id updates that entity. This loop only adds or
                    // updates; entities absent from the form are not deleted here.
                    for (int x = 0; x < arrEntityId.Count; x++)
                    {
                        GoodsEntitys ge = new GoodsEntitys();
                        ge.Goods = gs.Id;
                        ge.BarCode = arrBarCode[x].ToString();
                        ge.GoodsArtno = arrGoodsArtno[x].ToString();
                        // Prices and weight are parsed with Convert.ToDecimal under the current
                        // culture; empty or non-numeric input throws.
                        ge.SalePrice = Convert.ToDecimal(arrSalePrice[x]);
                        ge.CostPrice = Convert.ToDecimal(arrCostPrice[x]);
                        ge.MarketPrice = Convert.ToDecimal(arrMarketPrice[x]);
                        // Integral is always saved as 0; only GiveIntegral comes from the form.
                        ge.Integral = 0;
                        ge.GiveIntegral = Convert.ToInt32(arrGiveIntegral[x]);
                        ge.GoodsWeight = Convert.ToDecimal(arrGoodsWeight[x]);
                        ge.WeightUnit = arrWeightUnit[x].ToString();
                        ge.Inventory = Convert.ToInt32(arrInventory[x]);

                        if (Convert.ToInt32(arrEntityId[x]) == 0)//添加新的
                        {
                            // AddGoodsEntitys returns the new id. A return of 0 is treated as
                            // failure, and the specification rows are skipped.
                            ge.Id = gem.AddGoodsEntitys(ge);
                            if (ge.Id != 0)
                            {
                                GoodsEntitysSpecifications ges = new GoodsEntitysSpecifications();

                                // The specification list is reloaded for every row, and only
                                // specifications that have a SpecificationsValue field in the form
                                // are stored.
                                DataTable dtSpecification = sm.GetSpecificationsByLanguageVersion(Session["language_version"].ToString());

                                foreach (DataRow dr in dtSpecification.Rows)
                                {
                                    if (Request.Form["SpecificationsValue" + dr["id"].ToString() + ""] != null)
                                    {
                                        ges.GoodsEntitys = ge.Id;
                                        ges.Specifications = Convert.ToInt32(dr["id"]);
                                        // This specification's select list is split and indexed by
                                        // the same x as the row. Example: two rows posting
                                        // SpecificationsValue3 = "11,12" give row 1 the value 12.
                                        // ges is one object reused for every add, with its fields
                                        // overwritten each time.
                                        ges.SpecificationsValue = Convert.ToInt32(ArrayList.Adapter(Request.Form["SpecificationsValue" + dr["id"].ToString() + ""].Split(','))[x]);

                                        gesm.AddGoodsEntitysSpecifications(ges);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ge.Id = Convert.ToInt32(arrEntityId[x]);
                            if (gem.ModifyGoodsEntitys(ge))
                            {
                                GoodsEntitysSpecifications ges = new GoodsEntitysSpecifications();

                                DataTable dtSpecification = sm.GetSpecificationsByLanguageVersion(Session["language_version"].ToString());

                                // For an existing entity, all its specification rows are deleted
                                // and rebuilt from the form, but only when ModifyGoodsEntitys
                                // returned true.
                                gesm.DeleteGoodsEntitysSpecificationsByGoodsEntitys(ge.Id);
                                foreach (DataRow dr in dtSpecification.Rows)
                                {
                                    if (Request.Form["SpecificationsValue" + dr["id"].ToString() + ""] != null)
                                    {
                                        ges.GoodsEntitys = ge.Id;
                                        ges.Specifications = Convert.ToInt32(dr["id"]);
                                        ges.SpecificationsValue = Convert.ToInt32(ArrayList.Adapter(Request.Form["SpecificationsValue" + dr["id"].ToString() + ""].Split(','))[x]);

                                        gesm.AddGoodsEntitysSpecifications(ges);
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region 商品图库处理
                    // Gallery sync: hfc holds every file input in the request. The loop treats
                    // index x of hfc, of imgAlt and of hdGoodGallery as the same gallery row, so
                    // the gallery file inputs must be the only file inputs and must be in row
                    // order. If imgAlt was not posted, the whole step is skipped.
                    HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;

                    //获得文件说明
                    if (Request.Form["imgAlt"] != null)
                    {
                        string[] strGAlt = Request.Form["imgAlt"].Split(',');
                        ArrayList arrGAlt = ArrayList.Adapter(strGAlt);

                        //获得修改图库商品的Id
                        string[] strGGalleryId = Request.Form["hdGoodGallery"].Split(',');
                        ArrayList arrGGalleryId = ArrayList.Adapter(strGGalleryId);

                        for (int x = 0; x < hfc.Count; x++)
                        {
                            GoodGallery gg = new GoodGallery();
                            gg.Goods = gs.Id;

                            // A nonzero hidden id is an existing image. Its stored row supplies
                            // the id, and if no new file was chosen its three old paths are kept.
                            if (Convert.ToInt32(arrGGalleryId[x]) != 0)//修改之前的图片
                            {
                                // Rows[0] throws if the id no longer exists, which ends in the
                                // failure alert.
                                DataTable dtCachedGoodGallery = ggm.GetGoodGalleryById(Convert.ToInt32(arrGGalleryId[x]));

                                gg.Id = Convert.ToInt32(dtCachedGoodGallery.Rows[0]["id"]);

                                // A chosen file replaces the image: the three old files are
                                // removed from disk, and new paths are set below.
                                if (hfc[x].FileName != "")
                                {
                                    //删除图片
                                    System.IO.File.Delete(Server.MapPath(dtCachedGoodGallery.Rows[0]["thumbImg"].ToString()));
                                    System.IO.File.Delete(Server.MapPath(dtCachedGoodGallery.Rows[0]["smallImg"].ToString()));
                                    System.IO.File.Delete(Server.MapPath(dtCachedGoodGallery.Rows[0]["bigImg"].ToString()));
                                }
                                else
                                {
                                    gg.BigImg = dtCachedGoodGallery.Rows[0]["bigImg"].ToString();
                                    gg.SmallImg = dtCachedGoodGallery.Rows[0]["smallImg"].ToString();
                                    gg.ThumbImg = dtCachedGoodGallery.Rows[0]["thumbImg"].ToString();
                                }
                            }

                            // FileName is empty when the file input was left blank.
                            if (hfc[x].FileName != "")
                            {
                                // The base name comes from the current time with the pattern
                                // shown, and the same name and extension are used in the big,
                                // small and thumb folders.
                                string strFileName = DateTime.Now.ToString("yyyyMMddHHssffffff");

                                //生成路径
                                string strExt = ThumbnailImage.GetImageExtension(hfc[x].FileName);
                                gg.BigImg = "/cn/goods/big/" + strFileName + strExt;
                                gg.SmallImg = "/cn/goods/small/" + strFileName + strExt;
                                // The original is saved to the big path first, because both
                                // resized images are generated from that file: 500×500 for the
                                // small image and 200×200 for the thumb, on a white background.
                                gg.ThumbImg = "/cn/goods/thumb/" + strFileName + strExt;

                                //保存原始图片
                                hfc[x].SaveAs(Server.MapPath(gg.BigImg));

                                //保存压缩图片
                                ThumbnailImage ti = new ThumbnailImage();

                                //压缩中商品详细页面的图片
                                ti.GetThumbnail(Server.MapPath(gg.BigImg), Server.MapPath(gg.SmallImg), 500, 500, 1, Color.White);
                                //压缩小的商品列表图片
                                ti.GetThumbnail(Server.MapPath(gg.BigImg), Server.MapPath(gg.ThumbImg), 200, 200, 1, Color.White);
                            }

                            // The alt text is taken from the same index as the file input.
                            gg.ImgAlt = arrGAlt[x].ToString();

                            // A nonzero id updates the existing row with either its kept or its
                            // new paths; 0 inserts a new gallery row.
                            if (Convert.ToInt32(arrGGalleryId[x]) != 0)//修改之前的图片
                                ggm.ModifyGoodGallery(gg);
                            else//添加新的图片
                                ggm.AddGoodGallery(gg);
                        }
                    }
                    #endregion

                    #region 更新商品的属性
                    // Attribute sync: every stored attribute of the goods is deleted first. Then
                    // one row is added for each attribute returned for the posted goods type with
                    // state argument 1, so a changed goods type takes effect here.
                    gam.DeleteGoodsAttributeByGoods(gs.Id); //先删除商品以前的属性
                    DataTable dtAtrributes = am.GetAtrributesByGoodsTypeAndState(gs.GoodsType, 1);

                    // nIndex walks the posted text values and advances only for text kinds 0, 1, 2
                    // and 5. Example: attribute kinds [0, 3, 1] take text value 0 for the first,
                    // the radio field for the second, and text value 1 for the third.
                    int nIndex = 0;
                    if (dtAtrributes.Rows.Count > 0)
                    {
                        ArrayList arrInputValue = new ArrayList();
                        if (Request.Form["atrributesValue"] != null)
                        {
                            // GetValues returns each posted value separately, so text containing
                            // commas stays intact, unlike the comma-joined reads used for
                            // entities.
                            string[] strInputValue = Request.Form.GetValues("atrributesValue");
                            arrInputValue = ArrayList.Adapter(strInputValue);
                        }

                        for (int x = 0; x < dtAtrributes.Rows.Count; x++)
                        {
                            GoodsAttribute ga = new GoodsAttribute();
                            ga.Goods = gs.Id;
                            ga.Attributes = Convert.ToInt32(dtAtrributes.Rows[x]["id"]);
                            int nInputType = Convert.ToInt32(dtAtrributes.Rows[x]["attributeInputType"]);

                            if (nInputType == 0 || nInputType == 1 || nInputType == 2 || nInputType == 5) //文本类型的属性处理
                            {
                                // Missing text values are stored as empty, and an AttributeValue
                                // of "0" marks a text kind.
                                ga.InputValue = (arrInputValue.Count > nIndex) ? arrInputValue[nIndex].ToString() : "";
                                ga.AttributeValue = "0";
                                gam.AddGoodsAttribute(ga);
                                nIndex += 1;
                            }
                            else if (nInputType == 3) //单选类型的属性处理
                            {
                                string sa = "rdAtrributes" + dtAtrributes.Rows[x]["id"].ToString();
                                // A radio group stores the chosen value id, or null if nothing was
                                // chosen.
                                ga.AttributeValue = Request.Form[sa];
                                ga.InputValue = "";
                                gam.AddGoodsAttribute(ga);
                            }
                            else if (nInputType == 4) //多选类型的属性处理
                            {
                                string sa = "cbAtrributes" + dtAtrributes.Rows[x]["id"].ToString();
                                // Checkbox values arrive comma-joined, the same list format that
                                // AtrributesBind splits when showing them.
                                ga.AttributeValue = Request.Form[sa];
                                ga.InputValue = "";
                                gam.AddGoodsAttribute(ga);
                            }
                        }
                    }
                    #endregion

                    // On success an alert is shown, then the browser is sent to goods_list.aspx.
                    ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"goods_list.aspx\";</script>");
                }
                else
                    ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
            }
            catch
            {
                ClientScript.RegisterStartupScript(GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
            }
        }
        #endregion

        #region 页面级代码，用于压缩页面数据大小
        /// <summary>
        /// 保存页面状态到持久化介质
        /// </summary>
        /// <param name="pViewState">页面视图状态</param>
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            // Overrides view state storage. LosFormatter, with MAC enabled and
            // ViewStateCompression.MacKey as key modifier, writes base64 text. That text is
            // decoded to bytes, compressed, re-encoded and written to the hidden field __MSPVSTATE
            // instead of the default field. LoadPageStateFromPersistenceMedium must reverse these
            // steps with the same key and compression pair.
            LosFormatter los = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);

            //序列化视图状态到文本格式化形式
            System.IO.StringWriter writer = new System.IO.StringWriter();
            los.Serialize(writer, pViewState);
            // Serialize produces base64 text, which is why FromBase64String can decode it next.
            string viewStateStr = writer.ToString();

            //BASE64解码后压缩
            byte[] byteViewState = Convert.FromBase64String(viewStateStr);
            byteViewState = ViewStateCompression.Compress(byteViewState);
            string viewState = Convert.ToBase64String(byteViewState);
            //注册一个叫做__MSPVSTATE的隐藏域
            ClientScript.RegisterHiddenField("__MSPVSTATE", viewState);
        }

        /// <summary>
        /// 从持久化介质加载页面状态
        /// </summary>
        /// <returns>页面视图状态</returns>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            //BASE64解码__MSPVSTATE视图状态后解压
            string str = Request.Form.Get("__MSPVSTATE");
            // Convert.FromBase64String throws when the field is missing, so every postback must
            // carry __MSPVSTATE as written by the save override.
            byte[] byteObj = Convert.FromBase64String(str);
            // The decompressed bytes are re-encoded to base64 because LosFormatter.Deserialize
            // reads the text form it wrote, and MAC checking needs the same key modifier used when
            // saving.
            byteObj = ViewStateCompression.DeCompress(byteObj);
            LosFormatter los = new LosFormatter(true, Old_App_Code.ViewStateCompression.MacKey);
            //反序列化视图状态
            return los.Deserialize(Convert.ToBase64String(byteObj));
        }
        #endregion
    }
}
