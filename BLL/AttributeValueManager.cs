using Models;
using DAL;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 属性实例业务类
    /// </summary>
    public class AttributeValueManager
    {
        /// <summary>
        /// 依据属性编号获取属性实例
        /// </summary>
        /// <param name="attribute">属性编号</param>
        /// <returns>属性实例</returns>
        public DataTable GetAttributeValueByAttribute(int attribute)
        {
           // The lookup key is the attribute id, not the id of an attribute value.
           return new AttributeValueService().GetAttributeValueByAttribute(attribute);
        }

        /// <summary>
        /// 添加属性值
        /// </summary>
        /// <param name="AttributeValue">属性值实例</param>
        /// <returns>bool值</returns>
        public bool AddAttributeValue(AttributeValue attributeValue)
        {
            return new AttributeValueService().AddAttributeValue(attributeValue);
        }

        /// <summary>
        /// 修改属性值
        /// </summary>
        /// <param name="AttributeValue">属性值实例</param>
        /// <returns>bool值</returns>
        public bool ModifyAttributeValue(AttributeValue attributeValue)
        {
            return new AttributeValueService().ModifyAttributeValue(attributeValue);
        }

        /// <summary>
        /// 删除属性
        /// </summary>
        /// <param name="attribute">属性编号</param>
        /// <returns>bool值</returns>
        public bool DeleteAttributeValue(int attribute)
        {
            // Deletes by attribute id, the same key used for lookup, not by a value's own id. The
            // bool passes straight through.
            return new AttributeValueService().DeleteAttributeValue(attribute);
        }
    }
}
