/*
 * Reads and writes product rows in SQL Server through SqlHelper. Each public method runs one
 * command on SqlConnectionString.conn and returns a DataTable, a new id or a success flag. Most
 * list reads query view_googsEntitys, passing the row limit (top), flag values and language
 * version as SQL parameters. GetAllGoodsByTerm and
 * GetRecentBrowseGoodsByIsShelvesAndTopAndLanguageVersion instead splice part of the SQL text from
 * a caller string. The writes call the pro_goodsAdd and pro_goodsModify stored procedures, and
 * every method catches all exceptions and falls back to its default result, so a failed query
 * looks like an empty one.
 */
using System;
using System.Linq;
using System.Text;using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;
namespace DAL
{
    /// <summary>
    /// 商品业务层
    /// </summary>
    public class GoodsService
    {
        /// <summary>
        /// 根据条件获取商品信息
        /// </summary>
        /// <param name="term">条件</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetAllGoodsByTerm(string term)
        {
            // Stays the result, an empty table with no columns, when anything below throws,
            // because the empty catch leaves this instance in place.
            DataTable dt = new DataTable();
            try
            {
                // row_number partitions entity rows by goods and orders them by getdate(), which
                // is one value for the whole query, so which entity row of a goods gets rank 1 is
                // not fixed. Goods-level columns are filled only on that rank-1 row and are '' on
                // the other entity rows of the same goods. Grouping by geId and the entity columns
                // keeps one output row per entity, so max only picks the single case value. The
                // ltrim calls turn flag values into text, so non-first rows show '' rather than ''
                // converted to a number.
                string strSql = string.Format(@"select id '商品序号',max(case when rank=1 then category else '' end) '商品分类',max(case when rank=1 then ltrim(brand) else '' end) '品牌',max(case when rank=1 then goodsName else '' end) '商品名称',max(case when rank=1 then goodsNo else '' end) '商品编号',max(case when rank=1 then origin else '' end) '产地',max(case when rank=1 then ltrim(isBest) else '' end) '是否精品',max(case when rank=1 then ltrim(isNew) else '' end) '是否新品',max(case when rank=1 then ltrim(isShelves) else '' end) '是否上架',max(case when rank=1 then ltrim(isTopSelling) else '' end) '是否热销',max(case when rank=1 then ltrim(isPromote) else '' end) '是否打折促销',max(case when rank=1 then ltrim(isUserDiscount) else '' end) '是否参与会员打折',max(case when rank=1 then ltrim(isOrderFromFreight) else '' end) '是否订单满额免运费',max(case when rank=1 then ltrim(isDiscount) else '' end) '是否订单满额打折',max(case when rank=1 then ltrim(isTotalReduce) else '' end) '是否订单满额减少',max(case when rank=1 then ltrim(isGifts) else '' end) '是否订单满额赠送礼品',max(case when rank=1 then ltrim(isSendIntegral) else '' end) '是否订单满额赠送积分',max(case when rank=1 then ltrim(isFromFreight) else '' end) '是否免运费',max(case when rank=1 then ltrim(freightTemplate) else '' end) '运费模版',geId '销售序号',barCode '商品条形码',goodsArtno '商品货号',salePrice '销售价格',marketPrice '市场价格',costPrice '成本价格',giveIntegral '购买商品赠送积分',goodsWeight '重量', weightUnit '单位',inventory '库存'
from(select tb_goods.id,category,brand,goodsName,goodsNo,origin,isBest,isNew,isTopSelling,isShelves,isPromote,isUserDiscount,isFromFreight,freightTemplate,isOrderFromFreight,isDiscount,isTotalReduce,isGifts,isSendIntegral,tb_goodsEntitys.id as geId,goods,barCode,goodsArtno,salePrice,marketPrice,costPrice,giveIntegral,goodsWeight,weightUnit,inventory,rank
from (select *,row_number() over(partition by goods order by getdate()) rank from tb_goodsEntitys) tb_goodsEntitys join tb_goods on tb_goods.id=tb_goodsEntitys.goods {0}) tt
group by goods,id,geId,barCode,goodsArtno,salePrice,marketPrice,costPrice,giveIntegral,goodsWeight,weightUnit,inventory",term == "" ? "" : "where " + term + "");
                // Tables[0] is the single select's result set. When nothing matches, it carries
                // the aliased column names but no rows.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql).Tables[0];
            }
            catch
            {
            }
            // Callers cannot tell a failed query from one that matched nothing: both come back as
            // a table without rows.
            return dt;
        }
        /// <summary>
        /// 根据语言版本获取商品信息
        /// </summary>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetAllGoodsByLanguageVersion(string languageVersion)
        {
            // Returned untouched if the query fails, so callers receive an empty table rather than
            // null.
            DataTable dt = new DataTable();
            try
            {
                // Returns every column of tb_goods for one language version. There is no
                // shelf-status filter here, unlike the list methods below.
                string strSql = string.Format(@"select *from tb_goods where languageVersion=@languageVersion");
                SqlParameter[] strParam ={
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据是否热销、是否上架，数量和语言版本获取商品信息
        /// </summary>
        /// <param name="isTopSelling">是否热销</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetGoodsByIsTopSellingAndIsShelvesAndTopAndLanguageVersion(int isTopSelling, int isShelves, int top, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Rows come newest first by createTime, cut to @top. A top of 0 gives no rows, and
                // a negative top makes SQL Server raise an error, which ends in the empty table.
                string strSql = string.Format(@"select top(@top) id,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores from view_googsEntitys where isTopSelling=@isTopSelling and isShelves=@isShelves and languageVersion=@languageVersion order by createTime desc");
                // The flag arguments are compared with =, so callers pass the stored flag value,
                // such as 1 for set.
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isTopSelling",isTopSelling),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                // ExecuteDataset fills a DataSet from the parameterised text command; only its
                // first table is kept.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据是否促销、是否上架，数量和语言版本获取商品信息
        /// </summary>
        /// <param name="isPromote">是否促销</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetGoodsByIsPromoteAndIsShelvesAndTopAndLanguageVersion(int isPromote, int isShelves, int top, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same column list and newest-first ordering as the top-selling query above,
                // filtering on isPromote instead of isTopSelling.
                string strSql = string.Format(@"select top(@top) id,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores from view_googsEntitys where isPromote=@isPromote and isShelves=@isShelves and languageVersion=@languageVersion order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isPromote",isPromote),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                // Failures, including a negative @top, leave dt as the empty table created at the
                // start.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据是否为积分礼品，数量和语言版本获取商品信息
        /// </summary>
        /// <param name="isIntegral">是否积分礼品</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetGoodsByIsIntegralAndIsShelvesAndTopAndLanguageVersion(int isIntegral, int isShelves, int top, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Unlike the other list queries, this one returns geid and integral instead of
                // prices and score columns.
                string strSql = string.Format(@"select top(@top) id,geid,goodsName,integral,thumbImg,imgAlt from view_googsEntitys where isIntegral=@isIntegral and isShelves=@isShelves and languageVersion=@languageVersion order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isIntegral",isIntegral),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                // The four parameters map one to one onto the placeholders in the text, so their
                // order in the array does not matter.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据与当前商品相同分类的商品，是否热销、是否上架，数量和语言版本获取商品信息
        /// </summary>
        /// <param name="goods">当前商品Id</param>
        /// <param name="isTopSelling">是否热销</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetGoodsByGoodsAndIsTopSellingAndIsShelvesAndTopAndLanguageVersion(int goods, int isTopSelling, int isShelves, int top, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // The subquery collects the category of the given goods id, and id<>@goods drops
                // that goods itself from the list. If the id is absent from the view, the subquery
                // is empty and no rows return. Example: goods 7 in category 3 returns other
                // category-3 rows meeting the flag and language filters, newest first.
                string strSql = string.Format(@"select top(@top) id,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores from view_googsEntitys where category in(select category from view_googsEntitys where id=@goods) and id<>@goods and isTopSelling=@isTopSelling and isShelves=@isShelves and languageVersion=@languageVersion order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@goods",goods),
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isTopSelling",isTopSelling),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                // @goods is used twice in the text but is supplied once, because SQL Server binds
                // one named parameter to every occurrence.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据与当前商品浏览过该商品的会员还浏览过的其他商品，是否上架，数量和语言版本获取商品信息
        /// </summary>
        /// <param name="goods">当前商品Id</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetUserBrowseGoodsByGoodsAndIsShelvesAndTopAndLanguageVersion(int goods, int isShelves, int top, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // The inner query finds every user who browsed @goods. The middle query then takes
                // all other goods those users browsed, grouped so each goods id appears once.
                // Example: users A and B viewed goods 5, and A also viewed 8 and B viewed 9, so
                // @goods=5 yields ids 8 and 9, then filtered by shelf status and language.
                string strSql = string.Format(@"select top(@top) id,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores from view_googsEntitys where id in(select goods from tb_userBrowse where [user] in(select [user] from tb_userBrowse where goods=@goods) and goods<>@goods group by goods)  and isShelves=@isShelves and languageVersion=@languageVersion order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@goods",goods),
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                // If nobody has browsed @goods, the id list is empty and the table has no rows.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }/// <summary>
        /// 根据最近浏览的商品，是否上架，数量和语言版本获取商品信息
        /// </summary>
        /// <param name="goodsList">最近浏览的商品</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns>DataTable TarbleName表</returns>
        public DataTable GetRecentBrowseGoodsByIsShelvesAndTopAndLanguageVersion(string goodsList, int isShelves, int top, string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Splits the comma list, trims blanks and single quotes from each piece, and keeps
                // only pieces int.TryParse accepts. A null list is treated as empty. Example: "12,
                // '7',abc" becomes "12,7".
                string safeGoodsList = string.Join(",", (goodsList ?? "").Split(',').Select(s => s.Trim().Trim('\'').Trim()).Where(s => { int n; return int.TryParse(s, out n); }));
                // safeGoodsList is placed directly inside in(...). When no pieces survive the
                // filter, the text reads "id in()", which is invalid SQL, so the call fails and
                // the empty table is returned.
                string strSql = string.Format(@"select top(@top) id,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores from view_googsEntitys where id in(" + safeGoodsList + @")  and isShelves=@isShelves and languageVersion=@languageVersion order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@languageVersion",languageVersion)
                                    };
                // Only top, isShelves and languageVersion are bound as parameters. The id list is
                // already part of the text.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据是否新品、是否上架，数量获取商品信息
        /// </summary>
        /// <param name="isNew">是否新品</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        public DataTable GetGoodsByIsNewAndIsShelvesAndTop(int isNew, int isShelves, int top)
        {
            DataTable dt = new DataTable();
            try
            {
                // No language filter here, unlike the earlier list methods, so new goods of every
                // language version can appear.
                string strSql = string.Format(@"select top(@top) id,goodsNo,goodsName,marketPrice,salePrice,thumbImg,imgAlt from view_googsEntitys where isNew=@isNew and isShelves=@isShelves order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@isNew",isNew),
                                     new SqlParameter("@isShelves",isShelves)
                                    };
                // A negative @top or any database error still leaves the caller with the empty
                // table.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据分类是否上架，是否促销，数量获取商品信息
        /// </summary>
        /// <param name="category">分类</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="isPromote">是否促销</param>
        public DataTable GetGoodsByCategoryAndIsShelvesAndIsPromoteAndTop(string category, int isShelves, int top, int isPromote)
        {
            DataTable dt = new DataTable();
            try
            {
                // The inner query maps goods to categories through tb_goodsCategory.category =
                // tb_category.categoryIdentity. It keeps goods whose category row has the given
                // id, has it as parentId, or contains it anywhere in parentIdStr. Example:
                // category "5" with a parentIdStr such as "3,5" also matches, so descendant
                // categories are included. Grouping by goods keeps each id once.
                string strSql = string.Format(@"select top(@top) id,goodsName,marketPrice,salePrice,thumbImg,imgAlt from view_googsEntitys where isShelves=@isShelves and isPromote=@isPromote and id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id=@category or b.parentId=@category or parentIdStr like @parentId group by goods) order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@category",category),
                                     new SqlParameter("@parentId","%" + category + "%"),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@isPromote",isPromote)
                                    };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据分类是否上架，是否新品，数量获取商品信息
        /// </summary>
        /// <param name="category">分类</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        /// <param name="isNew">是否新品</param>
        public DataTable GetGoodsByCategoryAndIsShelvesAndIsNewAndTop(string category, int isShelves, int top, int isNew)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same category expansion as the promotion query above, filtering on isNew and
                // also returning goodsNo.
                string strSql = string.Format(@"select top(@top) id,goodsNo,goodsName,marketPrice,salePrice,thumbImg,imgAlt from view_googsEntitys where isShelves=@isShelves and isNew=@isNew and id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id=@category or parentId=@category or parentIdStr like @parentId group by goods) order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@category",category),
                                     new SqlParameter("@parentId","%" + category + "%"),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@isNew",isNew)
                                    };
                // Any failure leaves dt as the column-less empty table.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据分类是否上架，数量获取商品信息
        /// </summary>
        /// <param name="category">分类</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="top">数量</param>
        public DataTable GetGoodsByCategoryAndIsShelvesAndTop(string category, int isShelves, int top)
        {
            DataTable dt = new DataTable();
            try
            {
                // Uses the same category, parent and parentIdStr matching, with only the
                // shelf-status filter and no flag or language condition.
                string strSql = string.Format(@"select top(@top) id,goodsNo,goodsName,marketPrice,salePrice,thumbImg,imgAlt from view_googsEntitys where isShelves=@isShelves and id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id=@category or b.parentId=@category or parentIdStr like @parentId group by goods) order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@category",category),
                                     new SqlParameter("@parentId","%" + category + "%"),
                                     new SqlParameter("@isShelves",isShelves)
                                    };
                // Like the other list methods, this returns only the first table of the DataSet.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据分类是否上架，是否精品，数量获取商品信息
        /// </summary>
        /// <param name="category">分类</param>
        /// <param name="isShelves">是否上架</param>
        /// <param name="isBest">是否精品</param>
        /// <param name="top">数量</param>
        public DataTable GetGoodsByCategoryAndIsShelvesAndIsBestAndTop(string category, int isShelves, int isBest, int top)
        {
            DataTable dt = new DataTable();
            try
            {
                // Adds isBest to the shared category expansion, and orders newest first by
                // createTime.
                string strSql = string.Format(@"select top(@top) id,goodsNo,goodsName,marketPrice,salePrice,thumbImg,imgAlt from view_googsEntitys where isShelves=@isShelves and isBest=@isBest and id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id=@category or parentId=@category or parentIdStr like @parentId group by goods) order by createTime desc");
                SqlParameter[] strParam ={
                                     new SqlParameter("@top",top),
                                     new SqlParameter("@category",category),
                                     new SqlParameter("@parentId","%" + category + "%"),
                                     new SqlParameter("@isShelves",isShelves),
                                     new SqlParameter("@isBest",isBest)
                                    };
                // Errors such as a negative @top end in the empty table instead of reaching the
                // caller.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        #region 后台过程
        /// <summary>
        /// 添加商品同时返回商品Id
        /// </summary>
        /// <param name="goods">商品实体</param>
        public int AddGoods(Goods goods)
        {
            // Stays 0 when the insert reports no affected rows or throws, so 0 signals that no id
            // was obtained.
            int id = 0;
            try
            {
                // Maps the Goods properties onto pro_goodsAdd parameters by name. Creator and
                // LanguageVersion are sent here but not by ModifyGoods. The last entry, @id, has
                // only a type because its value comes back from the procedure.
                SqlParameter[] strParam ={
                                    new SqlParameter("@category",goods.CategoryId),
                                    new SqlParameter("@brand",goods.Brand),
                                    new SqlParameter("@goodsType",goods.GoodsType),
                                    new SqlParameter("@goodsName",goods.GoodsName),
                                    new SqlParameter("@goodsNo",goods.GoodsNo),
                                    new SqlParameter("@isBest",goods.IsBest),
                                    new SqlParameter("@origin",goods.Origin),
                                    new SqlParameter("@isNew",goods.IsNew),
                                    new SqlParameter("@isTopSelling",goods.IsTopSelling),
                                    new SqlParameter("@isShelves",goods.IsShelves),
                                    new SqlParameter("@isPromote",goods.IsPromote),
                                    new SqlParameter("@isUserDiscount",goods.IsUserDiscount),
                                    new SqlParameter("@isFromFreight",goods.IsFromFreight),
                                    new SqlParameter("@freightTemplate",goods.FreightTemplate),
                                    new SqlParameter("@isOrderFromFreight",goods.IsOrderFromFreight),
                                    new SqlParameter("@isDiscount",goods.IsDiscount),
                                    new SqlParameter("@isTotalReduce",goods.IsTotalReduce),
                                    new SqlParameter("@isGifts",goods.IsGifts),
                                    new SqlParameter("@isSendIntegral",goods.IsSendIntegral),
                                    new SqlParameter("@keywords",goods.Keywords),
                                    new SqlParameter("@description",goods.Description),
                                    new SqlParameter("@goodsRemark",goods.GoodsRemark),
                                    new SqlParameter("@creator",goods.Creator),
                                    new SqlParameter("@languageVersion",goods.LanguageVersion),
                                    new SqlParameter("@id", SqlDbType.Int)
                                   };
                // Index 24 is the position of @id in the array above. Adding or removing a
                // parameter before it means changing this index and the read below as well.
                strParam[24].Direction = ParameterDirection.Output;
                // The output value is read only when ExecuteNonQuery reports a positive
                // affected-row count. If the procedure reports 0 or a negative count, the new id
                // is not read and 0 is returned.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_goodsAdd", strParam)) > 0)
                    id = Convert.ToInt32(strParam[24].Value);
            }
            catch
            {
            }
            // The id read from the @id output parameter, or 0 when the insert did not succeed.
            return id;
        }
        /// <summary>
        /// 修改商品
        /// </summary>
        /// <param name="goods">商品实体</param>
        public bool ModifyGoods(Goods goods)
        {
            // False is returned both when pro_goodsModify reports no affected rows and when it
            // throws.
            bool flag = false;
            try
            {
                // Same field mapping as AddGoods minus Creator and LanguageVersion. Here @id is an
                // input that carries goods.Id to select the row to change.
                SqlParameter[] strParam ={
                                    new SqlParameter("@category",goods.CategoryId),
                                    new SqlParameter("@brand",goods.Brand),
                                    new SqlParameter("@goodsType",goods.GoodsType),
                                    new SqlParameter("@goodsName",goods.GoodsName),
                                    new SqlParameter("@goodsNo",goods.GoodsNo),
                                    new SqlParameter("@isBest",goods.IsBest),
                                    new SqlParameter("@origin",goods.Origin),
                                    new SqlParameter("@isNew",goods.IsNew),
                                    new SqlParameter("@isTopSelling",goods.IsTopSelling),
                                    new SqlParameter("@isShelves",goods.IsShelves),
                                    new SqlParameter("@isPromote",goods.IsPromote),
                                    new SqlParameter("@isUserDiscount",goods.IsUserDiscount),
                                    new SqlParameter("@isFromFreight",goods.IsFromFreight),
                                    new SqlParameter("@freightTemplate",goods.FreightTemplate),
                                    new SqlParameter("@isOrderFromFreight",goods.IsOrderFromFreight),
                                    new SqlParameter("@isDiscount",goods.IsDiscount),
                                    new SqlParameter("@isTotalReduce",goods.IsTotalReduce),
                                    new SqlParameter("@isGifts",goods.IsGifts),
                                    new SqlParameter("@isSendIntegral",goods.IsSendIntegral),
                                    new SqlParameter("@keywords",goods.Keywords),
                                    new SqlParameter("@description",goods.Description),
                                    new SqlParameter("@goodsRemark",goods.GoodsRemark),
                                    new SqlParameter("@id",goods.Id)
                                   };
                // Success means a positive affected-row count reported by the procedure.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_goodsModify", strParam)) > 0)
                    flag = true;
            }
            catch
            {
            }
            return flag;
        }
        #endregion
        #region 通用过程
        /// <summary>
        /// 根据上架商品Id获得商品信息
        /// </summary>
        /// <param name="id">上架商品Id</param>
        public DataTable GetShelvesGoodsById(int id)
        {
            // Stays empty when the id is missing, the goods is not on the shelf, or the query
            // fails.
            DataTable dt = new DataTable();
            try
            {
                // Left-joins tb_brand so a goods without a matching brand is still returned with a
                // null brandName. scoreNumber counts rows in tb_commodityScore for the goods.
                // scores divides the decimal sum by that count and rounds to one decimal place:
                // scores 4, 4 and 5 give 13.0/3, shown as 4.3. Only rows with isShelves=1 are
                // returned.
                string strSql = string.Format(@"select a.id,category,brand,brandName,goodsType,goodsName,goodsNo,origin,isFromFreight,freightTemplate,isOrderFromFreight,isDiscount,isTotalReduce,isGifts,isSendIntegral,keywords,description,goodsRemark,(select count(*) from tb_commodityScore where goods=a.id) as scoreNumber,Convert(decimal(10,1),(Convert(decimal(10,1),(select sum(scores) from tb_commodityScore where goods=a.id))/(select count(*) from tb_commodityScore where goods=a.id))) as scores from tb_goods a left join tb_brand b on a.brand=b.id where a.id=@id and isShelves=1");
                SqlParameter[] strParam ={
                                     new SqlParameter("@id",id)
                                    };
                // At most one row is expected, since id is matched exactly.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 根据Id获得商品
        /// </summary>
        /// <param name="id">商品Id</param>
        public DataTable GetGoodsById(int id)
        {
            // Returned empty when no goods has this id or the query throws.
            DataTable dt = new DataTable();
            try
            {
                // Reads tb_goods directly with no shelf filter, so goods that are off the shelf
                // are returned too, including the creator column.
                string strSql = string.Format(@"select id,category,brand,goodsType,goodsName,goodsNo,origin,isBest,isNew,isTopSelling,isShelves,isPromote,isUserDiscount,isFromFreight,freightTemplate,isOrderFromFreight,isDiscount,isTotalReduce,isGifts,isSendIntegral,keywords,description,goodsRemark,creator from tb_goods where id=@id");
                SqlParameter[] strParam ={
                                     new SqlParameter("@id",id)
                                    };
                // The result is a DataTable, not a Goods instance; callers read the columns by
                // name.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, strParam).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 删除商品
        /// </summary>
        /// <param name="id">商品Id</param>
        public bool DeleteGoods(int id)
        {
            // Stays false when no row had this id or the delete threw.
            bool flag = false;
            try
            {
                // Deletes only from tb_goods; nothing here touches entity, category or browse rows
                // that refer to the goods.
                string strSql = string.Format(@"delete from tb_goods where id=@id");
                SqlParameter[] strParam ={
                                     new SqlParameter("@id",id)
                                    };
                // True means at least one tb_goods row was deleted.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, strParam)) > 0)
                    flag = true;
            }
            catch
            {
            }
            // Callers cannot tell a missing id from a failed delete: both return false.
            return flag;
        }
        #endregion
    }
}
