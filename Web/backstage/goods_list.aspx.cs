using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Models;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Web.Old_App_Code;
using AjaxPro;

using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;

namespace Web.backstage
{
    public partial class goods_list : System.Web.UI.Page
    {
        protected AdminGroupManager agm = new AdminGroupManager();
        protected GoodsCategoryManager gcm = new GoodsCategoryManager();
        protected GoodsEntitysManager gem = new GoodsEntitysManager();
        protected CategoryManager cm = new CategoryManager();
        protected GoodGalleryManager ggm = new GoodGalleryManager();
        protected GoodsManager gm = new GoodsManager();
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        protected string order = "id"; //排序
        protected int ot = 1; //1为降序,2为升序
        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sGs", "<script type=\"text/javascript\">selectIsExitItem(\"selectGoods\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                btnDelete.Attributes.Add("disabled", "disabled");
                GoodsBind();
            }
        }
        protected string GetCategoryName(object category)
        {
            string str = "";
            try
            {
                string categorystr = category.ToString();
                ArrayList arr = ArrayList.Adapter(categorystr.Split(','));
                for (int i = 0; i < arr.Count; i++)
                {
                    DataTable dtCategory = cm.GetCategoryByCategoryIdentity(Convert.ToInt32(arr[i]));
                    str += i == 0 ? dtCategory.Rows[0]["categoryName"].ToString() : "," + dtCategory.Rows[0]["categoryName"].ToString();
                }
            }
            catch
            {
            }
            return str;
        }
        /// <summary>
        /// 判断是否为合法的字段名
        /// </summary>
        private static bool IsFieldName(string name)
        {
            return name != null && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_.]*$");
        }
        /// <summary>
        /// 供应商只能删除自己新增的商品
        /// </summary>
        private bool CanDeleteGoods(int goodsId)
        {
            Admin admin = Session["admin_user"] as Admin;
            DataTable dtGroup = agm.GetAdminGroupById(admin.GroupId);
            if (dtGroup.Rows.Count == 0 || Convert.ToInt32(dtGroup.Rows[0]["isSupplier"]) != 1)
                return true;
            DataTable dtGoods = gm.GetGoodsById(goodsId);
            return dtGoods.Rows.Count > 0 && Convert.ToInt32(dtGoods.Rows[0]["creator"]) == admin.Id;
        }
        /// <summary>
        /// 绑定商品列表
        /// </summary>
        private void GoodsBind()
        {
            try
            {
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                if (Request.QueryString["or"] != null && IsFieldName(Request.QueryString["or"]))
                    order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);
                pl.TblName = "view_goods";
                pl.StrGetFields = "id,goodsName,goodsNo,category,salePrice,isShelves,isBest,isNew,isTopSelling,inventory,isFromFreight";
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = ot;
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsFieldName(Request.QueryString["t"]))
                {
                    kw = Request.QueryString["kw"];
                    if (Request.QueryString["t"] != "categoryName")
                        pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                    else
                        pl.StrWhere = "id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.categoryName like '%" + kw.Replace("'", "''") + "%') and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else
                    pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                //如果当前Session为供应商，只能取出自己新增的商品
                Admin admin = Session["admin_user"] as Admin;
                DataTable dt1 = agm.GetAdminGroupById(admin.GroupId);
                if (dt1.Rows.Count > 0)
                    if (Convert.ToInt32(dt1.Rows[0]["isSupplier"]) == 1)
                        pl.StrWhere += " and creator=" + admin.Id;

                DataTable dtCount = plm.GetPageList(pl);
                total = Convert.ToInt32(dtCount.Rows[0]["Total"]);

                pl.DoCount = 0;
                DataTable dtPaget = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dtPaget, total);
                if (dtPaget.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptGoods.DataSource = dtPaget.DefaultView;
                rptGoods.DataBind();
            }
            catch
            {
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            string serials = Request.Form["Item"];
            if (serials.Contains(","))
            {
                string[] array = serials.Split(',');
                foreach (string s in array)
                {
                    DataTable dtGallery = ggm.GetGoodGalleryByGoods(Convert.ToInt32(s));
                    if (CanDeleteGoods(Convert.ToInt32(s)) && gm.DeleteGoods(Convert.ToInt32(s)))
                    {
                        foreach (DataRow dr in dtGallery.Rows)
                        {
                            if (dr["thumbImg"].ToString() != "" && File.Exists(Server.MapPath(dr["thumbImg"].ToString())))//判断图片是否存在
                                File.Delete(Server.MapPath(dr["thumbImg"].ToString()));//删除图片
                            if (dr["smallImg"].ToString() != "" && File.Exists(Server.MapPath(dr["smallImg"].ToString())))//判断图片是否存在
                                File.Delete(Server.MapPath(dr["smallImg"].ToString()));//删除图片
                            if (dr["bigImg"].ToString() != "" && File.Exists(Server.MapPath(dr["bigImg"].ToString())))//判断图片是否存在
                                File.Delete(Server.MapPath(dr["bigImg"].ToString()));//删除图片
                        }
                    }
                }
            }
            else
            {
                DataTable dtGallery = ggm.GetGoodGalleryByGoods(Convert.ToInt32(serials));
                if (CanDeleteGoods(Convert.ToInt32(serials)) && gm.DeleteGoods(Convert.ToInt32(serials)))
                {
                    foreach (DataRow dr in dtGallery.Rows)
                    {
                        if (dr["thumbImg"].ToString() != "" && File.Exists(Server.MapPath(dr["thumbImg"].ToString())))//判断图片是否存在
                            File.Delete(Server.MapPath(dr["thumbImg"].ToString()));//删除图片
                        if (dr["smallImg"].ToString() != "" && File.Exists(Server.MapPath(dr["smallImg"].ToString())))//判断图片是否存在
                            File.Delete(Server.MapPath(dr["smallImg"].ToString()));//删除图片
                        if (dr["bigImg"].ToString() != "" && File.Exists(Server.MapPath(dr["bigImg"].ToString())))//判断图片是否存在
                            File.Delete(Server.MapPath(dr["bigImg"].ToString()));//删除图片
                    }
                }
            }
            Response.Redirect(url);
        }

        /// <summary>
        /// 事件响应
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void rptGoods_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            
            int id = Convert.ToInt32(e.CommandArgument);

            switch (e.CommandName)
            {
                case "del":
                    DataTable dtGallery = ggm.GetGoodGalleryByGoods(id);
                    if (CanDeleteGoods(id) && gm.DeleteGoods(id))
                    {
                        foreach (DataRow dr in dtGallery.Rows)
                        {
                            if (dr["thumbImg"].ToString() != "" && File.Exists(Server.MapPath(dr["thumbImg"].ToString())))//判断图片是否存在
                                File.Delete(Server.MapPath(dr["thumbImg"].ToString()));//删除图片
                            if (dr["smallImg"].ToString() != "" && File.Exists(Server.MapPath(dr["smallImg"].ToString())))//判断图片是否存在
                                File.Delete(Server.MapPath(dr["smallImg"].ToString()));//删除图片
                            if (dr["bigImg"].ToString() != "" && File.Exists(Server.MapPath(dr["bigImg"].ToString())))//判断图片是否存在
                                File.Delete(Server.MapPath(dr["bigImg"].ToString()));//删除图片
                        }
                        Response.Redirect(url);
                    }
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + url + "';</script>");
                    break;
                default:
                    break;
            }
        }
        #region // ViewState 的压缩与解压
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            LosFormatter lf = new LosFormatter(true, ViewStateCompression.MacKey);
            System.IO.StringWriter writer = new System.IO.StringWriter();
            lf.Serialize(writer, pViewState);
            string vsString = writer.ToString();
            byte[] pBytes = System.Convert.FromBase64String(vsString);
            pBytes = ViewStateCompression.Compress(pBytes);
            vsString = System.Convert.ToBase64String(pBytes);
            this.ClientScript.RegisterHiddenField("__MSPVSTATE", vsString);
        }
        protected override object LoadPageStateFromPersistenceMedium()
        {
            string vsString = Request.Form.Get("__MSPVSTATE");
            byte[] pBytes = System.Convert.FromBase64String(vsString);
            pBytes = ViewStateCompression.DeCompress(pBytes);
            string stateString = System.Convert.ToBase64String(pBytes);
            LosFormatter lf = new LosFormatter(true, ViewStateCompression.MacKey);
            return lf.Deserialize(stateString);
        }
        #endregion
        /// <summary>
        /// 导出至Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                string term = "";
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsFieldName(Request.QueryString["t"]))
                {
                    kw = Request.QueryString["kw"];
                    if (Request.QueryString["t"] != "categoryName")
                        term = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                    else
                        term = "tb_goods.id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.categoryName like '%" + kw.Replace("'", "''") + "%') and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else
                    term = "languageVersion='" + Session["language_version"].ToString() + "'";
                DataTable dt = gm.GetAllGoodsByTerm(term);
                ExcelHelper.ExportDataTableToExcel(dt, DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".xls", "商品列表");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 从Excel导入到Sql Server数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {

            try
            {
                string ext = Path.GetExtension(fileExcel.PostedFile.FileName).ToLower();
                if (ext != ".xls" && ext != ".xlsx")
                    return;
                string localFileName = Server.MapPath("/cn/excel/" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ext);
                fileExcel.PostedFile.SaveAs(localFileName);


                DataTable dtExcel = ExcelHelper.ImportDataTableFromExcel(localFileName, "商品列表", 0);
                ArrayList errorRow = new ArrayList();
                int updated = 0;
                int id = 0;
                foreach (DataRow row in dtExcel.Rows)
                {
                    Goods m = new Goods();
                    if (row["商品序号"].ToString() != "")//如果存在商品编号
                    {
                        m.Id = Convert.ToInt32(row["商品序号"]);
                        if (row["商品分类"].ToString() != "" && row["品牌"].ToString() != "" && row["是否精品"].ToString() != "" && row["是否新品"].ToString() != "" && row["是否上架"].ToString() != "" && row["是否热销"].ToString() != "" && row["是否打折促销"].ToString() != "" && row["是否参与会员打折"].ToString() != "" && row["是否订单满额免运费"].ToString() != "" && row["是否订单满额打折"].ToString() != "" && row["是否订单满额减少"].ToString() != "" && row["是否订单满额赠送礼品"].ToString() != "" && row["是否订单满额赠送积分"].ToString() != "" && row["是否免运费"].ToString() != "" && row["运费模版"].ToString() != "")//如果所有字段都不为空
                        {
                            m.CategoryId = row["商品分类"].ToString();
                            m.Brand = Convert.ToInt32(row["品牌"]);
                            m.GoodsName = row["商品名称"].ToString();
                            m.GoodsNo = row["商品编号"].ToString();
                            m.Origin = row["产地"].ToString();
                            m.IsBest = Convert.ToInt32(row["是否精品"]);
                            m.IsNew = Convert.ToInt32(row["是否新品"]);
                            m.IsShelves = Convert.ToInt32(row["是否上架"]);
                            m.IsTopSelling = Convert.ToInt32(row["是否热销"]);
                            m.IsPromote = Convert.ToInt32(row["是否打折促销"]);
                            m.IsUserDiscount = Convert.ToInt32(row["是否参与会员打折"]);
                            m.IsOrderFromFreight = Convert.ToInt32(row["是否订单满额免运费"]);
                            m.IsDiscount = Convert.ToInt32(row["是否订单满额打折"]);
                            m.IsTotalReduce = Convert.ToInt32(row["是否订单满额减少"]);
                            m.IsGifts = Convert.ToInt32(row["是否订单满额赠送礼品"]);
                            m.IsSendIntegral = Convert.ToInt32(row["是否订单满额赠送积分"]);
                            m.IsFromFreight = Convert.ToInt32(row["是否免运费"]);
                            m.FreightTemplate = Convert.ToInt32(row["运费模版"]);

                            DataTable dtGoods = gm.GetGoodsById(m.Id);
                            if (dtGoods.Rows.Count > 0)
                            {
                                DataRow dr = dtGoods.Rows[0];
                                m.GoodsType = Convert.ToInt32(dr["goodsType"]);
                                m.Keywords = dr["keywords"].ToString();
                                m.Description = dr["description"].ToString();
                                m.GoodsRemark = dr["goodsRemark"].ToString();
                                if (gm.ModifyGoods(m))
                                {
                                    updated++;
                                    string[] category = m.CategoryId.Split(',');
                                    ArrayList arrCategory = new ArrayList();
                                    DataTable dtGoodsCategory = gcm.GetGoodsCategoryByGoods(m.Id);
                                    GoodsCategory gc = new GoodsCategory();
                                    gc.Goods = m.Id;
                                    foreach (DataRow drGoodsCategory in dtGoodsCategory.Rows)
                                    {
                                        arrCategory.Add(drGoodsCategory["category"].ToString());
                                        if (!category.Contains(drGoodsCategory["category"].ToString()))//如果商品分类不在该数组当中
                                            gcm.DeleteGoodsCategory(Convert.ToInt32(drGoodsCategory["id"]));
                                    }
                                    foreach(string s in category)
                                    {
                                        if (!arrCategory.Contains(s))
                                        {
                                            gc.Category = Convert.ToInt32(s);
                                            gcm.AddGoodsCategory(gc);
                                        }
                                    }
                                }
                            }

                            GoodsEntitys ge = new GoodsEntitys();
                            ge.Goods = m.Id;
                            ge.BarCode = row["商品条形码"].ToString();
                            ge.GoodsArtno = row["商品货号"].ToString();
                            ge.SalePrice =Convert.ToDecimal(row["销售价格"]);
                            ge.MarketPrice = Convert.ToDecimal(row["市场价格"]);
                            ge.CostPrice = Convert.ToDecimal(row["成本价格"]);
                            ge.GiveIntegral = Convert.ToInt32(row["购买商品赠送积分"]);
                            ge.GoodsWeight = Convert.ToDecimal(row["重量"]);
                            ge.WeightUnit = row["单位"].ToString();
                            ge.Integral = 0;
                            ge.Inventory = Convert.ToInt32(row["库存"]);
                            if (row["销售序号"].ToString() != "")
                            {
                                ge.Id = Convert.ToInt32(row["销售序号"]);
                                gem.ModifyGoodsEntitys(ge);
                            }
                            else
                                gem.AddGoodsEntitys(ge);
                        }
                        else
                        {
                            GoodsEntitys ge = new GoodsEntitys();
                            ge.Goods = m.Id;
                            ge.BarCode = row["商品条形码"].ToString();
                            ge.GoodsArtno = row["商品货号"].ToString();
                            ge.SalePrice = Convert.ToDecimal(row["销售价格"]);
                            ge.MarketPrice = Convert.ToDecimal(row["市场价格"]);
                            ge.CostPrice = Convert.ToDecimal(row["成本价格"]);
                            ge.GiveIntegral = Convert.ToInt32(row["购买商品赠送积分"]);
                            ge.GoodsWeight = Convert.ToDecimal(row["重量"]);
                            ge.WeightUnit = row["单位"].ToString();
                            ge.Integral = 0;
                            ge.Inventory = Convert.ToInt32(row["库存"]);
                            if (row["销售序号"].ToString() != "")
                            {
                                ge.Id = Convert.ToInt32(row["销售序号"]);
                                gem.ModifyGoodsEntitys(ge);
                            }
                            else
                                gem.AddGoodsEntitys(ge);
                        }
                        
                    }
                    else
                    {
                        if (row["商品分类"].ToString() != "" && row["品牌"].ToString() != "" && row["是否精品"].ToString() != "" && row["是否新品"].ToString() != "" && row["是否上架"].ToString() != "" && row["是否热销"].ToString() != "" && row["是否打折促销"].ToString() != "" && row["是否参与会员打折"].ToString() != "" && row["是否订单满额免运费"].ToString() != "" && row["是否订单满额打折"].ToString() != "" && row["是否订单满额减少"].ToString() != "" && row["是否订单满额赠送礼品"].ToString() != "" && row["是否订单满额赠送积分"].ToString() != "" && row["是否免运费"].ToString() != "" && row["运费模版"].ToString() != "")//如果所有字段都不为空
                        {
                            m.CategoryId = row["商品分类"].ToString();
                            m.Brand = Convert.ToInt32(row["品牌"]);
                            m.GoodsName = row["商品名称"].ToString();
                            m.GoodsNo = row["商品编号"].ToString();
                            m.Origin = row["产地"].ToString();
                            m.IsBest = Convert.ToInt32(row["是否精品"]);
                            m.IsNew = Convert.ToInt32(row["是否新品"]);
                            m.IsShelves = Convert.ToInt32(row["是否上架"]);
                            m.IsTopSelling = Convert.ToInt32(row["是否热销"]);
                            m.IsPromote = Convert.ToInt32(row["是否打折促销"]);
                            m.IsUserDiscount = Convert.ToInt32(row["是否参与会员打折"]);
                            m.IsOrderFromFreight = Convert.ToInt32(row["是否订单满额免运费"]);
                            m.IsDiscount = Convert.ToInt32(row["是否订单满额打折"]);
                            m.IsTotalReduce = Convert.ToInt32(row["是否订单满额减少"]);
                            m.IsGifts = Convert.ToInt32(row["是否订单满额赠送礼品"]);
                            m.IsSendIntegral = Convert.ToInt32(row["是否订单满额赠送积分"]);
                            m.IsFromFreight = Convert.ToInt32(row["是否免运费"]);
                            m.FreightTemplate = Convert.ToInt32(row["运费模版"]);
                            m.GoodsType = 0;
                            m.Keywords = "";
                            m.Description = "";
                            m.GoodsRemark = "";
                            Admin admin = Session["admin_user"] as Admin;
                            m.Creator = admin.Id;
                            m.LanguageVersion = Session["language_version"].ToString();
                            m.Id = gm.AddGoods(m);
                            if (m.Id != 0)
                            {
                                id = m.Id;
                                updated++;
                                string[] category = m.CategoryId.Split(',');
                                GoodsCategory gc = new GoodsCategory();
                                foreach (string s in category)
                                {
                                    gc.Goods = m.Id;
                                    gc.Category = Convert.ToInt32(s);
                                    gcm.AddGoodsCategory(gc);
                                }
                            }

                            GoodsEntitys ge = new GoodsEntitys();
                            ge.Goods = m.Id;
                            ge.BarCode = row["商品条形码"].ToString();
                            ge.GoodsArtno = row["商品货号"].ToString();
                            ge.SalePrice = Convert.ToDecimal(row["销售价格"]);
                            ge.MarketPrice = Convert.ToDecimal(row["市场价格"]);
                            ge.CostPrice = Convert.ToDecimal(row["成本价格"]);
                            ge.GiveIntegral = Convert.ToInt32(row["购买商品赠送积分"]);
                            ge.GoodsWeight = Convert.ToDecimal(row["重量"]);
                            ge.WeightUnit = row["单位"].ToString();
                            ge.Integral = 0;
                            ge.Inventory = Convert.ToInt32(row["库存"]);
                            gem.AddGoodsEntitys(ge);
                        }
                        else
                        {
                            GoodsEntitys ge1 = new GoodsEntitys();
                            ge1.Goods = id;
                            ge1.BarCode = row["商品条形码"].ToString();
                            ge1.GoodsArtno = row["商品货号"].ToString();
                            ge1.SalePrice = Convert.ToDecimal(row["销售价格"]);
                            ge1.MarketPrice = Convert.ToDecimal(row["市场价格"]);
                            ge1.CostPrice = Convert.ToDecimal(row["成本价格"]);
                            ge1.GiveIntegral = Convert.ToInt32(row["购买商品赠送积分"]);
                            ge1.GoodsWeight = Convert.ToDecimal(row["重量"]);
                            ge1.WeightUnit = row["单位"].ToString();
                            ge1.Integral = 0;
                            ge1.Inventory = Convert.ToInt32(row["库存"]);
                            gem.AddGoodsEntitys(ge1);

                        }
                    }
                }
                if (File.Exists(localFileName))
                    File.Delete(localFileName);
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功,共更新" + updated + "条商品信息！\");location.href=\"goods_list.aspx\";</script>");
            }
            catch
            {
            }
        }
    }
}
