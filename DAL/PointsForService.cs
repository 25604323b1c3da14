/*
 * Stores items that can be exchanged for points in tb_pointsFor. It lists gift items, fetches a
 * single item, lists the latest items for a language version, and adds, edits and deletes items.
 * ifGift marks which rows GetAllGiftPointsFor treats as gifts. Adds and edits call
 * pro_pointsForAdd and pro_pointsForModify, while the other operations use inline SQL. Any
 * exception yields an empty table or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    /// <summary>
    /// 积分兑换商品数据类
    /// </summary>
    public class PointsForService
    {
        /// <summary>
        /// 获取所有礼品兑换列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllGiftPointsFor()
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Filters on ifGift=1 only, across every language version, with no ORDER BY. The
                // query has no parameters, so the ExecuteDataset overload without a parameter
                // array is used.
                string sql = string.Format("select id,[name] from tb_pointsFor where ifGift=1");
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 按ID获取礼品兑换信息
        /// </summary>
        /// <param name="id">礼品兑换ID</param>
        /// <returns></returns>
        public DataTable GetPointsForById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Returns the detail columns for one item, without languageVersion. An unknown id
                // gives an empty table with these columns.
                string sql = string.Format("select id,[name],ifGift,[image],exchangePoints,descript from tb_pointsFor where id=@id");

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
        /// 按记录条数和语言版本获取数据
        /// </summary>
        /// <param name="rows">记录条数</param>
        /// <param name="languageVersion">语言版本</param>
        /// <returns></returns>
        public DataTable GetPointsForByRowsAndLanguageVersion(int rows, string languageVersion)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Newest items come first by descending id, and TOP(@rows) needs the parentheses
                // to take a parameter. With rows 6 and ten items in the language version, the six
                // highest ids come back. Rows 0 returns nothing, and a negative value raises an
                // error that ends in an empty table.
                string sql = string.Format("select top(@rows) id,[name],[image],exchangePoints from tb_pointsFor where languageVersion=@languageVersion order by id desc");

                SqlParameter[] parms =
                {
                    new SqlParameter("@rows",rows),
                    new SqlParameter("@languageVersion",languageVersion)
                };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parms).Tables[0];
            }
            catch { }
            return dataTable;
        }
        /// <summary>
        /// 新增礼品兑换
        /// </summary>
        /// <param name="pointsFor">礼品兑换实体类</param>
        /// <returns></returns>
        public bool AddPointsFor(PointsFor pointsFor)
        {
            bool ret = false;
            try
            {
                // A null property gives a parameter with no value, which SqlClient leaves out of
                // the call. The procedure's default then applies, or the call fails and false is
                // returned.
                SqlParameter[] parms =
                {
                    new SqlParameter("@name",pointsFor.Name),
                    new SqlParameter("@ifGift",pointsFor.IfGift),
                    new SqlParameter("@image",pointsFor.Image),
                    new SqlParameter("@exchangePoints",pointsFor.ExchangePoints),
                    new SqlParameter("@descript",pointsFor.Descript),
                    new SqlParameter("@languageVersion",pointsFor.LanguageVersion)
                };

                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, System.Data.CommandType.StoredProcedure, "pro_pointsForAdd", parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 更改礼品兑换信息
        /// </summary>
        /// <param name="pointsFor">礼品兑换实体类</param>
        /// <returns></returns>
        public bool ModifyPointsFor(PointsFor pointsFor)
        {
            bool ret = false;
            try
            {
                // Unlike AddPointsFor, languageVersion is not among these parameters, so this
                // method gives no way to change it.
                SqlParameter[] parms =
                {
                    new SqlParameter("@id",pointsFor.Id),
                    new SqlParameter("@name",pointsFor.Name),
                    new SqlParameter("@ifGift",pointsFor.IfGift),
		            new SqlParameter("@image",pointsFor.Image),
                    new SqlParameter("@exchangePoints",pointsFor.ExchangePoints),
                    new SqlParameter("@descript",pointsFor.Descript)
                };

                // Returns true only when the procedure reports affected rows. With SET NOCOUNT ON
                // in the procedure, ExecuteNonQuery gives -1 and the result is false.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_pointsForModify", parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// 删除礼品兑换
        /// </summary>
        /// <param name="id">礼品兑换ID</param>
        /// <returns></returns>
        public bool DeletePointsFor(int id)
        {
            bool ret = false;

            try
            {
                string sql = string.Format("delete from tb_pointsFor where id=@id");

                SqlParameter[] parms =
                {
                    new SqlParameter("@id",id)
                };

                // Zero rows deleted, as for an unknown id, returns false just as an error does.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parms)) > 0)
                    ret = true;
            }
            catch { }
            return ret;
        }
    }
}
