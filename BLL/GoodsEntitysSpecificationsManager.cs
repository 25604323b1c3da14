/*
 * Wraps GoodsEntitysSpecificationsService for reading, adding and removing links between goods
 * entities and specifications, making a new service object per call and returning its result
 * unchanged. Reads can be keyed by goods, by goods entity, by entity plus specification, or by
 * goods, specification value and entity together. The FrontDesk methods are separate service calls
 * from the plain by-goods lookup, so both paths need to stay in step when the queries change. The
 * class has no state, so no call order is required.
 */
using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 商品实体规格关联实例业务类
    /// </summary>
    public class GoodsEntitysSpecificationsManager
    {
        /// <summary>
        /// 依据订单商品实体及商品规格获取关联实例
        /// </summary>
        /// <param name="goodsEntitys">商品实体</param>
        /// <param name="specifications">商品规格</param>
        /// <returns>商品实体规格数据</returns>
        public DataTable GetGoodsEntitysSpecificationsByGoodsEntitysAndSpecifications(int goodsEntitys, int specifications)
        {
            // Both ids are passed straight through; the service decides how the pair narrows the
            // result.
            return new GoodsEntitysSpecificationsService().GetGoodsEntitysSpecificationsByGoodsEntitysAndSpecifications(goodsEntitys, specifications);
        }

        /// <summary>
        /// 依据商品获取关联实例
        /// </summary>
        /// <param name="goods">商品编号</param>
        /// <returns>商品实体规格数据</returns>
        public DataTable GetGoodsEntitysSpecificationsByGoods(int goods)
        {
            return new GoodsEntitysSpecificationsService().GetGoodsEntitysSpecificationsByGoods(goods);
        }

        /// <summary>
        /// 依据商品前台获取关联实例
        /// </summary>
        /// <param name="goods">商品编号</param>
        /// <returns>商品实体规格数据</returns>
        public DataTable FrontDeskGetGoodsEntitysSpecificationsByGoods(int goods)
        {
            return new GoodsEntitysSpecificationsService().FrontDeskGetGoodsEntitysSpecificationsByGoods(goods);
        }

        /// <summary>
        /// 依据商品实体前台获取关联实例
        /// </summary>
        /// <param name="goodsEntitys">商品实体编号</param>
        /// <returns>商品实体规格数据</returns>
        public DataTable FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(int goodsEntitys)
        {
            return new GoodsEntitysSpecificationsService().FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(goodsEntitys);
        }

        /// <summary>
        /// 依据商品规格值及商品及商品实体获取关联实例
        /// </summary>
        /// <param name="goods">商品</param>
        /// <param name="specificationsValue">商品规格值</param>
        /// <param name="goodsEntitys">商品实体</param>
        /// <returns>商品实体规格数据</returns>
        public DataTable GetGoodsEntitysBySpecificationsValueAndGoodsAndGoodsEntitys(int goods, int specificationsValue,string goodsEntitys)
        {
            // goodsEntitys is a string here, while the other methods take int ids; it is handed on
            // as text without parsing.
            return new GoodsEntitysSpecificationsService().GetGoodsEntitysBySpecificationsValueAndGoodsAndGoodsEntitys(goods, specificationsValue,goodsEntitys);
        }

        /// <summary>
        /// 添加商品实体规格关联
        /// </summary>
        /// <param name="ges">商品实体规格实例</param>
        /// <returns>bool值</returns>
        public bool AddGoodsEntitysSpecifications(GoodsEntitysSpecifications ges)
        {
            return new GoodsEntitysSpecificationsService().AddGoodsEntitysSpecifications(ges);
        }

        /// <summary>
        /// 依据商品实体删除商品实体规格关联
        /// </summary>
        /// <param name="goodsEntitys">商品实体</param>
        /// <returns>bool值</returns>
        public bool DeleteGoodsEntitysSpecificationsByGoodsEntitys(int goodsEntitys)
        {
            // Removal is by goods entity rather than by link id, so every link the service matches
            // for that entity goes in one call.
            return new GoodsEntitysSpecificationsService().DeleteGoodsEntitysSpecificationsByGoodsEntitys(goodsEntitys);
        }
    }
}
