/*
 * Queries and maintains tb_goodsEntitysSpecifications, where each row ties one goods entity to a
 * specification and a chosen value of it, and each entity belongs to a goods item through
 * tb_goodsEntitys. The readers look up rows of one entity, list the specifications used across a
 * goods item, join in names and images for display, or find the entities of a goods item that
 * carry a given value. The writers add one link row or remove all rows of an entity. All
 * exceptions are swallowed, so reads then return an empty DataTable and writes return false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Models;

namespace DAL
{
    public class GoodsEntitysSpecificationsService
    {
        /// <summary>
        /// Returns row id and value id for one entity and one specification; if the entity holds
        /// that specification more than once, each row is returned.
        /// </summary>
        public DataTable GetGoodsEntitysSpecificationsByGoodsEntitysAndSpecifications(int goodsEntitys, int specifications)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,specifications,specificationsValue from tb_goodsEntitysSpecifications where goodsEntitys=@goodsEntitys and specifications=@specifications");
                SqlParameter[] pms =
                {
                    new SqlParameter("@goodsEntitys",goodsEntitys),
                    new SqlParameter("@specifications",specifications)
                };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Lists each specification used by any entity of the goods once. The inner query groups
        /// that goods' rows by specification and keeps the smallest row id, and the outer query
        /// reads those rows back: rows 5 (spec 2), 8 (spec 2) and 9 (spec 4) give rows 5 and 9.
        /// </summary>
        public DataTable GetGoodsEntitysSpecificationsByGoods(int goods)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format(@"select id,specifications from tb_goodsEntitysSpecifications
                                            where id in (select min(a.id) from tb_goodsEntitysSpecifications a left join tb_goodsEntitys b on a.goodsEntitys=b.id
                                    where goods=@goods group by specifications)");

                SqlParameter[] pms ={ 
                                            new SqlParameter("@goods",goods)
                                     };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Returns every specification/value pair of every entity of the goods, with names, type
        /// and value image joined in, ordered by specification and then entity so that rows of one
        /// specification sit together. Because the filter is on b.goods, link rows whose entity has
        /// no tb_goodsEntitys row are dropped despite the left join; a missing specification or
        /// value record only leaves its name columns null.
        /// </summary>
        public DataTable FrontDeskGetGoodsEntitysSpecificationsByGoods(int goods)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format(@"select goodsEntitys,a.specifications,specificationsName,specificationsType,specificationsValue,specificationsValueName,specificationsValueImage
                                            from tb_goodsEntitysSpecifications a 
                                            left join tb_goodsEntitys b on a.goodsEntitys=b.id 
                                            left join tb_Specifications c on a.specifications=c.id
                                            left join tb_SpecificationsValue d on a.specificationsValue=d.id
                                         where b.goods=@goods order by specifications,goodsEntitys");

                SqlParameter[] pms ={ 
                                            new SqlParameter("@goods",goods)
                                     };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Same columns for a single entity; the filter is on the link table itself, so a row is
        /// kept even when its specification or value record is missing.
        /// </summary>
        public DataTable FrontDeskGetGoodsEntitysSpecificationsByGoodsEntitys(int goodsEntitys)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format(@"select goodsEntitys,a.specifications,specificationsName,specificationsType,specificationsValue,specificationsValueName,specificationsValueImage
                                            from tb_goodsEntitysSpecifications a 
                                            left join tb_Specifications b on a.specifications=b.id
                                            left join tb_SpecificationsValue c on a.specificationsValue=c.id
                                         where a.goodsEntitys=@goodsEntitys order by specifications,goodsEntitys");

                SqlParameter[] pms ={ 
                                            new SqlParameter("@goodsEntitys",goodsEntitys)
                                     };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Returns the ids of the goods' entities that carry the given value, one row per matching
        /// link row, so an entity linked to the value twice appears twice.
        /// </summary>
        public DataTable GetGoodsEntitysBySpecificationsValueAndGoods(int goods, int specificationsValue)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select goodsEntitys from tb_goodsEntitysSpecifications a left join tb_goodsEntitys b on a.goodsEntitys=b.id where specificationsValue=@specificationsValue and b.goods=@goods");
                SqlParameter[] pms =
                {
                    new SqlParameter("@goods",goods),
                    new SqlParameter("@specificationsValue",specificationsValue)
                };
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Same lookup as the previous method, optionally narrowed to a comma-separated list of
        /// entity ids.
        /// </summary>
        public DataTable GetGoodsEntitysBySpecificationsValueAndGoodsAndGoodsEntitys(int goods, int specificationsValue, string goodsEntitys)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select goodsEntitys from tb_goodsEntitysSpecifications a left join tb_goodsEntitys b on a.goodsEntitys=b.id where specificationsValue=@specificationsValue and goods=@goods");
                List<SqlParameter> pmsList = new List<SqlParameter>
                {
                    new SqlParameter("@goods",goods),                    
                    new SqlParameter("@specificationsValue",specificationsValue),
                    new SqlParameter("@goodsEntitys",goodsEntitys)
                };
                // An empty list leaves the query unrestricted by entity; a null list makes Split
                // throw, which the catch turns into an empty table.
                if (goodsEntitys != "")
                {
                    // Each id gets its own parameter instead of being pasted into the SQL: "3, 7"
                    // becomes @goodsEntitysItem0 = "3" and @goodsEntitysItem1 = "7" after
                    // trimming, and the clause becomes in(@goodsEntitysItem0,@goodsEntitysItem1).
                    // An item that is blank after trimming still gets a parameter of its own.
                    string[] ids = goodsEntitys.Split(',');
                    string[] names = new string[ids.Length];
                    for (int i = 0; i < ids.Length; i++)
                    {
                        names[i] = "@goodsEntitysItem" + i;
                        pmsList.Add(new SqlParameter(names[i], ids[i].Trim()));
                    }
                    sql += string.Format(@" and b.goods=@goods and goodsEntitys in({0})", string.Join(",", names));
                }
                SqlParameter[] pms = pmsList.ToArray();
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Inserts one entity–specification–value link; true when at least one row was written.
        /// </summary>
        public bool AddGoodsEntitysSpecifications(GoodsEntitysSpecifications ges)
        {
            bool b = false;
            try
            {
                string sql = string.Format("insert into tb_goodsEntitysSpecifications(goodsEntitys,specifications,specificationsValue) values(@goodsEntitys,@specifications,@specificationsValue)");

                SqlParameter[] pms ={
                                        new SqlParameter("@goodsEntitys",ges.GoodsEntitys),
                                        new SqlParameter("@specifications",ges.Specifications),
                                        new SqlParameter("@specificationsValue",ges.SpecificationsValue)
                                   };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms)) > 0) b = true;
            }
            catch { }
            return b;
        }

        /// <summary>
        /// Deletes all specification rows of one entity in one statement. False comes back when the
        /// entity had no rows as well as on error, so false alone does not show that the delete
        /// failed.
        /// </summary>
        public bool DeleteGoodsEntitysSpecificationsByGoodsEntitys(int goodsEntitys)
        {
            bool b = false;
            try
            {
                string sql = string.Format("delete from tb_goodsEntitysSpecifications where goodsEntitys=@goodsEntitys");
                SqlParameter[] pms ={ new SqlParameter("@goodsEntitys", goodsEntitys) };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms)) > 0) b = true;
            }
            catch { }
            return b;
        }
    }
}
