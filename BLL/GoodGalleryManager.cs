using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品图库实例业务类
    /// </summary>
    public class GoodGalleryManager
    {
        /// <summary>
        /// 依据商品获取商品图库实例
        /// </summary>
        /// <param name="goods">商品编号</param>
        /// <returns>商品图库实例</returns>
        public DataTable GetGoodGalleryByGoods(int goods)
        {
            // Keyed by goods id, not gallery id. Both are ints, so a mix-up compiles.
            return new GoodGalleryService().GetGoodGalleryByGoods(goods);
        }

        /// <summary>
        /// 依据编号获取商品图库实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>商品图库实例</returns>
        public DataTable GetGoodGalleryById(int id)
        {
            // Looks up one gallery entry by its own id.
            return new GoodGalleryService().GetGoodGalleryById(id);
        }

        /// <summary>
        /// 添加商品图库实例
        /// </summary>
        /// <param name="goodGallery">商品图库实例</param>
        /// <returns>bool值</returns>
        public bool AddGoodGallery(GoodGallery goodGallery)
        {
            return new GoodGalleryService().AddGoodGallery(goodGallery);
        }

        /// <summary>
        /// 修改商品图库实例
        /// </summary>
        /// <param name="goodGallery">商品图库实例</param>
        /// <returns>bool值</returns>
        public bool ModifyGoodGallery(GoodGallery goodGallery)
        {
            return new GoodGalleryService().ModifyGoodGallery(goodGallery);
        }

        /// <summary>
        /// 删除商品图库实例
        /// </summary>
        /// <param name="id">商品图库实例编号</param>
        /// <returns>bool值</returns>
        public bool DeleteGoodGallery(int id)
        {
            // Deletes by gallery entry id. The service's bool passes straight through.
            return new GoodGalleryService().DeleteGoodGallery(id);
        }
    }
}
