/*
 * Forwards favorites lookups, membership checks, inserts and deletes to FavoritesService, with one
 * new service per call and no state kept.
 */
using Models;
using System.Data;
using DAL;

namespace BLL
{
    public class FavoritesManager
    {
        /// <summary>
        /// The user is an int here, unlike the string user taken by GroupBuyShoppingCartManager.
        /// </summary>
        public DataTable GetFavoritesByUser(int user)
        {
            FavoritesService favoritesService = new FavoritesService();
            return favoritesService.GetFavoritesByUser(user);
        }

        /// <summary>
        /// 判断客户是否已经收藏商品
        /// </summary>
        public bool DetectFavoritesByUserAndGoods(Favorites favorites)
        {
            // AddFavorites does no check of its own at this layer, so a caller wanting to avoid a
            // repeat entry runs this check first as a separate call.
            FavoritesService favoritesService = new FavoritesService();
            return favoritesService.DetectFavoritesByUserAndGoods(favorites);
        }

        /// <summary>
        /// 添加商品到收藏夹
        /// </summary>
        public bool AddFavorites(Favorites favorites)
        {
            FavoritesService favoritesService = new FavoritesService();
            return favoritesService.AddFavorites(favorites);
        }

        /// <summary>
        /// 从收藏夹删除商品
        /// </summary>
        public bool DeleteFavorites(int id)
        {
            FavoritesService favoritesService = new FavoritesService();
            return favoritesService.DeleteFavorites(id);
        }
    }
}
