/*
 * Manages a user's saved goods in tb_favorites: listing them, checking whether a user/goods pair
 * exists, adding rows and deleting rows. The list query joins view_googsEntitys to attach the
 * goods name, sale price and thumbnail. AddFavorites inserts without any check, so a caller that
 * wants one row per pair calls DetectFavoritesByUserAndGoods first. Those two calls run on
 * separate connections with no transaction between them. Any failure surfaces as an empty table or
 * false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 收藏夹数据服务
    /// </summary>
    public class FavoritesService
    {
        /// <summary>
        /// 根据用户获取收藏夹列表
        /// </summary>
        /// <param name="user">用户ID</param>
        /// <returns></returns>
        public DataTable GetFavoritesByUser(int user)
        {
            DataTable dataTable = new DataTable();

            try
            {
                // The LEFT JOIN keeps a favorite even when its goods id has no row in the view;
                // goodsName, salePrice, thumbImg and imgAlt are then null. Newest favorites come
                // first. [user] is bracketed because USER is a T-SQL keyword.
                string sql = string.Format("select a.id,goods,goodsName,salePrice,thumbImg,imgAlt from tb_favorites a left join view_googsEntitys b on a.goods=b.id " +
                    "where [user]=@user order by a.createTime desc");

                SqlParameter[] parms =
                {
                    new SqlParameter("user",user)                    
                };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 根据用户和商品检测收藏夹是否存在
        /// </summary>
        /// <param name="favorites">收藏夹实体</param>
        /// <returns></returns>
        public bool DetectFavoritesByUserAndGoods(Favorites favorites)
        {
            bool ret = false;
            try
            {
                string sql = string.Format("select count(*) from tb_favorites  where [user]=@user and goods=@goods");
                SqlParameter[] parms =
                {                    
                    new SqlParameter("user",favorites.User),
                    new SqlParameter("goods",favorites.Goods)
                };

                // COUNT(*) always yields one row. Any count above zero counts as present,
                // including duplicates such as 2.
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 新增收藏夹
        /// </summary>
        /// <param name="favorites">收藏夹实体</param>
        /// <returns></returns>
        public bool AddFavorites(Favorites favorites)
        {
            bool ret = false;
            try
            {
                string sql = string.Format("insert into tb_favorites([user],goods) values(@user,@goods)");

                SqlParameter[] parms =
                {                    
                    new SqlParameter("@user",favorites.User),
                    new SqlParameter("@goods",favorites.Goods)
                };

                // createTime, which the list query sorts on, is not supplied by this insert.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 删除收藏夹
        /// </summary>
        /// <param name="id">收藏夹ID</param>
        /// <returns></returns>
        public bool DeleteFavorites(int id)
        {
            bool ret = false;

            try
            {
                string sql = string.Format("delete from tb_favorites where id=@id");

                SqlParameter[] parms =
                {                    
                    new SqlParameter("@id",id)
                };

                // An id that matches nothing affects zero rows and returns false, the same result
                // as a failed command.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
    }
}
