using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 后台下单时的临时购物单（表 tbCar，按订单号），提交订单时由 dalCar 转入 DB_Car
    /// </summary>
    public class Car
    {
        public void Add(tbCar model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbCar(OrderCode,ProductId,ProdNumber,ProdPrice,UpdateDate) values(@OrderCode,@ProductId,@ProdNumber,@ProdPrice,@UpdateDate)",
                new SqlParameter("@OrderCode", model.OrderCode), new SqlParameter("@ProductId", model.ProductId), new SqlParameter("@ProdNumber", model.ProdNumber),
                new SqlParameter("@ProdPrice", model.ProdPrice), new SqlParameter("@UpdateDate", model.UpdateDate == DateTime.MinValue ? DateTime.Now : model.UpdateDate));
        }

        /// <summary>
        /// 修改商品的数量和单价
        /// </summary>
        public void Update(tbCar model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update tbCar set ProdNumber=@ProdNumber,ProdPrice=@ProdPrice,UpdateDate=getdate() where OrderCode=@OrderCode and ProductId=@ProductId",
                new SqlParameter("@ProdNumber", model.ProdNumber), new SqlParameter("@ProdPrice", model.ProdPrice),
                new SqlParameter("@OrderCode", model.OrderCode), new SqlParameter("@ProductId", model.ProductId));
        }

        public void Delete(string orderCode, int productId, string temp)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "delete from tbCar where OrderCode=@OrderCode and ProductId=@ProductId",
                new SqlParameter("@OrderCode", orderCode), new SqlParameter("@ProductId", productId));
        }

        /// <summary>
        /// 订单的临时购物单：ProductId（第一列）、proname、ProdPrice、ProdNumber、ProfessionAreaTypeId
        /// </summary>
        public DataTable GetListByOrderCode(string orderCode)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select c.ProductId,s.proname,c.ProdPrice,c.ProdNumber,s.ProfessionAreaTypeId from tbCar c left join DB_Shoppro s on s.proid=c.ProductId where c.OrderCode=@OrderCode order by c.Id",
                new SqlParameter("@OrderCode", orderCode)).Tables[0];
        }

        /// <summary>
        /// 订单在该专区已选商品的金额
        /// </summary>
        public decimal GetSpendMoney(string orderCode, int professionAreaTypeId)
        {
            return Sum("c.OrderCode=@OrderCode and s.ProfessionAreaTypeId=@ProfessionAreaTypeId",
                new SqlParameter("@OrderCode", orderCode), new SqlParameter("@ProfessionAreaTypeId", professionAreaTypeId));
        }

        /// <summary>
        /// 订单在该专区除该商品以外已选商品的金额
        /// </summary>
        public decimal GetSumPriceByProdId(int productId, int professionAreaTypeId, string orderCode)
        {
            return Sum("c.OrderCode=@OrderCode and s.ProfessionAreaTypeId=@ProfessionAreaTypeId and c.ProductId<>@ProductId",
                new SqlParameter("@OrderCode", orderCode), new SqlParameter("@ProfessionAreaTypeId", professionAreaTypeId), new SqlParameter("@ProductId", productId));
        }

        /// <summary>
        /// 订单所有已选商品的金额
        /// </summary>
        public decimal GetSpendTotalPrice(string orderCode)
        {
            return Sum("c.OrderCode=@OrderCode", new SqlParameter("@OrderCode", orderCode));
        }

        private static decimal Sum(string where, params SqlParameter[] parameters)
        {
            return Convert.ToDecimal(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select isnull(sum(c.ProdPrice*c.ProdNumber),0) from tbCar c left join DB_Shoppro s on s.proid=c.ProductId where " + where,
                parameters));
        }
    }
}
