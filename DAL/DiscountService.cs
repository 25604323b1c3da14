/*
 * Reads, inserts, updates and deletes rows of tb_discount, each holding capAmount, floorAmount,
 * conditionsType and discountPercentage under an id. Each method runs one parameterised text
 * command through SqlHelper on SqlConnectionString.conn and swallows all exceptions, returning an
 * empty table or false instead.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using Models;

namespace DAL
{
    public class DiscountService
    {
        /// <summary>
        /// A missing id gives a table with the five columns and no rows; an error gives an empty
        /// table with no columns.
        /// </summary>
        public DataTable GetDiscountById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select id,capAmount,floorAmount,conditionsType,discountPercentage from tb_discount where id=@id");
                SqlParameter[] paras ={ new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
        /// <summary>
        /// Id is not sent and is left to the database; the result reports only success, not the new
        /// row's id.
        /// </summary>
        public bool AddDiscount(Discount discount)
        {
            bool blog = false;
            try
            {
                string sql = string.Format("insert into tb_discount(capAmount,floorAmount,conditionsType,discountPercentage) values(@capAmount,@floorAmount,@conditionsType,@discountPercentage)");
                SqlParameter[] paras = 
                { 
                    new SqlParameter("@capAmount",discount.CapAmount),
                    new SqlParameter("@floorAmount",discount.FloorAmount),
                    new SqlParameter("@conditionsType",discount.ConditionsType),
                    new SqlParameter("@discountPercentage",discount.DiscountPercentage)
                };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0)
                    blog = true;
            }
            catch
            {

            }
            return blog;
        }
        /// <summary>
        /// Overwrites all four value columns of the row with discount.Id. No range or
        /// floor-versus-cap relation is checked here, so any such rule has to hold before the call.
        /// </summary>
        public bool ModifyDiscount(Discount discount)
        {
            bool blog = false;
            try
            {
                string sql = string.Format("update tb_discount set capAmount=@capAmount,floorAmount=@floorAmount,conditionsType=@conditionsType,discountPercentage=@discountPercentage where id=@id");
                SqlParameter[] paras = 
                { 
                    new SqlParameter("@capAmount",discount.CapAmount),
                    new SqlParameter("@floorAmount",discount.FloorAmount),
                    new SqlParameter("@conditionsType",discount.ConditionsType),
                    new SqlParameter("@discountPercentage",discount.DiscountPercentage),
                    new SqlParameter("@id",discount.Id)
                };
                // A count of zero means no row had that id, and the method then returns false,
                // just as it would on an error.
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0)
                    blog = true;
            }
            catch
            {

            }
            return blog;
        }
        /// <summary>
        /// Deletes by id only; returns false both when the id does not exist and when the delete
        /// fails.
        /// </summary>
        public bool DeleteDiscount(int id)
        {
            bool blog = false;
            try
            {
                string sql = string.Format("delete from tb_discount where id=@id");
                SqlParameter[] paras ={ new SqlParameter("@id", id) };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0)
                    blog = true;
            }
            catch
            {

            }
            return blog;
        }
    }
}
