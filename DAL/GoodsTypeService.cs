/*
 * Manages product types in tb_goodsType through SqlHelper, each method building its own
 * parameterized command on the shared SqlConnectionString.conn. Types belong to a language
 * version: GetGoodsTypeByLanguageVersion filters by it and AddGoodsType stores it. ModifyGoodsType
 * changes only the name, so a type keeps the language it was created with. Every method catches
 * all exceptions and reports failure as an empty DataTable or false.
 */
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using Models;
namespace DAL
{
    public class GoodsTypeService
    {
        /// <summary>
        /// 根据语言版本获取商品类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetGoodsTypeByLanguageVersion(string languageVersion)
        { 
            // Returned as is if the query throws, so callers get an empty table rather than null.
            DataTable dt = new DataTable();
            try
            {
                // Matching is on the exact stored languageVersion value; a version with no types
                // gives zero rows, not an error.
                string sql = string.Format("select id,typeName from tb_goodsType where languageVersion=@languageVersion"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@languageVersion",languageVersion)
                };
                // Tables[0] is the single result set of the select.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            { 
            }
            return dt;
        }
        /// <summary>
        /// 根据类型编号获取商品类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetGoodsTypeById(int id)
        {
            // Same empty-table fallback as the language lookup.
            DataTable dt = new DataTable();
            try
            {
                // At most the matching row comes back; callers reading Rows[0] must first check
                // the row count, since a missing id gives zero rows.
                string sql = string.Format("select id,typeName from tb_goodsType where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 添加商品类型
        /// </summary>
        /// <param name="goodsType"></param>
        /// <returns></returns>
        public bool AddGoodsType(GoodsType goodsType)
        {
            // Left false when the insert throws or affects no row.
            bool result = false;
            try
            {
                // No id is supplied, so the table generates it, and this method does not return
                // it, unlike AddAdminGroup.
                string sql = string.Format("insert into tb_goodsType(typeName,languageVersion) values(@typeName,@languageVersion)"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@typeName",goodsType.TypeName),
                    new SqlParameter("@languageVersion",goodsType.LanguageVersion)
                };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {

            }
            return result;
        }
        /// <summary>
        /// 修改商品类型
        /// </summary>
        /// <param name="goodsType"></param>
        /// <returns></returns>
        public bool ModifyGoodsType(GoodsType goodsType)
        {
            bool result = false;
            try
            {
                // Only typeName is written; goodsType.LanguageVersion is ignored here, so moving a
                // type to another language needs a new row.
                string sql = string.Format("update tb_goodsType set typeName=@typeName where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@typeName",goodsType.TypeName),
                    new SqlParameter("@id",goodsType.Id)
                };
                // A nonexistent Id matches no row, so the update affects 0 rows and returns false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 根据商品编号删除商品类型
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteGoodsType(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_goodsType where id=@id"
                    );
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                // True only when a row with this id was removed.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    result = true;
            }
            catch
            {
            }
            return result;
        }
    }
}
