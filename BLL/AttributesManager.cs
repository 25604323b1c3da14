using Models;
using DAL;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 属性实例业务类
    /// </summary>
    public class AttributesManager
    {

        /// <summary>
        /// 依据编号获取属性实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>属性实例</returns>
        public DataTable GetAtrributesById(int id)
        {
           // A new AttributesService is made per call, so nothing is cached between lookups.
           return new AttributesService().GetAtrributesById(id);
        }

        /// <summary>
        /// 依据商品类别和状态获取属性实例数据
        /// </summary>
        /// <param name="goodsType">商品类别</param>
        /// <param name="state">状态</param>
        /// <returns>属性实例</returns>
        public DataTable GetAtrributesByGoodsTypeAndState(int goodsType,int state)
        {
            // goodsType and state are both int filters passed on as given, with no range check in
            // this layer.
            return new AttributesService().GetAtrributesByGoodsTypeAndState(goodsType, state);
        }


        /// <summary>
        /// 添加属性
        /// </summary>
        /// <param name="Attributes">属性实例</param>
        /// <returns>新添加的编号</returns>
        public int AddAtrributes(Attributes attributes)
        {
            // Unlike the other Add methods here, this returns the service's int rather than a
            // bool, unchanged.
            return new AttributesService().AddAtrributes(attributes);
        }

        /// <summary>
        /// 修改属性
        /// </summary>
        /// <param name="Attributes">属性实例</param>
        /// <returns>bool值</returns>
        public bool ModifyAtrributes(Attributes attributes)
        {
            return new AttributesService().ModifyAtrributes(attributes);
        }

        /// <summary>
        /// 删除属性
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteAtrributes(int id)
        {
            return new AttributesService().DeleteAtrributes(id);
        }
    }
}
