/*
 * Reads and updates points-redemption orders in tb_pointsForOrder through SqlHelper and
 * SqlConnectionString.conn, all as text commands. Lookups return DataTables with createTime
 * rendered as text, counters return ints, and writes return true only when at least one row
 * changed. Each update also stamps modifyTime with DateTime.Now from the calling machine. Every
 * method swallows exceptions, so failures surface as 0, an empty DataTable or false. Status
 * changes can target an order by id (BulkModifyOrderById, modifyOrder) or by orderNo (the three
 * Modify...ByOrderNo methods).
 */
using Microsoft.ApplicationBlocks.Data;
using Models;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class PointsForOrderService
    {
        /// <summary>
        /// 根据兑换积分商品订单数
        /// </summary>
        /// <param name="pointsFor"></param>
        /// <returns></returns>
        public int GetCountByPointsFor(int pointsFor)
        {
            int flag = 0;
            try
            {
                // Counts only orders with payStatus=1 whose goodsEntitys column equals the given
                // value.
                string strSql = string.Format("select count(*) from tb_pointsForOrder where payStatus=1 and goodsEntitys=@pointsFor");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@pointsFor", pointsFor),
                };

                // count(*) always yields a row, so 0 here means no paid orders or a caught
                // failure.
                flag = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams));
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 按条件获取订单消耗积分总数
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public int GetOrderSumIntegralByTerm(string term)
        {
            int flag = 0;
            try
            {
                // term is appended verbatim as the WHERE clause, and an empty term sums the whole
                // table. Each row contributes orderIntegral times amount: rows (10, 2) and (5, 3)
                // give 20 + 15 = 35. The whole text passes through string.Format with no
                // arguments, so a brace in term throws FormatException and the method returns 0.
                string strSql = string.Format("select sum(orderIntegral*amount) from tb_pointsForOrder" + (term != "" ? " where " + term : ""));

                // SUM over no matching rows returns NULL; Convert.ToInt32 throws on DBNull, and
                // the catch turns that into 0.
                flag = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql));
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 按用户和订单号获取订单
        /// </summary>
        /// <param name="orderUser"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetOrderByOrderUserAndOrderNo(int orderUser, string orderNo)
        {
            DataTable dt = new DataTable();
            try
            {
                // Style 121 renders createTime as yyyy-mm-dd hh:mi:ss.mmm, and cutting it to
                // nvarchar(16) keeps yyyy-mm-dd hh:mi. orderNo is a partial match, so an empty
                // orderNo lists all of this user's orders, newest first.
                string strSql = string.Format("select id,orderNo,orderStatus,deliveryStatus,payStatus,orderIntegral,Convert(nvarchar(16),createTime,121) as createTime,goodsEntitys,amount from tb_pointsForOrder where orderUser=@orderUser and orderNo like @orderNo order by createTime desc");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderUser", orderUser),
                    new SqlParameter("@orderNo", "%" + orderNo + "%")
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 根据ID获取订单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetOrderById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns the full order, delivery and contact details included, by id alone with
                // no user check; createTime is trimmed to minutes as in the list query.
                string strSql = string.Format("select id,orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,orderIntegral,Convert(nvarchar(16),createTime,121) as createTime,goodsEntitys,amount from tb_pointsForOrder where id=@id");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@id", id)
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 根据订单编号和订单用户获取订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderUser"></param>
        /// <returns></returns>
        public DataTable GetOrderInfoByOrderNo(string orderNo, int orderUser)
        {
            DataTable dt = new DataTable();
            try
            {
                // Unlike GetOrderById, both orderNo and orderUser must match, so an order number
                // that belongs to a different user yields an empty table.
                string strSql = string.Format("select id,orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,orderIntegral,Convert(nvarchar(16),createTime,121) as createTime,goodsEntitys,amount from tb_pointsForOrder where orderNo=@orderNo and orderUser=@orderUser");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderNo", orderNo),
                    new SqlParameter("@orderUser", orderUser)
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 添加订单
        /// </summary>
        /// <param name="pointsForOrder"></param>
        /// <returns></returns>
        public bool AddOrder(PointsForOrder pointsForOrder)
        {
            bool flag = false;
            try
            {
                // createTime and modifyTime are not in the column list, so they get whatever the
                // table supplies on insert.
                string strSql = string.Format("insert into tb_pointsForOrder(orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,orderIntegral,goodsEntitys,amount,languageVersion) values(@orderNo,@orderUser,@orderStatus,@deliveryStatus,@payStatus,@consignee,@region,@address,@zipCode,@telephone,@mobile,@postscript,@orderIntegral,@goodsEntitys,@amount,@languageVersion)");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderNo", pointsForOrder.OrderNo),
                    new SqlParameter("@orderUser", pointsForOrder.OrderUser),
                    new SqlParameter("@orderStatus", pointsForOrder.OrderStatus),
                    new SqlParameter("@deliveryStatus", pointsForOrder.DeliveryStatus),
                    new SqlParameter("@payStatus", pointsForOrder.PayStatus),
                    new SqlParameter("@consignee", pointsForOrder.Consignee),
                    new SqlParameter("@region", pointsForOrder.Region),
                    new SqlParameter("@address", pointsForOrder.Address),
                    new SqlParameter("@zipCode", pointsForOrder.ZipCode),
                    new SqlParameter("@telephone", pointsForOrder.Telephone),
                    new SqlParameter("@mobile", pointsForOrder.Mobile),
                    new SqlParameter("@postscript", pointsForOrder.Postscript),
                    new SqlParameter("@orderIntegral", pointsForOrder.OrderIntegral),
                    new SqlParameter("@goodsEntitys", pointsForOrder.GoodsEntitys),
                    new SqlParameter("@amount", pointsForOrder.Amount),
                    new SqlParameter("@languageVersion", pointsForOrder.LanguageVersion)
                };

                // True when the insert affected a row; any exception, such as a constraint
                // violation, gives false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams)) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 批量修改订单状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool BulkModifyOrderById(int id, string orderStatus, string deliveryStatus, string payStatus)
        {
            bool flag = false;
            try
            {
                // Starting with modifyTime means every later fragment can begin with a comma,
                // whichever statuses are included.
                string strSql = string.Format("update tb_pointsForOrder set modifyTime=@modifyTime");
                // The string "-1" means leave that column unchanged. Example: ("2", "-1", "1")
                // builds set modifyTime=@modifyTime,orderStatus=@orderStatus,payStatus=@payStatus
                // where id=@id.
                if (orderStatus != "-1")
                    strSql += string.Format(",orderStatus=@orderStatus");
                if (deliveryStatus != "-1")
                    strSql += string.Format(",deliveryStatus=@deliveryStatus");
                if (payStatus != "-1")
                    strSql += string.Format(",payStatus=@payStatus");

                strSql += string.Format(" where id=@id");

                // All three statuses are converted even when skipped: "-1" becomes -1 and goes
                // unused. A non-numeric string throws FormatException before the command runs, so
                // nothing is written and the method returns false.
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderStatus", Convert.ToInt32(orderStatus)),
                    new SqlParameter("@deliveryStatus", Convert.ToInt32(deliveryStatus)),
                    new SqlParameter("@payStatus", Convert.ToInt32(payStatus)),
                    new SqlParameter("@modifyTime", DateTime.Now),
                    new SqlParameter("@id", id)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams)) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 根据订单号修改支付状态
        /// </summary>
        /// <returns></returns>
        public bool ModifyPayStatusByOrderNo(string orderNo, int payStatus)
        {
            bool flag = false;
            try
            {
                // Every row with this orderNo is updated; the result is true if any row changed.
                string strSql = string.Format("update tb_pointsForOrder set payStatus=@payStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@payStatus", payStatus),
                    new SqlParameter("@modifyTime", DateTime.Now),
                    new SqlParameter("@orderNo", orderNo)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams)) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 根据订单编号修改订单状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderStatus"></param>
        /// <returns></returns>
        public bool ModifyOrderStatusByOrderNo(string orderNo, int orderStatus)
        {
            bool flag = false;
            try
            {
                // Updates orderStatus by orderNo with the same any-row-changed rule; payStatus and
                // deliveryStatus are left as stored.
                string strSql = string.Format("update tb_pointsForOrder set orderStatus=@orderStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderStatus", orderStatus),
                    new SqlParameter("@modifyTime", DateTime.Now),
                    new SqlParameter("@orderNo", orderNo)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams)) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        ///  根据订单编号修改订单状态和发货状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderStatus"></param>
        /// <param name="deliveryStatus"></param>
        /// <returns></returns>
        public bool ModifyOrderStatusAndDeliveryStatusByOrderNo(string orderNo, int orderStatus, int deliveryStatus)
        {
            bool flag = false;
            try
            {
                // Sets both statuses in one statement, so they change together or not at all.
                string strSql = string.Format("update tb_pointsForOrder set orderStatus=@orderStatus,deliveryStatus=@deliveryStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderStatus", orderStatus),
                    new SqlParameter("@deliveryStatus", deliveryStatus),
                    new SqlParameter("@modifyTime", DateTime.Now),
                    new SqlParameter("@orderNo", orderNo)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams)) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="pointsForOrder"></param>
        /// <returns></returns>
        public bool modifyOrder(PointsForOrder pointsForOrder)
        {
            bool flag = false;
            try
            {
                // Rewrites the statuses, contact fields and orderIntegral for the row with this
                // id. orderNo, orderUser, postscript, goodsEntitys, amount and languageVersion are
                // left as stored.
                string strSql = string.Format("update tb_pointsForOrder set orderStatus=@orderStatus,deliveryStatus=@deliveryStatus,payStatus=@payStatus,consignee=@consignee,region=@region,address=@address,zipCode=@zipCode,telephone=@telephone,mobile=@mobile,orderIntegral=@orderIntegral,modifyTime=@modifyTime where id=@id");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@orderStatus", pointsForOrder.OrderStatus),
                    new SqlParameter("@deliveryStatus", pointsForOrder.DeliveryStatus),
                    new SqlParameter("@payStatus", pointsForOrder.PayStatus),
                    new SqlParameter("@consignee", pointsForOrder.Consignee),
                    new SqlParameter("@region", pointsForOrder.Region),
                    new SqlParameter("@address", pointsForOrder.Address),
                    new SqlParameter("@zipCode", pointsForOrder.ZipCode),
                    new SqlParameter("@telephone", pointsForOrder.Telephone),
                    new SqlParameter("@mobile", pointsForOrder.Mobile),
                    new SqlParameter("@orderIntegral", pointsForOrder.OrderIntegral),
                    new SqlParameter("@modifyTime", DateTime.Now),
                    new SqlParameter("@id", pointsForOrder.Id)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams)) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }
    }
}
