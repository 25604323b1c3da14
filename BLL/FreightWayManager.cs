using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 运费方式实例业务类
    /// </summary>
    public class FreightWayManager
    {
        /// <summary>
        /// 依据编号获取下单可用的运费方式实例
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>下单可用的运费方式实例</returns>
        public DataTable GetFreightWayById(int id)
        {
            // Looks up a single freight way by its own int id.
            return new FreightWayService().GetFreightWayById(id);
        }

        /// <summary>
        /// 运费模板获取运费方式
        /// </summary>
        /// <param name="freightTemplate">运费模板</param>
        /// <returns>运费方式数据</returns>
        public DataTable GetFreightWayByFreightTemplate(int freightTemplate)
        {
            // Keyed by freight template id rather than freight way id. Both are ints, so passing
            // the wrong one still compiles.
            return new FreightWayService().GetFreightWayByFreightTemplate(freightTemplate);
        }

        /// <summary>
        /// 添加运费方式
        /// </summary>
        /// <param name="freightWay">运费方式实例</param>
        /// <returns>bool值</returns>
        public bool AddFreightWay(FreightWay freightWay)
        {
            return new FreightWayService().AddFreightWay(freightWay);
        }

        /// <summary>
        /// 修改运费方式
        /// </summary>
        /// <param name="freightWay">运费方式实例</param>
        /// <returns>bool值</returns>
        public bool ModifyFreightWay(FreightWay freightWay)
        {
            return new FreightWayService().ModifyFreightWay(freightWay);
        }

        /// <summary>
        /// 删除运费方式
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteFreightWay(int id)
        {
            // Deletes by freight way id. The bool is returned unchanged.
            return new FreightWayService().DeleteFreightWay(id);
        }
    }
}
