using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace Gift.DAL
{
    /// <summary>
    /// 购物车（表 DB_Car）
    /// </summary>
    public class dalCar
    {
        /// <summary>
        /// 把订单的临时购物单（tbCar）转为该订单的正式购物车（DB_Car，flag=1），并扣减库存
        /// </summary>
        public void AddTempToReal(string orderCode, int orderId)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text,
                "insert into DB_Car(productid,pronum,price,sumprice,flag,state,temp,orderid,updatetime) select ProductId,ProdNumber,ProdPrice,ProdPrice*ProdNumber,1,0,OrderCode,@orderid,getdate() from tbCar where OrderCode=@OrderCode;"
                + "update DB_Shoppro set proku1=isnull(proku1,0)-(select sum(ProdNumber) from tbCar where ProductId=DB_Shoppro.proid and OrderCode=@OrderCode) where proid in (select ProductId from tbCar where OrderCode=@OrderCode);"
                + "delete from tbCar where OrderCode=@OrderCode",
                new SqlParameter("@OrderCode", orderCode), new SqlParameter("@orderid", orderId));
        }
    }
}
