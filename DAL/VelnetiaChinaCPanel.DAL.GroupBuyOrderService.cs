/*
 * Data access for group-buy orders: the header table tb_groupBuyOrder joined with its detail rows
 * in tb_groupBuyOrderDetail and the products in tb_groupBuy, plus the view view_groupBuyOrder.
 * Reads return a DataTable filled from the first result set, and writes return true when at least
 * one row changed. Every method catches all exceptions and falls back to an empty column-less
 * table or false. Orders are addressed either by numeric id or by the order number string orderNo,
 * which also links an order to its detail rows. Most updates stamp modifyTime with the application
 * clock, while ModifyPaymentByOrderNo uses the database server's getdate().
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Models;
using Microsoft.ApplicationBlocks.Data;

namespace DAL
{
    public class GroupBuyOrderService
    {
        /// <summary>
        /// 根据查询条件获取导出订单
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public DataTable GetExportOrderByTerm(string item)
        {
            // On any exception the caller gets a column-less empty table rather than the export
            // columns.
            DataTable dt = new DataTable();
            try
            {
                // Column aliases are the Chinese headings used for the export. Left joins keep an
                // order without detail rows as a single row with null product columns, and an
                // order with three detail rows appears three times with its header fields
                // repeated. item is appended verbatim as the where clause, with no parameters, so
                // it must be valid SQL over the aliases a, b and c. An empty string exports every
                // order.
                string sql = string.Format("select a.id '序号',a.orderNo '订单编号',orderUser '订单用户',deliveryWay '配送方式',deliveryMoney '配送金额',payment '支付方式',payBank '支付银行',orderStatus '订单状态',deliveryStatus '配送状态',payStatus '支付状态',consignee '收货姓名',region '收货地区',a.address '详细地址',zipcode '邮政编码',a.telephone '联系电话',a.mobile '手机号码',postscript '订单附言',goodsTotal '商品总额',orderTotal '订单总额',c.id '团购商品序号',groupBuyName '团购商品名称',price '单价',amount '数量' from tb_groupBuyOrder a left join tb_groupBuyOrderDetail b on a.orderNo=b.orderNo left join tb_groupBuy c on b.groupBuy=c.id" + (item == "" ? "" : " where " + item));
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 获取团购订单汇总和订单配送汇总
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public DataTable GetSumOrderTotalAndBySumDeliveryAndSumCostPriceMoneyTerm(string term)
        {
            DataTable dt = new DataTable();
            try
            {
                // Each sum runs over the joined rows, so costPrice*amount is totalled per detail
                // line: two lines of 10×3 and 4×5 give 50. With no matching rows the single result
                // row holds nulls. An empty term means no filter, and the term is appended
                // verbatim like the export condition.
                string sql = string.Format("select sum(orderTotal) as sumOrderTotal,sum(deliveryMoney) as sumDeliveryMoney,sum(costPrice*amount) as sumCostPrice from tb_groupBuyOrder a left join tb_groupBuyOrderDetail b on a.orderNo=b.orderNo left join tb_groupBuy c on b.groupBuy=c.id" + (term != "" ? " where " + term : ""));
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据订单用户和订单编号检索订单
        /// </summary>
        /// <param name="orderUser"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetGroupBuyOrderByOrderUserAndOrderNo(int orderUser, string orderNo)
        {
            DataTable dt = new DataTable();
            try
            {
                // orderNo is a substring search within one user's orders, listed newest first, and
                // createTime is cut to yyyy-mm-dd hh:mi.
                string sql = string.Format("select id,orderNo,orderStatus,deliveryStatus,payStatus,orderTotal,payment,Convert(nvarchar(16),createTime,121) as createTime from tb_groupBuyOrder where orderUser=@orderUser and orderNo like @orderNo order by createTime desc");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderUser",orderUser),
                    new SqlParameter("@orderNo",("%" + orderNo + "%"))
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据id获取订单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetGroupBuyOrderById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns every header column of one order, and an unknown id gives zero rows.
                string sql = string.Format("select id,orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,Convert(nvarchar(16),createTime,121) as createTime from tb_groupBuyOrder where id=@id");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@id",id)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据订单编号获取团购订单信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetGroupBuyOrderInfoByOrderNo(string orderNo)
        {
            DataTable dt = new DataTable();
            try
            {
                // Reads from view_groupBuyOrder, which also supplies endTime, groupBuyNumber and
                // buyCount next to the order header fields. Matching is exact on orderNo.
                string sql = string.Format("select id,orderNo,endTime,groupBuyNumber,buyCount,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,Convert(nvarchar(16),createTime,121) as createTime from view_groupBuyOrder where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderNo",orderNo)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 根据编号获取团购订单信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetGroupBuyOrderByOrderNo(string orderNo)
        {
            // A column-less table signals an exception, while an unknown orderNo gives the columns
            // with zero rows.
            DataTable dt = new DataTable();
            try
            {
                // The same @orderNo feeds the subquery, so groupBuyCount is the total amount
                // across that order's detail rows. It is null when the order has none.
                string sql = string.Format("select id,orderNo,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,payStatus,(select sum(amount) from tb_groupBuyOrderDetail where orderNo=@orderNo) as groupBuyCount from tb_groupBuyOrder where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderNo",orderNo)
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 添加团购订单
        /// </summary>
        /// <param name="groupBuyOrder"></param>
        /// <returns></returns>
        public bool AddGroupBuyOrder(GroupBuyOrder groupBuyOrder)
        {
            bool result = false;
            try
            {
                // Only the listed columns are written, and id, createTime and modifyTime are not
                // supplied here.
                string sql = string.Format("insert into tb_groupBuyOrder(orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,languageVersion) values(@orderNo,@orderUser,@orderStatus,@deliveryStatus,@payStatus,@consignee,@region,@address,@zipCode,@telephone,@mobile,@postscript,@goodsTotal,@orderTotal,@deliveryWay,@deliveryMoney,@payment,@payBank,@languageVersion)");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderNo",groupBuyOrder.OrderNo),
                    new SqlParameter("@orderUser",groupBuyOrder.OrderUser),
                    new SqlParameter("@orderStatus",groupBuyOrder.OrderStatus),
                    new SqlParameter("@deliveryStatus",groupBuyOrder.DeliveryStatus), 
                    new SqlParameter("@payStatus",groupBuyOrder.PayStatus),
                    new SqlParameter("@consignee",groupBuyOrder.Consignee),
                    new SqlParameter("@region",groupBuyOrder.Region),
                    new SqlParameter("@address",groupBuyOrder.Address),
                    new SqlParameter("@zipCode",groupBuyOrder.ZipCode),
                    new SqlParameter("@telephone",groupBuyOrder.Telephone),
                    new SqlParameter("@mobile",groupBuyOrder.Mobile),
                    new SqlParameter("@postscript",groupBuyOrder.Postscript),
                    new SqlParameter("@goodsTotal",groupBuyOrder.GoodsTotal),
                    new SqlParameter("@orderTotal",groupBuyOrder.OrderTotal),
                    new SqlParameter("@deliveryWay",groupBuyOrder.DeliveryWay),
                    new SqlParameter("@deliveryMoney",groupBuyOrder.DeliveryMoney),
                    new SqlParameter("@payment",groupBuyOrder.Payment),
                    new SqlParameter("@payBank",groupBuyOrder.PayBank),
                    new SqlParameter("@languageVersion",groupBuyOrder.LanguageVersion)
                };
                // One inserted row gives 1 and so true. Any exception, such as a rejected value,
                // is caught and gives false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据id批量修改团购订单-订单/配送/支付状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="orderStatus"></param>
        /// <param name="deliveryStatus"></param>
        /// <param name="payStatus"></param>
        /// <returns></returns>
        public bool BulkModifyGroupBuyOrderById(int id, string orderStatus, string deliveryStatus, string payStatus)
        {
            // Starts false, so a missing id and an exception both report false.
            bool result = false;
            try
            {
                // modifyTime is always set, so the SET list is never empty. Each status is added
                // only when its argument is not "-1", the value meaning leave unchanged. Example:
                // orderStatus "2", deliveryStatus "-1" and payStatus "1" build "update
                // tb_groupBuyOrder set
                // modifyTime=@modifyTime,orderStatus=@orderStatus,payStatus=@payStatus where
                // id=@id".
                string sql = string.Format("update tb_groupBuyOrder set modifyTime=@modifyTime");
                if (orderStatus != "-1")
                    sql += string.Format(",orderStatus=@orderStatus");
                if (deliveryStatus != "-1")
                    sql += string.Format(",deliveryStatus=@deliveryStatus");
                if (payStatus != "-1")
                    sql += string.Format(",payStatus=@payStatus");
                sql += string.Format(" where id=@id");
                // All five parameters are passed even when a clause was skipped, so every status
                // string must parse as an integer, "-1" included. A non-numeric value throws in
                // Convert.ToInt32 before the command runs, and the method returns false without
                // updating.
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderStatus",Convert.ToInt32(orderStatus)),
                    new SqlParameter("@deliveryStatus",Convert.ToInt32(deliveryStatus)),
                    new SqlParameter("@payStatus",Convert.ToInt32(payStatus)),
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@id",id)
                };
                // Counts the rows matched by id, so an id with no order returns false even though
                // the statement ran.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据订单编号修改付款状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="payStatus"></param>
        /// <returns></returns>
        public bool ModifyPayStatusByOrderNo(string orderNo, int payStatus)
        {
            bool result = false;
            try
            {
                // Matches by orderNo, so every row carrying that number is updated, and the result
                // is true when at least one matched.
                string sql = string.Format("update tb_groupBuyOrder set payStatus=@payStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@payStatus",payStatus),
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@orderNo",orderNo)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据订单编号修改订单状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderStatus"></param>
        /// <returns></returns>
        public bool ModifyOrderStatusByOrderNo(string orderNo, int orderStatus)
        {
            bool result = false;
            try
            {
                // Same shape as the pay-status update: the order status and modifyTime change
                // together for all rows with this orderNo.
                string sql = string.Format("update tb_groupBuyOrder set orderStatus=@orderStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderStatus",orderStatus),
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@orderNo",orderNo)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据订单编号修改支付方式
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="payment"></param>
        /// <param name="payBank"></param>
        /// <returns></returns>
        public bool ModifyPaymentByOrderNo(string orderNo, string payment, string payBank)
        {
            bool result = false;
            try
            {
                // modifyTime here comes from the database server's getdate() rather than
                // DateTime.Now on the application machine. If the two clocks differ, this update
                // and the others stamp times from different sources.
                string sql = string.Format("update tb_groupBuyOrder set payment=@payment,payBank=@payBank,modifyTime=getdate() where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@payment",payment),
                    new SqlParameter("@payBank",payBank),
                    new SqlParameter("@orderNo",orderNo)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据编号修改订单状态和配送状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderStatus"></param>
        /// <param name="deliveryStatus"></param>
        /// <returns></returns>
        public bool ModifyOrderStatusAndDeliveryStatusByOrderNo(string orderNo, int orderStatus, int deliveryStatus)
        {
            bool result = false;
            try
            {
                // Sets both statuses in one statement, so one of them is never changed without the
                // other.
                string sql = string.Format("update tb_groupBuyOrder set orderStatus=@orderStatus,deliveryStatus=@deliveryStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderStatus",orderStatus),
                    new SqlParameter("@deliveryStatus",deliveryStatus),
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@orderNo",orderNo)
                };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 修改团购订单
        /// </summary>
        /// <param name="groupBuyOrder"></param>
        /// <returns></returns>
        public bool ModifyGroupBuyOrder(GroupBuyOrder groupBuyOrder)
        {
            bool result = false;
            try
            {
                // Rewrites the editable fields of the row with this id. orderNo, orderUser,
                // postscript, payBank and languageVersion are not in the SET list and keep their
                // stored values.
                string sql = string.Format("update tb_groupBuyOrder set orderStatus=@orderStatus,deliveryStatus=@deliveryStatus,payStatus=@payStatus,consignee=@consignee,region=@region,address=@address,zipCode=@zipCode,telephone=@telephone,mobile=@mobile,goodsTotal=@goodsTotal,orderTotal=@orderTotal,deliveryWay=@deliveryWay,deliveryMoney=@deliveryMoney,payment=@payment,modifyTime=@modifyTime where id=@id");
                SqlParameter[] parm = new SqlParameter[]
                {
                    new SqlParameter("@orderStatus",groupBuyOrder.OrderStatus),
                    new SqlParameter("@deliveryStatus",groupBuyOrder.DeliveryStatus), 
                    new SqlParameter("@payStatus",groupBuyOrder.PayStatus),
                    new SqlParameter("@consignee",groupBuyOrder.Consignee),
                    new SqlParameter("@region",groupBuyOrder.Region),
                    new SqlParameter("@address",groupBuyOrder.Address),
                    new SqlParameter("@zipCode",groupBuyOrder.ZipCode),
                    new SqlParameter("@telephone",groupBuyOrder.Telephone),
                    new SqlParameter("@mobile",groupBuyOrder.Mobile),
                    new SqlParameter("@goodsTotal",groupBuyOrder.GoodsTotal),
                    new SqlParameter("@orderTotal",groupBuyOrder.OrderTotal),
                    new SqlParameter("@deliveryWay",groupBuyOrder.DeliveryWay),
                    new SqlParameter("@deliveryMoney",groupBuyOrder.DeliveryMoney),
                    new SqlParameter("@payment",groupBuyOrder.Payment), 
                    new SqlParameter("@modifyTime",DateTime.Now),
                    new SqlParameter("@id",groupBuyOrder.Id)
                };
                // False if the id matches no row or if any exception occurs.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
    }
}
