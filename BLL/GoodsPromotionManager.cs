/*
 * Forwards promotion lookups and edits to GoodsPromotionService, building a new service per call
 * and returning its result untouched.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class GoodsPromotionManager
    {
        /// <summary>
        /// Three values pass straight through: promotionType, the decimal total and
        /// languageVersion. No rounding or sign check is applied to total here.
        /// </summary>
        public DataTable GetPresentedIntegral(int promotionType,decimal total, string languageVersion)
        {
            var manager = new GoodsPromotionService();
            return manager.GetPresentedIntegral(promotionType,total,languageVersion);
        }

        public DataTable GetGoodsPromotionByLanguageVersion(string languageVersion)
        {
            var manager = new GoodsPromotionService();
            return manager.GetGoodsPromotionByLanguageVersion(languageVersion);
        }

        public DataTable GetGoodsPromotionById(int id)
        {
            var manager = new GoodsPromotionService();
            return manager.GetGoodsPromotionById(id);
        }

        /// <summary>
        /// Returns an int from the service, unlike ModifyGoodsPromotion and DeletePromotion, which
        /// return bool.
        /// </summary>
        public int AddGoodsPromotion(GoodsPromotion goodsPromotion)
        {
            var manager = new GoodsPromotionService();
            return manager.AddGoodsPromotion(goodsPromotion);
        }

        public bool ModifyGoodsPromotion(GoodsPromotion goodsPromotion)
        {
            var manager = new GoodsPromotionService();
            return manager.ModifyGoodsPromotion(goodsPromotion);
        }

        /// <summary>
        /// Named DeletePromotion rather than DeleteGoodsPromotion, matching the service method it
        /// calls.
        /// </summary>
        public bool DeletePromotion(int id)
        {
            var manager = new GoodsPromotionService();
            return manager.DeletePromotion(id);
        }
    }
}
