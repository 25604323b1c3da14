/*
 * Reads, inserts and deletes rows of tb_goodsCategory, which pairs a goods number with a category,
 * through SqlHelper on the shared SqlConnectionString.conn. Each method builds a parameterized
 * command, runs it and swallows any exception, so callers see failure only as an empty DataTable
 * or a false result.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 商品分类数据库访问类
    /// </summary>
    public class GoodsCategoryService
    {
        /// <summary>
        /// 根据商品编号获取商品分类
        /// </summary>
        /// <param name="goods">商品编号</param>
        public DataTable GetGoodsCategoryByGoods(int goods)
        {
            // Created up front so a thrown query still returns a non-null table, though one with
            // no columns; a goods number with no rows instead yields an empty table that has the
            // three selected columns.
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select id,goods,category from tb_goodsCategory where goods=@goods");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@goods",goods)			
				};
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 新增商品分类
        /// </summary>
        /// <param name="goodsCategory">商品分类类</param>
        public bool AddGoodsCategory(GoodsCategory goodsCategory)
        {
            bool flag = false;
            try
            {
                string sql = string.Format("insert into tb_goodsCategory(goods,category) values(@goods,@category)");
                SqlParameter[] parameters = 
                {
                    new SqlParameter ("@goods",goodsCategory.Goods),
                    new SqlParameter ("@category",goodsCategory.Category)
				};
                // True only when the insert reports more than zero affected rows; any exception
                // leaves flag false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }

        /// <summary>
        /// 删除商品分类
        /// </summary>
        /// <param name="id">编号</param>
        public bool DeleteGoodsCategory(int id)
        {
            bool flag = false;
            try
            {
                string sql = string.Format("delete from tb_goodsCategory where id=@id");
                SqlParameter[] parameters = 
                {
                    new SqlParameter("@id",id)			
				};
                // Deletes by row id, not by goods number, so a caller holding only a goods number
                // first needs the ids from GetGoodsCategoryByGoods; an id matching nothing affects
                // zero rows and returns false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters)) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }
    }
}
