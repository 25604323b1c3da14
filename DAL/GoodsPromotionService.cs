/*
 * Stores and reads promotion rows in tb_goodsPromotion, where promotionType (1 through 7) decides
 * which amount columns a row uses. Every method builds a parameterized SQL string and runs it
 * through SqlHelper on the shared SqlConnectionString.conn. Every method also swallows any
 * exception, so failure shows only as an empty table, 0 or false. AddGoodsPromotion and
 * ModifyGoodsPromotion pick their statement by type and fill the floorAmount and limitAmount band
 * that GetPresentedIntegral later matches against an order total. The class keeps no state between
 * calls, so its methods can be called in any order.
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
    /// 促销管理
    /// </summary>
    public class GoodsPromotionService
    {
        /// <summary>
        /// 读取赠送积分的信息
        /// </summary>
        /// <param name="promotionType">促销类型</param>
        /// <param name="total">合计金额</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>datatable</returns>
        public DataTable GetPresentedIntegral(int promotionType, decimal total, string languageVersion)
        {
            // Starts as an empty table, so a failed query still hands back a non-null DataTable
            // with no columns and no rows.
            DataTable displayList = new DataTable();
            // The empty catch below absorbs connection and SQL errors alike, so a caller cannot
            // tell a failure from "no promotion matched".
            try
            {
                // Matches rows of the given type and language whose band holds the total and whose
                // time window holds the server's current time. floorAmount and both times are
                // inclusive, but limitAmount is exclusive. With floorAmount 100 and limitAmount
                // 200, totals of 100 or 150 match and 200 does not. Several bands may match, and
                // sortOrder sets their order. string.Format has no arguments here, so the text
                // passes through unchanged and values reach SQL only as parameters.
                string mySelectQuery = string.Format("select presentedIntegral,isOverlap from tb_goodsPromotion where promotionType=@promotionType and @total<limitAmount and @total>=floorAmount and getdate()>=startTime and getdate()<=endTime and languageVersion=@languageVersion order by sortOrder");
                // One @total parameter serves both the lower and the upper bound of the band test.
                SqlParameter[] paras = { new SqlParameter("@promotionType", promotionType), new SqlParameter("@total", total), new SqlParameter("@languageVersion", languageVersion) };
                // ExecuteDataset returns a DataSet, and only its first table is kept, which holds
                // the single SELECT's rows.
                displayList = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, mySelectQuery, paras).Tables[0];
            }
            catch
            {

            }
            // Either the query result or the empty table from the start, never null.
            return displayList;
        }
        /// <summary>
        /// 读取促销
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>datatable</returns>
        public DataTable GetGoodsPromotionByLanguageVersion(string languageVersion)
        {
            // Stays empty with no columns if the query fails.
            DataTable displayList = new DataTable();
            try
            {
                // Returns every promotion of one language in sortOrder order, whatever its type
                // and whether or not its time window is current, unlike GetPresentedIntegral,
                // which filters on both.
                string mySelectQuery = string.Format("select id,promotionTitle,promotionType,limitAmount,floorAmount,discount,presentedIntegral,isOverlap,startTime,endTime,preferentialAmount,presentedIntegral,isOverlap,gift,dollarAmount from tb_goodsPromotion where languageVersion=@languageVersion order by sortOrder");
                // The language string is the only filter, so an unknown value simply yields zero
                // rows.
                SqlParameter[] paras = { new SqlParameter("@languageVersion", languageVersion) };
                // Only the first result table is used.
                displayList = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, mySelectQuery, paras).Tables[0];
            }
            catch
            {

            }
            return displayList;
        }
        /// <summary>
        /// 读取促销
        /// </summary>
        /// <param name="id">自增ID</param>
        /// <returns>datatable</returns>
        public DataTable GetGoodsPromotionById(int id)
        {
            // Stays empty if the lookup throws.
            DataTable displayList = new DataTable();
            try
            {
                // Reads one promotion with every type-specific column plus sortOrder but not
                // languageVersion. An id with no row gives an empty result rather than an error.
                string mySelectQuery = string.Format("select id,promotionTitle,promotionType,limitAmount,floorAmount,discount,startTime,endTime,preferentialAmount,presentedIntegral,isOverlap,gift,dollarAmount,sortOrder from tb_goodsPromotion where id=@id");
                SqlParameter[] paras = { new SqlParameter("@id", id) };
                // An id with no row leaves a table that has columns but no rows, while a thrown
                // error leaves the column-less table from the start.
                displayList = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, mySelectQuery, paras).Tables[0];
            }
            catch
            {

            }
            return displayList;
        }
        /// <summary>
        /// 新增促销
        /// </summary>
        /// <param name="goodsPromotion">goodsPromotion</param>
        /// <returns>新增促销的ID</returns>
        public int AddGoodsPromotion(GoodsPromotion goodsPromotion)
        {
            // 0 is the failure value returned to the caller.
            int okId = 0;
            try
            {
                // For a PromotionType outside 1–7 no branch runs, so no statement is built and the
                // method ends returning 0.
                string sqlInsert = "";
                SqlParameter[] paras = null;
                // Each branch writes the shared columns (title, type, time window, sortOrder,
                // language) plus only the amount columns its type uses. The insert does not name
                // the other columns, so they get whatever the table supplies.
                if (goodsPromotion.PromotionType == 1)
                {
                    // Type 1 writes floorAmount without limitAmount. Each insert batch ends with
                    // "select @@identity as id", so the same round trip returns the new key.
                    // @@identity is the last identity created on that connection, including one
                    // made by a trigger.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,floorAmount,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@floorAmount,@startTime,@endTime,@sortOrder,@languageVersion) " +
                        " select @@identity as id");
                    // Parameter names must match the placeholders in the statement above. A
                    // placeholder without a parameter makes SQL Server reject the batch, which
                    // here ends as 0.
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                else if (goodsPromotion.PromotionType == 2)
                {
                    // Type 2 stores a full band, limitAmount plus floorAmount, together with
                    // discount.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,limitAmount,floorAmount,discount,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@limitAmount,@floorAmount,@discount,@startTime,@endTime,@sortOrder,@languageVersion) " +
                        " select @@identity as id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@discount",goodsPromotion.Discount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                else if (goodsPromotion.PromotionType == 3)
                {
                    // Type 3 stores the band together with preferentialAmount.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,limitAmount,floorAmount,PreferentialAmount,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@limitAmount,@floorAmount,@PreferentialAmount,@startTime,@endTime,@sortOrder,@languageVersion) " +
                        " select @@identity as id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@preferentialAmount",goodsPromotion.PreferentialAmount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                else if (goodsPromotion.PromotionType == 4)
                {
                    // Type 4 stores the band together with gift.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,limitAmount,floorAmount,gift,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@limitAmount,@floorAmount,@gift,@startTime,@endTime,@sortOrder,@languageVersion)" +
                        " select @@identity as id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@gift",goodsPromotion.Gift),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                else if (goodsPromotion.PromotionType == 5)
                {
                    // Type 5 is the only insert that writes isOverlap. It writes it next to
                    // presentedIntegral, and GetPresentedIntegral reads both.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,limitAmount,floorAmount,presentedIntegral,isOverlap,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@limitAmount,@floorAmount,@presentedIntegral,@isOverlap,@startTime,@endTime,@sortOrder,@languageVersion) " +
                        " select @@identity as id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@presentedIntegral",goodsPromotion.PresentedIntegral),
                        new SqlParameter("@isOverlap",goodsPromotion.IsOverlap),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                else if (goodsPromotion.PromotionType == 6)
                {
                    // Type 6 writes presentedIntegral but does not include isOverlap in the
                    // insert.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,limitAmount,floorAmount,presentedIntegral,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@limitAmount,@floorAmount,@presentedIntegral,@startTime,@endTime,@sortOrder,@languageVersion) " +
                        " select @@identity as id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@presentedIntegral",goodsPromotion.PresentedIntegral),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                else if (goodsPromotion.PromotionType == 7)
                {
                    // Type 7 stores the band together with dollarAmount.
                    sqlInsert = string.Format("insert into tb_goodsPromotion(promotionTitle,promotionType,limitAmount,floorAmount,dollarAmount,startTime,endTime,sortOrder,languageVersion) values(@promotionTitle,@promotionType,@limitAmount,@floorAmount,@dollarAmount,@startTime,@endTime,@sortOrder,@languageVersion)" +
                        " select @@identity as id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@dollarAmount",goodsPromotion.DollarAmount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@languageVersion",goodsPromotion.LanguageVersion)
                    };
                }
                // ExecuteScalar returns the first column of the first row, here the identity from
                // the trailing select. @@identity comes back as a decimal, and Convert.ToInt32
                // narrows it to int. A value beyond int.MaxValue would throw OverflowException,
                // and the catch would turn that into 0 even though the row was inserted.
                okId = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sqlInsert, paras));
            }
            catch
            {
            }
            // 0 means that either the insert or the reading of its new id failed.
            return okId;
        }
        /// <summary>
        /// 修改促销
        /// </summary>
        /// <param name="goodsPromotion">goodsPromotion</param>
        /// <returns>成功返回true</returns>
        public bool ModifyGoodsPromotion(GoodsPromotion goodsPromotion)
        {
            // Remains false unless the update reports at least one changed row.
            bool okTag = false;
            try
            {
                // As in AddGoodsPromotion, a type outside 1–7 builds no statement and ends with
                // false.
                string sqlUpdate = "";
                SqlParameter[] paras = null;
                // Each branch rewrites the row for its type. Columns the type uses take new
                // values, and those of limitAmount, discount, preferentialAmount, gift and
                // dollarAmount it does not use are set to NULL, so switching a row's type drops
                // the old type's amounts there. Every branch stamps modifyTime with getdate(). No
                // branch writes languageVersion, so a promotion keeps the language it was created
                // with.
                if (goodsPromotion.PromotionType == 1)
                {
                    // Type 1 also nulls limitAmount and keeps only floorAmount. With limitAmount
                    // NULL, the "@total<limitAmount" test in GetPresentedIntegral is never true,
                    // so such a row is not returned there.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=null,floorAmount=@floorAmount,discount=null,startTime=@startTime,endTime=@endTime,preferentialAmount=null,gift=null,dollarAmount=null,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    // The parameters carry no language value, matching the statement, which leaves
                    // languageVersion untouched.
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }
                else if (goodsPromotion.PromotionType == 2)
                {
                    // Type 2 keeps limitAmount, floorAmount and discount and nulls
                    // preferentialAmount, gift and dollarAmount.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=@limitAmount,floorAmount=@floorAmount,discount=@discount,startTime=@startTime,endTime=@endTime,preferentialAmount=null,gift=null,dollarAmount=null,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@discount",goodsPromotion.Discount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }
                else if (goodsPromotion.PromotionType == 3)
                {
                    // Type 3 keeps preferentialAmount with the band and nulls discount, gift and
                    // dollarAmount.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=@limitAmount,floorAmount=@floorAmount,discount=null,startTime=@startTime,endTime=@endTime,preferentialAmount=@preferentialAmount,gift=null,dollarAmount=null,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@preferentialAmount",goodsPromotion.PreferentialAmount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }
                else if (goodsPromotion.PromotionType == 4)
                {
                    // Type 4 keeps gift with the band and nulls discount, preferentialAmount and
                    // dollarAmount.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=@limitAmount,floorAmount=@floorAmount,discount=null,startTime=@startTime,endTime=@endTime,preferentialAmount=null,gift=@gift,dollarAmount=null,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@gift",goodsPromotion.Gift),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }
                else if (goodsPromotion.PromotionType == 5)
                {
                    // Type 5 is the only update that writes isOverlap from the model. It sets
                    // presentedIntegral as well, and nulls the other type-specific amounts.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=@limitAmount,floorAmount=@floorAmount,discount=null,startTime=@startTime,endTime=@endTime,preferentialAmount=null,presentedIntegral=@presentedIntegral,isOverlap=@isOverlap,gift=null,dollarAmount=null,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@presentedIntegral",goodsPromotion.PresentedIntegral),
                        new SqlParameter("@isOverlap",goodsPromotion.IsOverlap),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }
                else if (goodsPromotion.PromotionType == 6)
                {
                    // Type 6 sets presentedIntegral but explicitly nulls isOverlap. A row moved
                    // here from type 5 therefore loses its flag, and GetPresentedIntegral returns
                    // NULL isOverlap for it.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=@limitAmount,floorAmount=@floorAmount,discount=null,startTime=@startTime,endTime=@endTime,preferentialAmount=null,presentedIntegral=@presentedIntegral,isOverlap=null,gift=null,dollarAmount=null,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@presentedIntegral",goodsPromotion.PresentedIntegral),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }
                else if (goodsPromotion.PromotionType == 7)
                {
                    // Type 7 keeps dollarAmount with the band and nulls discount,
                    // preferentialAmount and gift.
                    sqlUpdate = string.Format("update tb_goodsPromotion set promotionTitle=@promotionTitle,promotionType=@promotionType,limitAmount=@limitAmount,floorAmount=@floorAmount,discount=null,startTime=@startTime,endTime=@endTime,preferentialAmount=null,gift=null,dollarAmount=@dollarAmount,sortOrder=@sortOrder,modifyTime=getdate() where id=@id");
                    paras=new SqlParameter[]{
                        new SqlParameter("@promotionTitle",goodsPromotion.PromotionTitle),
                        new SqlParameter("@promotionType",goodsPromotion.PromotionType),
                        new SqlParameter("@limitAmount",goodsPromotion.LimitAmount),
                        new SqlParameter("@floorAmount",goodsPromotion.FloorAmount),
                        new SqlParameter("@dollarAmount",goodsPromotion.DollarAmount),
                        new SqlParameter("@startTime",goodsPromotion.StartTime),
                        new SqlParameter("@endTime",goodsPromotion.EndTime),
                        new SqlParameter("@sortOrder",goodsPromotion.SortOrder),
                        new SqlParameter("@id",goodsPromotion.Id)
                    };
                }               
                // ExecuteNonQuery already returns the affected-row count as an int. That count is
                // 0 when no row has the given id, which leaves okTag false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sqlUpdate, paras)) > 0) okTag = true;
            }
            catch
            {
            }
            // True only when the id matched a row and no exception occurred.
            return okTag;
        }
        /// <summary>
        /// 删除促销
        /// </summary>
        /// <param name="id">自增ID</param>
        /// <returns>成功返回true</returns>
        public bool DeletePromotion(int id)
        {
            // Stays false on a missing id or any failure.
            bool okTag = false;
            try
            {
                // Removes one promotion by id and touches no other table.
                string mydelectQuery = string.Format("delete from tb_goodsPromotion where id=@id");
                SqlParameter[] paras = { new SqlParameter("@id", id) };
                // A positive count means a row was removed. Deleting an id that is already gone
                // gives 0 and therefore false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, mydelectQuery, paras)) > 0) okTag = true;
            }
            catch
            {

            }
            // False covers both "no such id" and a swallowed exception.
            return okTag;
        }
    }
}
