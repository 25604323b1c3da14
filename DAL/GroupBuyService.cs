/*
 * Data access for group-buy deals: counting and listing them by language version and shelf flag,
 * fetching one deal, adding, editing, reducing stock and deleting. Reads of deal details use
 * view_groupBuy, which carries buyCount alongside the deal columns. The count, the stock update
 * and the delete work directly on tb_groupBuy. Adds and edits call pro_groupBuyAdd and
 * pro_groupBuyModify, matching parameters by name, so the names here must match the procedure
 * signatures. Each method opens its own connection via SqlHelper and turns any exception into 0,
 * an empty table or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 团购数据访问类
    /// </summary>
    public class GroupBuyService
    {
        /// <summary>
        /// 按语言版本和是否上架获取团购数量
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="isShelves">是否上架</param>
        /// <returns></returns>
        public int GetGroupBuyBylanguageVersionAndIsShelves(string languageVersion, int isShelves)
        {
            // Stays 0 when the query fails, so a zero count cannot be told apart from an error.
            int count = 0;
            try
            {
                // Counts on tb_groupBuy without the endTime test used by
                // GetGroupBuyLanguageVersionAndIsShelvesAndTop. Deals that have already ended are
                // therefore included, and the count can exceed what that listing returns.
                string sql = string.Format("select count(*) from tb_groupBuy where languageVersion=@languageVersion and isShelves=@isShelves");

                SqlParameter[] parms =
                {
                    new SqlParameter("@languageVersion",languageVersion),
                    new SqlParameter("@isShelves",isShelves)
                };

                // COUNT(*) always yields one row, so the scalar converts to an int. The value
                // reaches the caller only when the whole query succeeds.
                count = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, parms));
            }
            catch { }
            return count;
        }
        /// <summary>
        /// 按语言版本和是否上架获取团购信息
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">前多少条记录</param>
        /// <returns></returns>
        public DataTable GetGroupBuyLanguageVersionAndIsShelvesAndTop(string languageVersion, int isShelves,int top)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // TOP takes a parameter only in the parenthesized form TOP(@top). getdate() is the
                // database server's clock, so a deal drops out once its endTime passes there,
                // whatever the web server's time. Rows are ordered by ascending sortOrder, and
                // ties have no defined order.
                string sql = string.Format("select top(@top) id,groupBuyCategory,groupBuyName,groupBuySummarized,originalPrice,presentPrice,inventory,groupBuyNumber,isShelves,pictures," +
                                        "startTime,endTime,is7DayRefund,isExpiredRefund,remark,sortOrder,keywords,description,buyCount from view_groupBuy " +
                                        "where isShelves=@isShelves and languageVersion=@languageVersion and getdate()<endTime order by sortOrder");

                // A top of 0 returns no rows. A negative top makes SQL Server raise an error,
                // which the catch turns into an empty table.
                SqlParameter[] parms =
                {
                    new SqlParameter("@languageVersion",languageVersion),
                    new SqlParameter("@isShelves",isShelves),
                    new SqlParameter("@top",top)
                };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 按ID、团购分类、语言版本，是否上架获取前多少条记录
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="cid">团购分类</param>
        /// <param name="languageVersion">语言版本</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">前多少条记录</param>
        /// <returns></returns>
        public DataTable GetGroupBuyByIdAndGroupBuyCategoryAndLanguageVersionAndIsShelvesAndTop(int id, int cid, string languageVersion, int isShelves,int top)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Lists other deals in the same category, because id<>@id leaves out the deal
                // being viewed. For example, with top 4 and a category of five on-shelf deals, the
                // four others come back. Unlike the listing above there is no endTime filter, so
                // ended deals can appear.
                string sql = string.Format("select top(@top) id,groupBuyCategory,groupBuySummarized,originalPrice,presentPrice,inventory,groupBuyNumber,isShelves,pictures," +
                                        "startTime,endTime,is7DayRefund,isExpiredRefund,remark,sortOrder,keywords,description,buyCount from view_groupBuy " +
                                        "where id<>@id and groupBuyCategory=@groupBuyCategory and isShelves=@isShelves and languageVersion=@languageVersion order by sortOrder");

                SqlParameter[] parms =
                {
                    new SqlParameter("@id",id),
                    new SqlParameter("@groupBuyCategory",cid),
                    new SqlParameter("@languageVersion",languageVersion),
                    new SqlParameter("@isShelves",isShelves),
                    new SqlParameter("@top",top)
                };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 按ID获取团购信息
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <returns></returns>
        public DataTable GetGroupBuyById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // The only read here that also returns costPrice, isFromFreight and
                // freightTemplate. An unknown id gives a table with these columns and no rows.
                string sql = string.Format("select id,groupBuyCategory,groupBuyName,groupBuySummarized,costPrice,originalPrice,presentPrice,inventory,groupBuyNumber,isShelves,pictures," +
                                        "startTime,endTime,isFromFreight,freightTemplate,is7DayRefund,isExpiredRefund,remark,sortOrder,keywords,description,buyCount from view_groupBuy where id=@id");

                SqlParameter[] parms =
                {
                    new SqlParameter("@id",id)
                };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 新增团购
        /// </summary>
        /// <param name="groupBuy">团购实体类</param>
        /// <returns></returns>
        public bool AddGroupBuy(GroupBuy groupBuy)
        {
            bool ret = false;
            try
            {
                // Each property is sent as it stands. A property holding null gives a parameter
                // with no value, which SqlClient does not send, so the procedure's default for it
                // applies or the call fails and false is returned.
                SqlParameter[] parms =
                {
                    new SqlParameter("@groupBuyCategory",groupBuy.GroupBuyCategory),
                    new SqlParameter("@groupBuyName",groupBuy.GroupBuyName),
                    new SqlParameter("@groupBuySummarized",groupBuy.GroupBuySummarized),
                    new SqlParameter("@costPrice",groupBuy.CostPrice),
		            new SqlParameter("@originalPrice",groupBuy.OriginalPrice),
                    new SqlParameter("@presentPrice",groupBuy.PresentPrice),
                    new SqlParameter("@inventory",groupBuy.Inventory),
                    new SqlParameter("@groupBuyNumber",groupBuy.GroupBuyNumber),
                    new SqlParameter("@isShelves",groupBuy.IsShelves),
                    new SqlParameter("@pictures",groupBuy.Pictures),
                    new SqlParameter("@startTime",groupBuy.StartTime),
		            new SqlParameter("@endTime",groupBuy.EndTime),
                    new SqlParameter("@isFromFreight",groupBuy.IsFromFreight),
                    new SqlParameter("@freightTemplate",groupBuy.FreightTemplate),
                    new SqlParameter("@is7DayRefund",groupBuy.Is7DayRefund),
                    new SqlParameter("@isExpiredRefund",groupBuy.IsExpiredRefund),
                    new SqlParameter("@remark",groupBuy.Remark),
                    new SqlParameter("@sortOrder",groupBuy.SortOrder),
		            new SqlParameter("@keywords",groupBuy.Keywords),
                    new SqlParameter("@description",groupBuy.Description),
                    new SqlParameter("@creator",groupBuy.Creator),
                    new SqlParameter("@languageVersion",groupBuy.LanguageVersion)
                };

                // Success depends on the procedure reporting affected rows. If it runs with SET
                // NOCOUNT ON, ExecuteNonQuery returns -1 and this method returns false even when
                // the row was written.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_groupBuyAdd", parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 更改团购信息
        /// </summary>
        /// <param name="groupBuy">团购实体类</param>
        /// <returns></returns>
        public bool ModifyGroupBuy(GroupBuy groupBuy)
        {
            bool ret = false;
            try
            {
                // Sends id plus the editable fields. creator and languageVersion are not passed to
                // the procedure, unlike in AddGroupBuy, so this method offers no way to change
                // them.
                SqlParameter[] parms =
                {
                    new SqlParameter("@id",groupBuy.Id),
                    new SqlParameter("@groupBuyCategory",groupBuy.GroupBuyCategory),
                    new SqlParameter("@groupBuyName",groupBuy.GroupBuyName),
                    new SqlParameter("@groupBuySummarized",groupBuy.GroupBuySummarized),
                    new SqlParameter("@costPrice",groupBuy.CostPrice),
                    new SqlParameter("@originalPrice",groupBuy.OriginalPrice),
                    new SqlParameter("@presentPrice",groupBuy.PresentPrice),
                    new SqlParameter("@inventory",groupBuy.Inventory),
                    new SqlParameter("@groupBuyNumber",groupBuy.GroupBuyNumber),
                    new SqlParameter("@isShelves",groupBuy.IsShelves),
                    new SqlParameter("@pictures",groupBuy.Pictures),
                    new SqlParameter("@startTime",groupBuy.StartTime),
                    new SqlParameter("@endTime",groupBuy.EndTime),
                    new SqlParameter("@isFromFreight",groupBuy.IsFromFreight),
                    new SqlParameter("@freightTemplate",groupBuy.FreightTemplate),
                    new SqlParameter("@is7DayRefund",groupBuy.Is7DayRefund),
                    new SqlParameter("@isExpiredRefund",groupBuy.IsExpiredRefund),
                    new SqlParameter("@remark",groupBuy.Remark),
                    new SqlParameter("@sortOrder",groupBuy.SortOrder),
                    new SqlParameter("@keywords",groupBuy.Keywords),
                    new SqlParameter("@description",groupBuy.Description)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_groupBuyModify", parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 更改团购库存
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <param name="inventory">库存</param>
        /// <returns></returns>
        public bool ModifyGroupBuyInventory(int id, int inventory)
        {
            bool ret = false;
            try
            {
                    // Subtracts the given amount rather than setting it: stock 10 with inventory 3
                    // becomes 7. The statement has no lower bound, so taking 3 from 2 leaves -1,
                    // and a negative amount adds stock. Reading and subtracting happen inside one
                    // UPDATE, so two concurrent calls each apply their own decrement.
                    string sql = string.Format("update tb_groupBuy set inventory=(inventory-@inventory) where id=@id");

                    SqlParameter[] parms =
                    {
                        new SqlParameter("@id",id),
                        new SqlParameter("@inventory",inventory)
                    };

                    // An id with no row affects nothing and returns false.
                    if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms)) > 0)
                        ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 删除团购信息
        /// </summary>
        /// <param name="id">团购ID</param>
        /// <returns></returns>
        public bool DeleteGroupBuy(int id)
        {
            bool ret = false;

            try
            {
                // Deletes from tb_groupBuy only. If another table's constraint blocks the delete,
                // the error is caught and reported as false.
                string sql = string.Format("delete from tb_groupBuy where id=@id");

                SqlParameter[] parms =
                {
                    new SqlParameter("@id",id)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
    }
}
