using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using AjaxPro;

namespace Web.Old_App_Code
{
    public class Goods_ajax
    {
        /// <summary>
        /// AttributeManager        
        /// </summary>
        protected BLL.AttributesManager am = new BLL.AttributesManager();
        /// <summary>
        /// BrandManager
        /// </summary>
        protected BLL.BrandManager bm = new BLL.BrandManager();
        /// <summary>
        /// SpecificationsManager
        /// </summary>
        protected BLL.SpecificationsManager sm = new BLL.SpecificationsManager();
        /// <summary>
        /// SpecificationsValueManager
        /// </summary>
        protected BLL.SpecificationsValueManager svm = new BLL.SpecificationsValueManager();
        /// <summary>
        /// GoodGalleryManager
        /// </summary>
        protected BLL.GoodGalleryManager ggm = new BLL.GoodGalleryManager();
        /// <summary>
        /// GoodsEntitysManager
        /// </summary>
        protected BLL.GoodsEntitysManager gem = new BLL.GoodsEntitysManager();

        /// <summary>
        /// Goods_ajax，构造器
        /// </summary>
        public Goods_ajax()
        { }

        /// <summary>
        /// 获得商品类型属性
        /// </summary>
        public Array GetAtrributesByGoodsType(object goodsType, object ruId)
        {
            ArrayList data = new ArrayList();
            try
            {
                DataTable dt = am.GetAtrributesByGoodsTypeAndState(Convert.ToInt32(goodsType), 1);
            }
            catch
            { }
            return data.ToArray();
        }

        /// <summary>
        /// 获得商品条形码检查
        /// </summary>
        [AjaxMethod]
        public bool CheckBarCode(object barCode, object geId)
        {
            bool result = false;
            try
            {
                result = gem.CheckBarCode(barCode.ToString(), Convert.ToInt32(geId));
            }
            catch
            { result = true; }
            return result;
        }

        /// <summary>
        /// 获得商品货号检查
        /// </summary>
        [AjaxMethod]
        public bool CheckGoodsArtno(object goodsArtno, object geId)
        {
            bool result = false;
            try
            {
                result = gem.CheckGoodsArtno(goodsArtno.ToString(), Convert.ToInt32(geId));
            }
            catch
            { result = true; }
            return result;
        }

