/*
 * Turns one uploaded image into a new goods record in the back office. The goods row is saved from
 * request parameters first. Then come one category link per comma-separated category id, and one
 * goods entity per comma-separated sale price together with that entity's specification links.
 * Last comes a gallery row pointing at the saved image and two resized copies. The response is "1"
 * when the gallery row is saved, and "0" when the file is absent or fails the image check, when
 * the gallery save fails, or when an exception is thrown.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using BLL;
using Models;

namespace Web.backstage
{
    /// <summary>
    /// goods_batch_add1 的摘要说明
    /// </summary>
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
    public class goods_batch_add1 : System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        protected Goods gs = new Goods();//商品实体
        protected GoodsManager gm = new GoodsManager();//商品业务处理
        /// <summary>
        /// gc is a single instance reused for every category link; each loop pass overwrites Goods
        /// and Category before saving.
        /// </summary>
        protected GoodsCategory gc = new GoodsCategory();//商品分类实体
        protected GoodsCategoryManager gcm = new GoodsCategoryManager();//商品分类业务处理
        protected GoodsEntitysManager gem = new GoodsEntitysManager();//商品实例业务处理
        protected SpecificationsManager sm = new SpecificationsManager();//规格业务处理
        protected GoodsEntitysSpecificationsManager gesm = new GoodsEntitysSpecificationsManager();//商品实例规格关系业务处理
        protected GoodGalleryManager ggm = new GoodGalleryManager();//商品画廊业务处理

        public void ProcessRequest(System.Web.HttpContext context)
        {
            try
            {
                // "Filedata" is the multipart field the upload posts; when it is absent, file is
                // null and the else branch answers "0".
                System.Web.HttpPostedFile file = context.Request.Files["Filedata"];//获得图片文件
                // HasImageExtension decodes the stream, so a non-image renamed to ".jpg" is
                // rejected before anything is saved.
                if (file != null && HasImageExtension(file))
                {
                    //为商品实体赋值
                    gs.CategoryId = context.Request.Params["cid"];
                    // Convert.ToInt32 turns a missing (null) parameter into 0, while non-numeric
                    // text throws and the outer catch answers "0"; the same holds for the flags
                    // below.
                    gs.Brand = Convert.ToInt32(context.Request.Params["bid"]);
                    gs.GoodsType = 0;
                    // The goods name is the upload's file name without extension, e.g.
                    // "red-cup.jpg" gives "red-cup".
                    gs.GoodsName = System.IO.Path.GetFileNameWithoutExtension(file.FileName);
                    // GoodsNo is a timestamp with six fractional-second digits; it is reused below
                    // as the base name of all three image files.
                    gs.GoodsNo = DateTime.Now.ToString("yyyyMMddHHmmssffffff");
                    gs.Origin = "";
                    gs.IsBest = Convert.ToInt32(context.Request.Params["isBest"]);
                    gs.IsNew = Convert.ToInt32(context.Request.Params["isNew"]);
                    gs.IsTopSelling = Convert.ToInt32(context.Request.Params["isTopSelling"]);
                    gs.IsShelves = Convert.ToInt32(context.Request.Params["isShelves"]);
                    gs.IsPromote = Convert.ToInt32(context.Request.Params["isPromote"]);
                    gs.IsUserDiscount = Convert.ToInt32(context.Request.Params["isUserDiscount"]);
                    gs.IsOrderFromFreight = Convert.ToInt32(context.Request.Params["isOrderFromFreight"]);
                    gs.IsDiscount = Convert.ToInt32(context.Request.Params["isDiscount"]);
                    gs.IsTotalReduce = Convert.ToInt32(context.Request.Params["isTotalReduce"]);
                    gs.IsGifts = Convert.ToInt32(context.Request.Params["isGifts"]);
                    gs.IsSendIntegral = Convert.ToInt32(context.Request.Params["isSendIntegral"]);
                    gs.IsFromFreight = Convert.ToInt32(context.Request.Params["isFromFreight"]);
                    // When IsFromFreight is 1, tid is not read and template 0 is stored.
                    gs.FreightTemplate = (gs.IsFromFreight == 1) ? 0 : Convert.ToInt32(context.Request.Params["tid"]);
                    gs.Keywords = context.Request.Params["kw"];
                    gs.Description = context.Request.Params["description"];
                    gs.GoodsRemark = context.Request.Params["gr"];
                    // Session access comes from IRequiresSessionState; with no admin in session,
                    // admin is null, admin.Id throws, and the catch answers "0" before the goods
                    // row is written.
                    Admin admin = context.Session["admin_user"] as Admin;
                    gs.Creator = admin.Id;
                    gs.LanguageVersion = context.Request.Params["language_version"];
                    // AddGoods returns the new id, and 0 is taken as failure, which skips all the
                    // dependent rows.
                    gs.Id = gm.AddGoods(gs);//添加商品信息
                    if (gs.Id != 0)//商品信息添加成功
                    {
                        //添加商品分类
                        //根据经过分割后的字符串进行商品分类的添加操作
                        Array arrCategory = gs.CategoryId.Split(',');
                        // cid such as "3,7" yields two category links for this goods id.
                        foreach (string str in arrCategory)
                        {
                            gc.Goods = gs.Id;
                            gc.Category = Convert.ToInt32(str);
                            gcm.AddGoodsCategory(gc);
                        }
                        //添加商品实体											 
                        //产品价格
                        ArrayList arr1 = ArrayList.Adapter(context.Request.Params["salePrice"].Split(','));
                        //产品成本
                        ArrayList arr2 = ArrayList.Adapter(context.Request.Params["costPrice"].Split(','));
                        //产品市场价
                        ArrayList arr3 = ArrayList.Adapter(context.Request.Params["marketPrice"].Split(','));
                        //赠送积分数
                        ArrayList arr4 = ArrayList.Adapter(context.Request.Params["giveIntegral"].Split(','));
                        //商品重量
                        ArrayList arr5 = ArrayList.Adapter(context.Request.Params["goodsWeight"].Split(','));
                        //重量单位
                        ArrayList arr7 = ArrayList.Adapter(context.Request.Params["weightUnit"].Split(','));
                        //商品库存
                        ArrayList arr8 = ArrayList.Adapter(context.Request.Params["inventory"].Split(','));
                        // salePrice sets the entity count; the other six lists are read at the
                        // same index, so each needs at least as many comma-separated items, or
                        // indexing throws and the catch answers "0".
                        for (int i = 0; i < arr1.Count; i++)
                        {
                            GoodsEntitys ges = new GoodsEntitys();
                            ges.Goods = gs.Id;
                            // Barcode and article number share one timestamp string.
                            ges.BarCode = DateTime.Now.ToString("yyyyMMddHHmmssffffff");
                            ges.GoodsArtno = ges.BarCode;
                            ges.SalePrice = Convert.ToDecimal(arr1[i]);
                            ges.CostPrice = Convert.ToDecimal(arr2[i]);
                            ges.MarketPrice = Convert.ToDecimal(arr3[i]);
                            ges.Integral = 0;
                            ges.GiveIntegral = Convert.ToInt32(arr4[i]);
                            ges.GoodsWeight = Convert.ToDecimal(arr5[i]);
                            ges.WeightUnit = arr7[i].ToString();
                            ges.Inventory = Convert.ToInt32(arr8[i]);
                            ges.Id = gem.AddGoodsEntitys(ges);//添加商品实例
                            if (ges.Id != 0)//保存成功
                            {
                                //添加商品实体与商品规格关系
                                GoodsEntitysSpecifications gesy = new GoodsEntitysSpecifications();
                                // The specification list for the goods' language version is
                                // reloaded for every entity.
                                DataTable dt = sm.GetSpecificationsByLanguageVersion(gs.LanguageVersion);
                                System.Collections.ArrayList arr = new System.Collections.ArrayList();
                                System.Collections.ArrayList arrStr1 = new System.Collections.ArrayList();
                                System.Collections.ArrayList arrStr2 = new System.Collections.ArrayList();
                                if (context.Request.Params["specifications"] != null)
                                {
                                    // Groups look like
                                    // "SpecificationsValue5：12,13-SpecificationsValue9：40,41" with
                                    // a full-width colon. Entity i takes the i-th value of each
                                    // group, so for i = 1, spec 5 gets 13 and spec 9 gets 41.
                                    arr = ArrayList.Adapter(context.Request.Params["specifications"].Split('-'));
                                }								
                                foreach (DataRow dr in dt.Rows)
                                {
                                    foreach (string str in arr)
                                    {
                                        // The trailing colon keeps id 1 from matching a group for
                                        // id 11, because "SpecificationsValue1：" is not a
                                        // substring of "SpecificationsValue11：".
                                        if (str.Contains("SpecificationsValue" + dr["id"]+ "："))
                                        {
                                            arrStr1 = ArrayList.Adapter(str.Split('：').GetValue(1).ToString().Split(','));
                                            // gesy is shared by all links of this entity; each
                                            // field is overwritten before each save.
                                            gesy.GoodsEntitys = ges.Id;
                                            gesy.Specifications = Convert.ToInt32(dr["id"]);
                                            gesy.SpecificationsValue=Convert.ToInt32(arrStr1[i]);
                                            gesm.AddGoodsEntitysSpecifications(gesy);
                                        }											
                                    }
                                }								
                            }
                            // The pause makes the next entity's DateTime.Now, and so its barcode,
                            // differ from this one.
                            System.Threading.Thread.Sleep(50);//让执行线程"睡眠"一会
                        }
                        //商品画廊操作
                        GoodGallery gg = new GoodGallery();
                        gg.Goods = gs.Id;
                        // All three paths share GoodsNo and the upload's extension, e.g. ".png"
                        // gives "/cn/goods/big/" + GoodsNo + ".png", so the saved files and the
                        // gallery row stay in step.
                        gg.BigImg = "/cn/goods/big/" + gs.GoodsNo + System.IO.Path.GetExtension(file.FileName);//大图路径
                        gg.SmallImg = "/cn/goods/small/" + gs.GoodsNo + System.IO.Path.GetExtension(file.FileName);//小图路径
                        gg.ThumbImg = "/cn/goods/thumb/" + gs.GoodsNo + System.IO.Path.GetExtension(file.FileName);//缩略图路径
                        //保存上传的图片
                        //Server.MapPath函数将相对路径转换为物理路径
                        file.SaveAs(context.Server.MapPath(gg.BigImg));
                        //产生大、小、缩略三种规格的图片
                        Old_App_Code.ThumbnailImage ti = new Old_App_Code.ThumbnailImage();
                        // Both resized copies are read from the big file, so they must follow
                        // SaveAs; the small one is 500 by 500 and the thumbnail 200 by 200, on
                        // white.
                        ti.GetThumbnail(context.Server.MapPath(gg.BigImg), context.Server.MapPath(gg.SmallImg), 500, 500, 1, System.Drawing.Color.White);
                        ti.GetThumbnail(context.Server.MapPath(gg.BigImg), context.Server.MapPath(gg.ThumbImg), 200, 200, 1, System.Drawing.Color.White);
                        gg.ImgAlt = gs.GoodsName;
                        //保存上传的图片信息
                        if (ggm.AddGoodGallery(gg))
                        {
                            // "1" is written only after the gallery row is saved, which is the
                            // last step.
                            context.Response.Write("1");//表示操作成功
                        }
                        else
                        {
                            context.Response.Write("0");//表示操作失败
                        }
                    }
                }
                else
                {
                    context.Response.Write("0");//表示操作失败
                }
            }
            catch
            {
                // Any exception lands here, including Split on a missing price or inventory
                // parameter.
                context.Response.Write("0");//表示操作失败
            }
        }

        /// <summary>
        /// 上传文件须为图片，且扩展名与图片格式相符。
        /// </summary>
        private static bool HasImageExtension(System.Web.HttpPostedFile file)
        {
            // GetExtension keeps the dot, e.g. ".JPG"; an empty result means the name has no
            // extension.
            string ext = System.IO.Path.GetExtension(file.FileName);
            if (string.IsNullOrEmpty(ext))
            {
                return false;
            }
            try
            {
                // With validation on, non-image data makes FromStream throw ArgumentException,
                // which returns false below.
                using (Image img = Image.FromStream(file.InputStream, false, true))
                {
                    foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
                    {
                        // Only the decoder whose FormatID equals the decoded format is checked.
                        // Its patterns, such as "*.JPG;*.JPEG", are reduced to ".JPG" and ".JPEG"
                        // and compared ignoring case, so JPEG data named "photo.jpeg" passes and
                        // JPEG data named "photo.png" fails.
                        if (codec.FormatID == img.RawFormat.Guid && codec.FilenameExtension != null)
                        {
                            foreach (string pattern in codec.FilenameExtension.Split(';'))
                            {
                                if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            finally
            {
                // The stream is rewound whichever way the check ends, so later reads of the upload
                // start at its first byte.
                file.InputStream.Position = 0;
            }
            // Reached when the data decodes but no decoder pattern matches the file's extension.
            return false;
        }

        /// <summary>
        /// 是否可重用。
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // false makes ASP.NET use a fresh handler for each request, so the entity fields
                // start clean every time.
                return false;
            }
        }
    }
}
