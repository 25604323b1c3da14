/*
 * Maintains the links in tb_categoryBrand between a category id and a brand id, and reads them
 * back together with the brand's name. Each method runs one parameterized statement through
 * SqlHelper on SqlConnectionString.conn and keeps no state. Exceptions are swallowed, so reads
 * then return an empty DataTable and writes return false.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class CategoryBrandService
    {
        #region GetCategoryBrandByCategory
        public DataTable GetCategoryBrandByCategory(int category)
        {
            DataTable dt = new DataTable();
            try
            {
                // The left join keeps a link even when its brand id has no tb_brand row, giving a
                // null brandName. a.id is qualified because both joined tables have an id column.
                string sql = string.Format("select a.id,category,brand,brandName from tb_categoryBrand a left join tb_brand b on a.brand=b.id  where category=@category");
                SqlParameter[] parm = { new SqlParameter("@category", category) 
                                      };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region AddCategoryBrand
        public bool AddCategoryBrand(CategoryBrand categoryBrand)
        {
            bool result = false;
            try
            {
                string sql = string.Format("insert tb_categoryBrand(category,brand) values(@category,@brand)");
                SqlParameter[] parm = {
                                   new SqlParameter("@category",categoryBrand.Category),
                                   new SqlParameter("@brand",categoryBrand.Brand)
                                  };
                // True once the insert adds its one row.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region DeleteCategoryBrand
        /// <summary>
        /// Removes one link by its own id. Returns false when the id matches no row or when the
        /// delete throws.
        /// </summary>
        public bool DeleteCategoryBrand(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_categoryBrand where id=@id");
                SqlParameter[] parm = { 
                                      new SqlParameter("@id",id)
                                  };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion
    }
}
