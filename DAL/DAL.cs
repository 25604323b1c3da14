/*
 * Provides data access for orders, replies to online messages and admin-group menu permissions,
 * each method sending one SQL Server statement through SqlHelper on SqlConnectionString.conn. The
 * classes hold no instance state, and every call passes the connection string itself, so methods
 * can be called in any order. Every method wraps its work in a catch-all block and reports failure
 * only through its default result: an empty DataTable, false or 0. Most values are sent as
 * SqlParameters. The reporting queries instead place a caller-built condition text straight into
 * the WHERE clause.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;
using System.Data.SqlClient;

namespace DAL {
    /// <summary>
    /// Reads, totals, creates and updates rows of tb_order. Query methods return the first table of
    /// the dataset, and update methods return true when at least one row was affected.
    /// </summary>
    public class OrderService {
        /// <summary>
        /// 按条件获取导出订单信息
        /// </summary>
        /// <param name="item">订单条件</param>
        /// <returns></returns>
        public DataTable GetExportOrderByTerm(string item) {
            // Created up front so that any failure in building or running the query still returns
            // an empty table with no columns, never null.
            DataTable dt = new DataTable();
            try {
                // Flattens orders into one row per goods line. The inner query numbers each
                // order's lines with row_number; rank 1 carries the order header fields and later
                // ranks get '' there, so an order with three lines yields three rows with the
                // header filled once. ltrim turns numeric columns into text so both case branches
                // share a string type. Grouping keeps one row per line, so max just picks that
                // line's value. Ordering by getdate() ties all lines, so no column decides which
                // line is rank 1. The item text follows the tb_user join, so it may name order,
                // line or tb_user columns; "" adds no filter.
                string sqlText = string.Format(@"select max(case when rank=1 then ltrim(id) else '' end) '序号',max(case when rank=1 then orderNo else '' end) '订单编号',max(case when rank=1 then ltrim(orderUser) else '' end) '订单用户',max(case when rank=1 then deliveryWay else '' end) '配送方式',max(case when rank=1 then ltrim(deliveryMoney) else '' end) '配送金额',max(case when rank=1 then payment else '' end) '支付方式',max(case when rank=1 then payBank else '' end) '支付银行',max(case when rank=1 then ltrim(orderStatus) else '' end) '订单状态',max(case when rank=1 then ltrim(deliveryStatus) else '' end) '配送状态',max(case when rank=1 then ltrim(payStatus) else '' end) '支付状态',max(case when rank=1 then consignee else '' end) '收货姓名',max(case when rank=1 then region else '' end) '收货地区',max(case when rank=1 then address else '' end) '详细地址',max(case when rank=1 then zipcode else '' end) '邮政编码',max(case when rank=1 then telephone else '' end) '联系电话',max(case when rank=1 then mobile else '' end) '手机号码',max(case when rank=1 then postscript else '' end) '订单附言',max(case when rank=1 then orderRemark else '' end) '订单备注',max(case when rank=1 then ltrim(goodsTotal) else '' end) '商品总额',max(case when rank=1 then ltrim(orderTotal) else '' end) '订单总额',max(case when rank=1 then ltrim(presentedIntegra) else '' end) '赠送积分',gId '商品序号',goodsNo '商品编号',goodsName '商品名称',goodsArtno '商品货号',price '单价',amount '数量' from(select tb_order.id,tb_order.orderNo,orderUser,deliveryWay,deliveryMoney,payment,payBank,orderStatus,deliveryStatus,payStatus,consignee,region,tb_order.address,zipcode,tb_order.telephone,tb_order.mobile,postscript,orderRemark,createTime,goodsTotal,orderTotal,presentedIntegra,gId,goodsNo,goodsEntitys,goodsArtno,goodsName,price,amount,rank from (select orderNo,goodsEntitys,c.id as gId,goodsNo,goodsArtno,goodsName,price,amount,row_number() over(partition by orderNo order by getdate()) rank from tb_orderGoodsEntitys a left join tb_goodsEntitys b on a.goodsEntitys=b.id left join tb_goods c on b.goods=c.id) tb_orderGoodsEntitys join tb_order on tb_order.orderNo=tb_orderGoodsEntitys.orderNo left join tb_user on tb_order.orderUser=tb_user.id {0}) tt group by orderNo,id,gId,goodsNo,goodsEntitys,goodsArtno,goodsName,price,amount", item == "" ? "" : "where " + item);
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText).Tables[0];
            }
            catch {
               
            }
            // Also reached after a failure, with dt still the empty table. A null item builds a
            // bare "where", so the query fails and this empty table is returned.
            return dt;
        }
        /// <summary>
        ///  按条件获取订单总额和配送费总额
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public DataTable GetsumOrderTotalAndsumDeliveryMoneyByTerm(string term) {
            DataTable dt = new DataTable();
            try {
                // Returns a single row from view_order. When no order matches, both sums come back
                // as DBNull rather than 0, so callers must check before converting. The term rule
                // is the same as above: "" means all orders.
                string sqlText = string.Format("select sum(orderTotal) as sumOrderTotal,sum(deliveryMoney) as sumDeliveryMoney from view_order{0}", term != "" ? " where " + term : "");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText).Tables[0];
            }
            catch {
            }
            // On failure the table has no columns at all, unlike the one-row result with DBNull
            // sums for an empty match.
            return dt;
        }
        /// <summary>
        /// 按条件获取成本价总额
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public decimal GetSumCostPriceByTerm(string term) {
            // Stays 0 when nothing matches, because ExecuteScalar then yields DBNull,
            // Convert.ToDecimal throws on it, and the catch leaves this default.
            decimal sumCostPrice = 0;
            try {
                // Multiplies each goods line's cost price by its quantity and sums over the lines
                // of orders matched in view_order. For example, lines of cost 10 × 3 and 5 × 2
                // give 40. A line with no matching tb_goodsEntitys row has a NULL costPrice and
                // adds nothing.
                string sqlText = string.Format("select sum(costPrice*amount) as sumCostPrice from tb_orderGoodsEntitys a left join tb_goodsEntitys b on a.goodsEntitys=b.id where orderNo in(select orderNo from view_order{0})", term != "" ? " where " + term : "");
                sumCostPrice = Convert.ToDecimal(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sqlText));
            }
            catch {
            }
            return sumCostPrice;
        }
        /// <summary>
        /// 按条件获取订单总额
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public decimal GetOrderSumTotalByTerm(string term) {
            decimal orderSumTotal = 0;
            try {
                // Filters tb_order directly, not view_order, so a term written for the view_order
                // methods works here only if its columns also exist in tb_order.
                string sqlText = string.Format("select sum(orderTotal) from tb_order{0}",term!=""?" where "+term:"");
                // A NULL sum for no matching orders fails the conversion, so an empty match
                // returns 0 through the catch.
                orderSumTotal = Convert.ToDecimal(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sqlText));
            }
            catch {
            }
            return orderSumTotal;
        }
        /// <summary>
        /// 按订单用户查询订单信息
        /// </summary>
        /// <param name="orderUser"></param>
        /// <returns></returns>
        public DataTable GetOrderByOrderUserAndOrderNo(int orderUser, string orderNo) {
            DataTable dt = new DataTable();
            try {
                // Matches the given number anywhere inside orderNo, so an empty orderNo lists all
                // of the user's orders, and any % or _ in it acts as a wildcard. Style 121 cut to
                // 16 characters gives createTime as text down to the minute, year first. Newest
                // orders come first.
                string sqlText = string.Format("select id,orderNo,orderStatus,deliveryStatus,payStatus,orderTotal,payment,Convert(nvarchar(16),createTime,121) as createTime from tb_order where orderUser=@orderUser and orderNo like @orderNo order by createTime desc");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderUser", orderUser), new SqlParameter("@orderNo", "%"+orderNo+"%") };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText, pms).Tables[0];
            }
            catch {
            }
            return dt;
        }
        /// <summary>
        /// 按编号查询订单信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetOrderById(int id) {
            DataTable dt = new DataTable();
            try {
                // Selects the full header of one order by its row id. The column list and
                // createTime format are the same as in GetOrderInfoByOrderNo.
                string sqlText = string.Format("select id,orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,orderRemark,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,presentedIntegra,Convert(nvarchar(16),createTime,121) as createTime from tb_order where id=@id");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@id", id) };
                // An unknown id gives an empty table that still has columns, while a failure gives
                // a table with none; callers telling them apart must check Columns as well as
                // Rows.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText, pms).Tables[0];
            }
            catch {
            }
            return dt;
        }
        /// <summary>
        /// 按订单号查询订单信息
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetOrderInfoByOrderNo(string orderNo) {
            DataTable dt = new DataTable();
            try {
                // Looks up by order number instead of id. If more than one row shares an orderNo,
                // every such row is returned.
                string sqlText = string.Format("select id,orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,orderRemark,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,presentedIntegra,Convert(nvarchar(16),createTime,121) as createTime from tb_order where orderNo=@orderNo");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderNo", orderNo) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText, pms).Tables[0];
            }
            catch {
            }
            return dt;
        }
        /// <summary>
        /// 按订单号查询订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public DataTable GetOrderByOrderNo(string orderNo) {
            DataTable dt = new DataTable();
            try {
                // Adds goodsEntityCount, the sum of amount over the order's goods lines, so lines
                // with amounts 2 and 3 give 5; an order with no lines gets NULL there. The one
                // @orderNo parameter serves both the subquery and the outer filter.
                string sqlText = string.Format("select id,orderNo,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,payStatus,(select sum(amount) from tb_orderGoodsEntitys where orderNo=@orderNo) as goodsEntityCount,presentedIntegra from tb_order where orderNo=@orderNo");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderNo", orderNo) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText, pms).Tables[0];
            }
            catch {
            }
            return dt;
        }
        /// <summary>
        /// 新增订单
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public bool AddOrder(Models.Order order) {
            // Becomes true only when the insert reports an affected row; any exception, such as a
            // constraint violation, leaves it false.
            bool isAddOrder = false;
            try { 
                // Inserts the full header including languageVersion. id, createTime and modifyTime
                // are not set by this statement.
                string sqlText=string.Format("insert into tb_order(orderNo,orderUser,orderStatus,deliveryStatus,payStatus,consignee,region,address,zipCode,telephone,mobile,postscript,orderRemark,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,payBank,presentedIntegra,languageVersion) values(@orderNo,@orderUser,@orderStatus,@deliveryStatus,@payStatus,@consignee,@region,@address,@zipCode,@telephone,@mobile,@postscript,@orderRemark,@goodsTotal,@orderTotal,@deliveryWay,@deliveryMoney,@payment,@payBank,@presentedIntegra,@languageVersion)");
                // Each property maps to the like-named parameter. A property holding C# null
                // rather than DBNull.Value leaves its parameter unsupplied, so the insert fails
                // and false is returned.
                SqlParameter[] pms = new SqlParameter[]{ new SqlParameter("@orderNo", order.OrderNo), new SqlParameter("@orderUser", order.OrderUser), new SqlParameter("@orderStatus",order.OrderStatus), new SqlParameter("@deliveryStatus", order.DeliveryStatus), new SqlParameter("@payStatus",order.PayStatus),new SqlParameter("@consignee",order.Consignee),new SqlParameter("@region",order.Region),new SqlParameter("@address", order.Address), new SqlParameter("@zipCode",order.ZipCode),new SqlParameter("@telephone", order.Telephone),new SqlParameter("@mobile", order.Mobile),new SqlParameter("@postscript", order.Postscript),new SqlParameter("@orderRemark", order.OrderRemark),new SqlParameter("@goodsTotal",order.GoodsTotal),new SqlParameter("@orderTotal",order.OrderTotal),new SqlParameter("@deliveryWay",order.DeliveryWay),new SqlParameter("@deliveryMoney",order.DeliveryMoney),new SqlParameter("@payment",order.Payment),new SqlParameter("@payBank",order.PayBank),new SqlParameter("@presentedIntegra",order.PresentedIntegra),new SqlParameter("@languageVersion",order.LanguageVersion)};
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText,pms)) > 0)
                    isAddOrder = true;
            }
            catch {
            }
            return isAddOrder;
        }
        /// <summary>
        /// 按编号批量编辑订单
        /// </summary>
        /// <param name="id"></param>
        /// <param name="orderStatus"></param>
        /// <param name="deliveryStatus"></param>
        /// <param name="payStatus"></param>
        /// <returns></returns>
        public bool BulkModifyOrderById(int id, string orderStatus, string deliveryStatus, string payStatus) {
            bool isModifyOrder = false;
            try {
                // Always sets modifyTime, then appends a SET item only for each status not equal
                // to "-1". For example, ("2", "-1", "1") updates orderStatus and payStatus and
                // leaves deliveryStatus as it was. With all three at "-1", only modifyTime
                // changes.
                string sqlText=string.Format("update tb_order set modifyTime=@modifyTime");
                //拼接更新语句
                if(orderStatus!="-1")
                    sqlText+=string.Format(",orderStatus=@orderStatus");
                if(deliveryStatus!="-1")
                    sqlText+=string.Format(",deliveryStatus=@deliveryStatus");
                if(payStatus!="-1")
                    sqlText+=string.Format(",payStatus=@payStatus");
                // The id filter goes last, after every optional SET item, so the statement stays
                // valid whichever statuses are skipped.
                sqlText+=string.Format(" where id=@id");
                //创建变量
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderStatus", Convert.ToInt32(orderStatus)), new SqlParameter("@deliveryStatus", Convert.ToInt32(deliveryStatus)), new SqlParameter("@payStatus", Convert.ToInt32(payStatus)), new SqlParameter("@modifyTime", DateTime.Now),new SqlParameter("@id",id) };
                // All three status parameters are built whether or not the SQL uses them;
                // unreferenced ones are ignored by the server. Each status string must still parse
                // as an integer, since Convert.ToInt32 throwing on, say, "" ends in false with
                // nothing updated.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText, pms)) > 0)
                    isModifyOrder = true;
            }
            catch {
            }
            return isModifyOrder;
        }
        /// <summary>
        /// 根据支付状态修改订单
        /// </summary>
        /// <param name="payStatus"></param>
        /// <returns></returns>
        public bool ModifyPayStatusByOrderNo(string orderNo, int payStatus) {
            // Updates every row with the given orderNo. It returns true if at least one row
            // changed, and false for an unknown orderNo and a failure alike.
            bool isModifyPayStatus = false;
            try {
                // modifyTime comes from DateTime.Now on the application's machine, not from the
                // database clock.
                string sqlText = string.Format("update tb_order set payStatus=@payStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@payStatus", payStatus), new SqlParameter("@modifyTime", DateTime.Now),new SqlParameter("@orderNo",orderNo) };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText,pms)) > 0)
                    isModifyPayStatus = true;
            }
            catch {
            }
            return isModifyPayStatus;
        }
        /// <summary>
        /// 按订单号修改订单状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderStatus"></param>
        /// <returns></returns>
        public bool ModifyOrderStatusByOrderNo(string orderNo, int orderStatus) {
            bool isModifyOrder = false;
            try {
                // Sets only orderStatus and modifyTime; delivery and pay status keep their stored
                // values.
                string sqlText = string.Format("update tb_order set orderStatus=@orderStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderStatus", orderStatus), new SqlParameter("@modifyTime", DateTime.Now), new SqlParameter("@orderNo", orderNo) };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text,sqlText,pms)) > 0)
                    isModifyOrder = true;
            }
            catch {
            }
            return isModifyOrder;
        }
        /// <summary>
        /// 根据订单号修改付款方式
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="payment"></param>
        /// <param name="payBank"></param>
        /// <returns></returns>
        public bool ModifyPaymentByOrderNo(string orderNo, string payment,string payBank) {
            bool isModifyOrder = false;
            try {
                // Unlike the other updates, modifyTime here comes from the database server's
                // getdate(), so it follows that server's clock rather than DateTime.Now.
                string sqlText = string.Format("update tb_order set payment=@payment,payBank=@payBank,modifyTime=getdate() where orderNo=@orderNo");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@payment", payment),new SqlParameter("@payBank",payBank), new SqlParameter("@orderNo", orderNo) };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText, pms)) > 0)
                    isModifyOrder = true;
            }
            catch {
            }
            return isModifyOrder;
        }
        /// <summary>
        /// 按订单号修改订单状态和配送状态
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="orderStatus"></param>
        /// <param name="deliveryStatus"></param>
        /// <returns></returns>
        public bool ModifyOrderStatusAndDeliveryStatusByOrderNo(string orderNo, int orderStatus,int deliveryStatus) {
            bool isModifyOrder = false;
            try {
                // Changes order and delivery status in one statement, so both change together or
                // neither does.
                string sqlText = string.Format("update tb_order set orderStatus=@orderStatus,deliveryStatus=@deliveryStatus,modifyTime=@modifyTime where orderNo=@orderNo");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderStatus", orderStatus), new SqlParameter("@deliveryStatus", deliveryStatus), new SqlParameter("@modifyTime", DateTime.Now), new SqlParameter("@orderNo", orderNo) };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText, pms)) > 0)
                    isModifyOrder = true;
            }
            catch {
            }
            return isModifyOrder;
        }
        /// <summary>
        /// 编辑订单
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public bool modifyOrder(Models.Order order) {
            bool isModifyOrder = false;
            try {
                // Rewrites most header fields of the row with order.Id. orderNo, orderUser,
                // postscript, orderRemark, payBank and languageVersion are not in the SET list, so
                // they keep their stored values whatever the model holds.
                string sqlText = string.Format("update tb_order set orderStatus=@orderStatus,deliveryStatus=@deliveryStatus,payStatus=@payStatus,consignee=@consignee,region=@region,address=@address,zipCode=@zipCode,telephone=@telephone,mobile=@mobile,goodsTotal=@goodsTotal,orderTotal=@orderTotal,deliveryWay=@deliveryWay,deliveryMoney=@deliveryMoney,payment=@payment,presentedIntegra=@presentedIntegra,modifyTime=@modifyTime where id=@id");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@orderStatus", order.OrderStatus), new SqlParameter("@deliveryStatus", order.DeliveryStatus), new SqlParameter("@payStatus", order.PayStatus), new SqlParameter("@consignee", order.Consignee), new SqlParameter("@region", order.Region), new SqlParameter("@address", order.Address), new SqlParameter("@zipCode", order.ZipCode), new SqlParameter("@telephone", order.Telephone), new SqlParameter("@mobile", order.Mobile), new SqlParameter("@goodsTotal", order.GoodsTotal), new SqlParameter("@orderTotal", order.OrderTotal), new SqlParameter("@deliveryWay", order.DeliveryWay), new SqlParameter("@deliveryMoney", order.DeliveryMoney), new SqlParameter("@payment", order.Payment), new SqlParameter("@presentedIntegra", order.PresentedIntegra), new SqlParameter("@modifyTime", DateTime.Now), new SqlParameter("@id", order.Id) };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText, pms)) > 0)
                    isModifyOrder = true;
            }
            catch {
            }
            return isModifyOrder;
        }
    }
}
namespace DAL {
    /// <summary>
    /// Writes and reads replies in tb_messageReply, each linked to an online message through its
    /// onlineMessage value.
    /// </summary>
    public class MessageReplyService {
        /// <summary>
        /// 新增消息回复
        /// </summary>
        /// <param name="messageReply"></param>
        /// <returns></returns>
        public bool AddMessageReply(Models.MessageReply messageReply) {
            bool isAddMessageReply = false;
            try {
                // Only the link, title and content are inserted; id and replyTime are not set by
                // this statement.
                string sqlText = string.Format("insert into tb_messageReply(onlineMessage,replyTitle,replyContent) values(@onlineMessage,@replyTitle,@replyContent)");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@onlineMessage", messageReply.OnlineMessage), new SqlParameter("@replyTitle",messageReply.ReplyTitle),new SqlParameter("@replyContent",messageReply.ReplyContent) };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText,pms) > 0)
                    isAddMessageReply = true;
            }
            catch {
            }
            return isAddMessageReply;
        }
        /// <summary>
        /// 按编号查询留言回复
        /// </summary>
        /// <param name="onlineMessage"></param>
        /// <returns></returns>
        public DataTable GetMessageReplyById(int onlineMessage) {
            DataTable dt = new DataTable();
            try {
                // Filters on onlineMessage, not on the reply's own id. A message with several
                // replies returns several rows, and one without replies returns an empty table.
                string sqlText = string.Format("select id,replyTitle,replyContent,replyTime from tb_messageReply where onlineMessage=@onlineMessage");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@onlineMessage", onlineMessage) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText, pms).Tables[0];
            }
            catch {
            }
            return dt;
        }
    }
}
namespace DAL {
    /// <summary>
    /// Maintains tb_groupPower, where each row grants one menu to one admin group, so a group's
    /// permissions are the set of its rows.
    /// </summary>
    public class GroupPowerService {
        /// <summary>
        /// 按管理员组查询组权限
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroupPowerByAdminGroup(int adminGroup) {
            DataTable dt = new DataTable();
            try {
                // Returns one row per menu granted to the group; an unknown group gives an empty
                // table.
                string sqlText=string.Format("select id,adminGroup,menu from tb_groupPower where adminGroup=@adminGroup");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@adminGroup", adminGroup) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sqlText,pms).Tables[0];
            }
            catch {
            }
            return dt;
        }
        /// <summary>
        /// 添加组权限
        /// </summary>
        /// <param name="groupPower"></param>
        /// <returns></returns>
        public bool AddGroupPower(Models.GroupPower groupPower) {
            bool isAddGroupPower = false;
            try {
                // Nothing here checks for an existing row with the same adminGroup and menu, so
                // adding the same pair twice gives two rows unless the table itself forbids it.
                string sqlText = string.Format("insert into tb_groupPower(adminGroup,menu) values(@adminGroup,@menu)");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@adminGroup", groupPower.AdminGroup), new SqlParameter("@menu", groupPower.Menu) };
                if (Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text,sqlText,pms) > 0)
                    isAddGroupPower = true;
            }
            catch {
            }
            return isAddGroupPower;
        }
        /// <summary>
        /// 删除组权限
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteGroupPower(int id) {
            bool isDeleteGroupPower = false;
            try {
                // Removes a single grant by its row id, not by group and menu; an id with no row
                // returns false.
                string sqlText = string.Format("delete from tb_groupPower where id=@id");
                SqlParameter[] pms = new SqlParameter[] { new SqlParameter("@id", id) };
                if (Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlText,pms) > 0)
                    isDeleteGroupPower = true;
            }
            catch {
            }
            return isDeleteGroupPower;
        }
    }
}
