/*
 * Forwards group-buy category listings, lookups, inserts, edits and deletes to
 * GroupBuyCategoryService, with a fresh service per call and results returned as the service gives
 * them.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class GroupBuyCategoryManager
    {
        /// <summary>
        /// The order is top, isShow, languageVersion, isShelves, as in the name. Because the string
        /// sits third, swapping it with an int fails to compile, but swapping any two of the three
        /// ints does not.
        /// </summary>
        public DataTable GetGroupBuyCategoryByTopAndIsShowAndLanguageAndIsShelves( int top, int isShow, string languageVersion, int isShelves)
        {
            var manager = new GroupBuyCategoryService();
            return manager.GetGroupBuyCategoryByTopAndIsShowAndLanguageAndIsShelves(top, isShow, languageVersion, isShelves);
        }

        public DataTable GetGroupBuyCategoryByLanguage(string languageVersion)
        {
            var manager = new GroupBuyCategoryService();
            return manager.GetGroupBuyCategoryByLanguage(languageVersion);
        }

        public DataTable GetGroupBuyCategoryById(int id)
        {
            var manager = new GroupBuyCategoryService();
            return manager.GetGroupBuyCategoryById(id);
        }

        /// <summary>
        /// Unlike AddGroupBuyShoppingCart, which returns int, this add returns bool.
        /// </summary>
        public bool AddGroupBuyCategory(GroupBuyCategory groupBuyCategory)
        {
            var manager = new GroupBuyCategoryService();
            return manager.AddGroupBuyCategory(groupBuyCategory);
        }

        public bool ModifyGroupBuyCategory(GroupBuyCategory groupBuyCategory)
        {
            var manager = new GroupBuyCategoryService();
            return manager.ModifyGroupBuyCategory(groupBuyCategory);
        }

        public bool DeleteGroupBuyCategory(int id)
        {
            var manager = new GroupBuyCategoryService();
            return manager.DeleteGroupBuyCategory(id);
        }
    }
}
