/*
 * Forwards goods queries and edits to GoodsService: free-form term search, language-filtered
 * listings, flag-and-count listings, browse lists, single lookups, and add, modify and delete.
 * Every method creates its own GoodsService and returns its result unchanged, so the manager keeps
 * no state and calls may come in any order. Arguments are passed by position, so each wrapper must
 * match the service parameter order exactly.
 */
using Models;
using System.Data;
using DAL;

namespace BLL
{
    public class GoodsManager
    {
        /// <summary>
        /// The term string goes to the service verbatim; no escaping or validation happens in this
        /// layer.
        /// </summary>
        public DataTable GetAllGoodsByTerm(string term)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetAllGoodsByTerm(term);
        }

        public DataTable GetAllGoodsByLanguageVersion(string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetAllGoodsByLanguageVersion(languageVersion);
        }

        /// <summary>
        /// The four arguments are forwarded in the same order the name lists them: isTopSelling,
        /// isShelves, top, languageVersion.
        /// </summary>
        public DataTable GetGoodsByIsTopSellingAndIsShelvesAndTopAndLanguageVersion(int isTopSelling, int isShelves, int top, string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByIsTopSellingAndIsShelvesAndTopAndLanguageVersion(isTopSelling,isShelves,top,languageVersion);
        }

        public DataTable GetGoodsByIsPromoteAndIsShelvesAndTopAndLanguageVersion(int isPromote, int isShelves, int top, string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByIsPromoteAndIsShelvesAndTopAndLanguageVersion(isPromote,isShelves,top,languageVersion);
        }

        public DataTable GetGoodsByIsIntegralAndIsShelvesAndTopAndLanguageVersion(int isIntegral, int isShelves, int top, string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByIsIntegralAndIsShelvesAndTopAndLanguageVersion(isIntegral,isShelves,top,languageVersion);
        }

        /// <summary>
        /// Adds a goods int ahead of the flags; all five values pass through unchanged.
        /// </summary>
        public DataTable GetGoodsByGoodsAndIsTopSellingAndIsShelvesAndTopAndLanguageVersion(int goods,int isTopSelling, int isShelves, int top, string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByGoodsAndIsTopSellingAndIsShelvesAndTopAndLanguageVersion(goods,isTopSelling,isShelves,top,languageVersion);
        }

        public DataTable GetUserBrowseGoodsByGoodsAndIsShelvesAndTopAndLanguageVersion(int goods, int isShelves, int top, string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetUserBrowseGoodsByGoodsAndIsShelvesAndTopAndLanguageVersion(goods, isShelves, top, languageVersion);
        }

        /// <summary>
        /// goodsList is a single string, not a collection; its format is whatever the matching
        /// service method expects.
        /// </summary>
        public DataTable GetRecentBrowseGoodsByIsShelvesAndTopAndLanguageVersion(string goodsList, int isShelves, int top, string languageVersion)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetRecentBrowseGoodsByIsShelvesAndTopAndLanguageVersion(goodsList, isShelves, top, languageVersion);
        }

        /// <summary>
        /// This variant takes no languageVersion, unlike the other flag listings in this class.
        /// </summary>
        public DataTable GetGoodsByIsNewAndIsShelvesAndTop(int isNew ,int isShelves, int top)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByIsNewAndIsShelvesAndTop(isNew,isShelves,top);
        }

        /// <summary>
        /// The argument order is category, isShelves, top, isNew, which differs from the method
        /// name, where IsNew comes before Top. A caller who follows the name and writes ("a", 1, 1,
        /// 8), meaning isNew 1 and top 8, actually sends top 1 and isNew 8.
        /// </summary>
        public DataTable GetGoodsByCategoryAndIsShelvesAndIsNewAndTop(string category, int isShelves, int top, int isNew)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByCategoryAndIsShelvesAndIsNewAndTop(category,isShelves,top,isNew);
        }

        /// <summary>
        /// Same pattern as the IsNew listing: top comes third and isPromote last, against the order
        /// in the name.
        /// </summary>
        public DataTable GetGoodsByCategoryAndIsShelvesAndIsPromoteAndTop(string category, int isShelves, int top, int isPromote)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByCategoryAndIsShelvesAndIsPromoteAndTop(category, isShelves, top, isPromote);
        }

        public DataTable GetGoodsByCategoryAndIsShelvesAndTop(string category, int isShelves, int top)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByCategoryAndIsShelvesAndTop(category, isShelves, top);
        }

        /// <summary>
        /// Here the order does follow the name: isBest comes before top.
        /// </summary>
        public DataTable GetGoodsByCategoryAndIsShelvesAndIsBestAndTop(string category, int isShelves, int isBest, int top)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsByCategoryAndIsShelvesAndIsBestAndTop(category, isShelves, isBest, top);
        }

        /// <summary>
        /// Returns an int from the service, while ModifyGoods and DeleteGoods return bool.
        /// </summary>
        public int AddGoods(Goods goods)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.AddGoods(goods);
        }

        public bool ModifyGoods(Goods goods)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.ModifyGoods(goods);
        }

        /// <summary>
        /// GetShelvesGoodsById and GetGoodsById are separate service queries for the same id; which
        /// rows each admits is set in the service.
        /// </summary>
        public DataTable GetShelvesGoodsById(int id)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetShelvesGoodsById(id);
        }

        public DataTable GetGoodsById(int id)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.GetGoodsById(id);
        }

        public bool DeleteGoods(int id)
        {
            GoodsService goodsService = new GoodsService();
            return goodsService.DeleteGoods(id);
        }
    }
}
