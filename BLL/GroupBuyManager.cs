using DAL;
using Models;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 团购业务类
    /// </summary>
    public class GroupBuyManager
    {
        /// <summary>
        /// 依据所属语种平台及是否上架获取团购数目
        /// </summary>
        /// <param name="languageVersion">语种版本</param>
        /// <param name="isShelves">是否上架</param>
        /// <returns>团购数目</returns>
        public int GetGroupBuyBylanguageVersionAndIsShelves(string languageVersion, int isShelves)
        {
           // Returns an int count from the service, not rows, despite the Get name.
           return  new GroupBuyService().GetGroupBuyBylanguageVersionAndIsShelves(languageVersion, isShelves);
        }

        /// <summary>
        /// 依据所属语种平台及是否上架及Top获取推荐数据
        /// </summary>
        /// <param name="languageVersion">语种版本</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">前n项</param>
        /// <returns>推荐数据</returns>
        public DataTable GetGroupBuyLanguageVersionAndIsShelvesAndTop(string languageVersion,int isShelves,int top)
        {
            // top is passed on unchanged. Nothing here checks it for zero or negative.
            return new GroupBuyService().GetGroupBuyLanguageVersionAndIsShelvesAndTop(languageVersion, isShelves, top);
        }


        /// <summary>
        /// 依据团购归属栏目及语种版本获取团购数据
        /// </summary>
        /// <param name="cid">团购归属栏目</param>
        /// <param name="top">前n项</param>
        /// <returns>团购数据</returns>
        public DataTable GetGroupBuyByIdAndGroupBuyCategoryAndLanguageVersionAndIsShelvesAndTop(int id, int cid,string languageVersion, int isShelves, int top)
        {
            // All five filters go on in the order received. id, cid and top are all ints, so
            // swapping them compiles.
            return new GroupBuyService().GetGroupBuyByIdAndGroupBuyCategoryAndLanguageVersionAndIsShelvesAndTop(id, cid, languageVersion, isShelves, top);
        }

        /// <summary>
        /// 通过编号获取团购
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>团购</returns>
        public DataTable GetGroupBuyById(int id)
        {
           return new GroupBuyService().GetGroupBuyById(id);
        }

       /// <summary>
        /// 添加团购
       /// </summary>
       /// <param name="groupBuy">团购实例</param>
       /// <returns>bool值</returns>
        public bool AddGroupBuy(GroupBuy groupBuy)
        {
            return new GroupBuyService().AddGroupBuy(groupBuy);
        }

        /// <summary>
        /// 修改团购
        /// </summary>
        /// <param name="groupBuy">团购实例</param>
        /// <returns>bool值</returns>
        public bool ModifyGroupBuy(GroupBuy groupBuy)
        {
            return new GroupBuyService().ModifyGroupBuy(groupBuy);
        }

        /// <summary>
        /// 更新团购库存
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="inventory">库存</param>
        public bool ModifyGroupBuyInventory(int id, int inventory)
        {
            // inventory is passed on as given. The service decides whether it replaces the stored
            // stock or adjusts it.
            return new GroupBuyService().ModifyGroupBuyInventory(id, inventory);
        }

        /// <summary>
        /// 删除团购
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>bool值</returns>
        public bool DeleteGroupBuy(int id)
        {
           // Deletes by int id and returns the service's bool unchanged.
           return new GroupBuyService().DeleteGroupBuy(id);
        }
    }
}