        /// <summary>
        /// 获取属性表单
        /// </summary>
        [AjaxMethod]
        public string GetAtrributesForm(object goodsType, object state)
        {
            string result = "";
            try
            {
                DataTable dt = am.GetAtrributesByGoodsTypeAndState(Convert.ToInt32(goodsType), Convert.ToInt32(state));
                if (dt.Rows.Count > 0)
                {
                    result += "<table cellspacing=\"0\" cellpadding=\"0\">";
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (Convert.ToInt32(dr["isRequired"]) == 0)
                        {
                            switch (Convert.ToInt32(dr["attributeInputType"]))
                            {
                                case 0:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input name=\"atrributesValue\" type=\"text\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>";
                                    break;
                                case 1:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input name=\"atrributesValue\" type=\"text\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<48 || event.keyCode>57)) event.returnValue=false\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>";
                                    break;
                                case 2:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input name=\"atrributesValue\" type=\"text\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<65 || event.keyCode>90)&&(event.keyCode<97 || event.keyCode>122)) event.returnValue=false\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>";
                                    break;
                                case 3:
                                    DataTable sdt = new BLL.AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">";
                                    foreach (DataRow sdr in sdt.Rows)
                                    {
                                        result += "<input name=\"rdAtrributes" + dr["id"].ToString() + "\" type=\"radio\" value=\"" + sdr["id"].ToString() + "\" />" + sdr["value"].ToString() + "";
                                    }

                                    result += "<input name=\"hdAtrributes\" type=\"hidden\" value=\"rdAtrributes" + dr["id"].ToString() + "\" title=\"" + dr["attributeName"].ToString() + "\" /></td></tr>";
                                    break;
                                case 4:
                                    DataTable cbsdt = new BLL.AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">";
                                    foreach (DataRow sdr in cbsdt.Rows)
                                    {
                                        result += "<input type=\"checkbox\" name=\"cbAtrributes" + dr["id"].ToString() + "\" value=\"" + sdr["id"].ToString() + "\" />" + sdr["value"].ToString() + "";
                                    }
                                    result += "</td></tr>";
                                    break;
                                case 5:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input id=\"txtAtrributes" + dr["id"].ToString() + "\" name=\"atrributesValue\" type=\"text\" onfocus=\"new WdatePicker(this,'%Y-%M-%D',true,'default')\" style=\"ime-mode:disabled\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"0\" /></td></tr>";
                                    break;
                            }
                        }
                        else
                        {
                            switch (Convert.ToInt32(dr["attributeInputType"]))
                            {
                                case 0:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" /><input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>";
                                    break;
                                case 1:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<48 || event.keyCode>57)) event.returnValue=false\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>";
                                    break;
                                case 2:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" style=\"ime-mode:disabled\" onpaste=\"return false\" onkeydown=\"if(event.keyCode==13)event.keyCode=9\" onKeyPress=\"if ((event.keyCode<65 || event.keyCode>90)&&(event.keyCode<97 || event.keyCode>122)) event.returnValue=false\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>";
                                    break;
                                case 3:
                                    DataTable sdt1 = new BLL.AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">";
                                    foreach (DataRow sdr in sdt1.Rows)
                                    {
                                        result += "<input name=\"rdAtrributes" + dr["id"].ToString() + "\" type=\"radio\" value=\"" + sdr["id"].ToString() + "\" />" + sdr["value"].ToString() + "";
                                    }

                                    result += "<input name=\"hdAtrributes\" type=\"hidden\" value=\"rdAtrributes" + dr["id"].ToString() + "\" title=\"" + dr["attributeName"].ToString() + "\" /></td></tr>";
                                    break;
                                case 4:
                                    DataTable cbsdt1 = new BLL.AttributeValueManager().GetAttributeValueByAttribute(Convert.ToInt32(dr["id"]));
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\">";
                                    foreach (DataRow sdr in cbsdt1.Rows)
                                    {
                                        result += "<input type=\"checkbox\" name=\"cbAtrributes" + dr["id"].ToString() + "\" value=\"" + sdr["id"].ToString() + "\" />" + sdr["value"].ToString() + "";
                                    }
                                    result += "<input name=\"hdAtrributes\" type=\"hidden\" value=\"cbAtrributes" + dr["id"].ToString() + "\" title=\"" + dr["attributeName"].ToString() + "\" /></td></tr>";
                                    break;
                                case 5:
                                    result += "<tr><td class=\"td_title\">" + dr["attributeName"] + "：</td><td class=\"td_content\"><input title=\"" + dr["attributeName"].ToString() + "\" name=\"atrributesValue\" type=\"text\" onfocus=\"new WdatePicker(this,'%Y-%M-%D',true,'default')\" style=\"ime-mode:disabled\" />";
                                    result += "<input name=\"hdAtrributesValue\" type=\"hidden\" value=\"1\" /></td></tr>";
                                    break;
                            }
                        }
                    }
                    result += "</table>";
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 获得品牌
        /// </summary>
        [AjaxMethod]
        public string GetBrandByCategoryIdentity(object categoryIdentity)
        {
            string result = "";
            try
            {
                string ic = categoryIdentity.ToString();
                Array data = ic.Split(',');
                DataTable brandData = new DataTable();
                ArrayList alrbrand = new ArrayList();
                bool isBrand = false;
                foreach (string c in data)
                {
                    DataTable dt = bm.GetBrandByCategoryIdentity(Convert.ToInt32(c));
                    if (isBrand == false)
                    {
                        brandData = dt.Clone();
                        brandData.Clear();
                        isBrand = true;
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (alrbrand.Contains(dr["id"].ToString()) == false)
                        {
                            alrbrand.Add(dr["id"].ToString());
                            brandData.Rows.Add(dr.ItemArray);
                        }
                    }
                }

                result += "<select id=\"selectBrand\" name=\"brand\"><option value=\"0\">请选择品牌...</option>";
                foreach (DataRow dr in brandData.Rows)
                {
                    result += "<option value=\"" + dr["id"].ToString() + "\">" + dr["brandName"].ToString() + "</option>";
                }
                result += "</select>";
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 获得规格
        /// </summary>
        [AjaxMethod]
        public string GetSpecificationsById(object id)
        {
            string result = "";
            try
            {
                DataTable sdt = sm.GetSpecificationsById(Convert.ToInt32(id));
                string showType = "";
                if (Convert.ToInt32(sdt.Rows[0]["showType"]) == 0)
                    showType = "平铺显示";
                else
                    showType = "下拉显示";
                result += "<div style=\"font-weight:bold; height:20px;\">" + sdt.Rows[0]["specificationsName"].ToString()
                    + "</div><div style=\"height:20px;\">" + sdt.Rows[0]["remark"].ToString()
                    + "【显示类型：" + showType + "】</div><div>";
                DataTable dt = svm.GetSpecificationsValueBySpecifications(Convert.ToInt32(id));
                foreach (DataRow dr in dt.Rows)
                {
                    if (Convert.ToInt32(sdt.Rows[0]["specificationsType"]) == 0)
                        result += "<span style=\"border:solid 1px #646464;\">" + dr["specificationsValueName"].ToString() + "</span>&nbsp;&nbsp;";
                    else
                        result += "<span style=\"border:solid 1px #646464;\">" + "<img alt=\"" + dr["specificationsValueName"].ToString() + "\" src=\"" + dr["specificationsValueImage"].ToString() + "\" />" + "</span>&nbsp;&nbsp;";
                }
                result += "</div>";
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 根据规格编号获得其名称
        /// </summary>
        [AjaxMethod]
        public string GetSpecificationsNameById(object id)
        {
            return sm.GetSpecificationsById(Convert.ToInt32(id)).Rows[0]["specificationsName"].ToString();
        }

        /// <summary>
        /// 根据规格编号获得其规格值名称
        /// </summary>
        [AjaxMethod]
        public string GetSpecificationsValueNameById(object id)
        {
            string result = "<select name=\"SpecificationsValue" + id.ToString() + "\">";
            try
            {
                DataTable dt = svm.GetSpecificationsValueBySpecifications(Convert.ToInt32(id));
                foreach (DataRow dr in dt.Rows)
                {
                    result += "<option value=\"" + dr["id"] + "\">" + dr["specificationsValueName"] + "</option>";
                }
            }
            catch
            { }
            result += "</select>";
            return result;
        }

        /// <summary>
        /// 根据相册编号删除相册
        /// </summary>
        [AjaxMethod]
        public bool DeleteGoodGalleryById(object id)
        {
            bool result = false;
            try
            {
                DataTable gdt = ggm.GetGoodGalleryById(Convert.ToInt32(id));
                if (ggm.DeleteGoodGallery(Convert.ToInt32(id)))
                {
                    result = true;
                    File.Delete(HttpContext.Current.Server.MapPath(gdt.Rows[0]["thumbImg"].ToString()));
                    File.Delete(HttpContext.Current.Server.MapPath(gdt.Rows[0]["smallImg"].ToString()));
                    File.Delete(HttpContext.Current.Server.MapPath(gdt.Rows[0]["bigImg"].ToString()));
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// 根据编号删除商品实体
        /// </summary>
        [AjaxMethod]
        public bool DeleteGoodsEntitysById(object id)
        {
            bool result = false;
            try
            {
                if (gem.DeleteGoodsEntitys(Convert.ToInt32(id)))
                    result = true;
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// GetSpecificationsByLanguageVersion
        /// </summary>
        [AjaxMethod]
        public Array GetSpecificationsByLanguageVersion()
        {
            ArrayList data = new ArrayList();
            try
            {
                DataTable dt = sm.GetSpecificationsByLanguageVersion(HttpContext.Current.Session["language_version"].ToString());
                foreach (DataRow dr in dt.Rows)
                {
                    data.Add(dr["id"]);
                }
            }
            catch
            { }
            return data.ToArray();
        }
    }
}
