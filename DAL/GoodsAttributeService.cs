/*
 * Links goods to attribute definitions through tb_goodsAttribute and reads those links back,
 * left-joined with tb_attributes for names and input settings. The two readers differ in the
 * columns they return and in an optional row limit. The writers add a link, update one by row id,
 * or delete by row id or by goods. Each method issues one parameterised text command through
 * SqlHelper on SqlConnectionString.conn and swallows exceptions, returning an empty table or
 * false.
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
    /// 产品属性
    /// </summary>
    public class GoodsAttributeService
    {
        /// <summary>
        /// 前台展示商品属性
        /// </summary>
        /// <param name="goods">商品ID</param>
        /// <param name="top">需要显示的属性数量</param>
        public DataTable FrontDeskGetGoodsAttributeByGoodAndTop(int goods, int top)
        {
            DataTable dt = new DataTable();     //新建数据表
            try
            {
                string sql = "";
                if (top != 0)   //如果结果要显示N个属性，则输入TOP N，不然就默认查询商品的所有属性
                    sql = string.Format("select top(@top) attributeName,inputValue from tb_goodsAttribute a left join tb_attributes b on a.attributes=b.id where goods=@goods");
                else
                    sql = string.Format("select attributeName,inputValue from tb_goodsAttribute a left join tb_attributes b on a.attributes=b.id where goods=@goods");
                // @top is always added, even to the query without TOP, which ignores it. A
                // negative top makes the TOP query fail, and the catch turns that into an empty
                // table. For example, top 3 returns at most three rows, and since there is no
                // ORDER BY, which three is up to the database.
                SqlParameter[] paras ={ new SqlParameter("@goods", goods), new SqlParameter("@top", top) };
                // Because of the left join, a link whose attribute row is missing still appears,
                // with attributeName null.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 显示后台商品属性
        /// </summary>
        /// <param name="goods">商品ID</param>
        public DataTable GetGoodsAttributeByGood(int goods)
        {
            DataTable dt = new DataTable();
            try
            {
                // The id column here is b.id, the attribute definition's id from tb_attributes,
                // not the tb_goodsAttribute row id that ModifyGoodsAttribute and
                // DeleteGoodsAttribute take; it is null for a link with no matching attribute.
                string sql = string.Format("select b.id as id,attributeValue,inputValue,goodsType,attributeName,attributeInputType,isRequired from tb_goodsAttribute a left join tb_attributes b on a.attributes=b.id where goods=@goods");
                SqlParameter[] paras ={ new SqlParameter("@goods", goods) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
        /// <summary>
        /// 添加商品属性
        /// </summary>
        public bool AddGoodsAttribute(GoodsAttribute goodsAttribute)
        {
            bool blog = false;  //默认为false
            try
            {
                string sql = "";
                // Only the exact string "0" selects the inputValue insert; any other value, null
                // included, stores attributeValue and leaves inputValue to the database. For
                // example, AttributeValue "0" with InputValue "Red" stores Red in inputValue,
                // while AttributeValue "5" stores 5 in attributeValue.
                if (goodsAttribute.AttributeValue == "0")   //如果是0，则说明为手动
                    sql = string.Format("insert into tb_goodsAttribute(goods,attributes,inputValue) values(@goods,@attributes,@inputValue)");
                else
                    sql = string.Format("insert into tb_goodsAttribute(goods,attributes,attributeValue) values(@goods,@attributes,@attributeValue)");
                // Both @attributeValue and @inputValue are always supplied, although each insert
                // text references only one of them.
                SqlParameter[] paras ={ 
                    new SqlParameter("@goods",goodsAttribute.Goods),
                    new SqlParameter("@attributes",goodsAttribute.Attributes),
                    new SqlParameter("@attributeValue",goodsAttribute.AttributeValue),
                    new SqlParameter("@inputValue",goodsAttribute.InputValue)
                };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0) blog = true; //插入成功
            }
            catch
            {

            }
            return blog;
        }
        /// <summary>
        /// 修改商品属性
        /// </summary>
        public bool ModifyGoodsAttribute(GoodsAttribute goodsAttribute)
        {
            bool blog = false;  //默认为false
            try
            {
                // Unlike the insert, this writes all four columns whatever AttributeValue holds,
                // so the chosen value and the manual input are both overwritten together.
                string sql = string.Format("update tb_goodsAttribute set goods=@goods,attributes=@attributes,attributeValue=@attributeValue,inputValue=@inputValue where id=@id");
                SqlParameter[] paras ={ 
                    new SqlParameter("@goods",goodsAttribute.Goods),
                    new SqlParameter("@attributes",goodsAttribute.Attributes),
                    new SqlParameter("@attributeValue",goodsAttribute.AttributeValue),
                    new SqlParameter("@inputValue",goodsAttribute.InputValue),
                    new SqlParameter("@id",goodsAttribute.Id)
                };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0) blog = true;     //更新成功
            }
            catch
            {

            }
            return blog;
        }
        /// <summary>
        /// 删除指定ID的商品属性
        /// </summary>
        /// <param name="id">指定需删除的商品属性ID</param>
        public bool DeleteGoodsAttribute(int id)
        {
            bool blog = false;
            try
            {
                string sql = string.Format("delete from tb_goodsAttribute where id=@id");
                SqlParameter[] paras ={ new SqlParameter("@id", id) };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                // False when no row has that id, as well as on any exception.
                if (count > 0) blog = true;
            }
            catch
            {
            }
            return blog;
        }
        /// <summary>
        /// 根据商品删除商品属性
        /// </summary>
        /// <param name="goods">商品ID</param>
        public bool DeleteGoodsAttributeByGoods(int goods)
        {
            bool blog = false;
            try
            {
                string sql = string.Format("delete from tb_goodsAttribute where goods=@goods");
                SqlParameter[] paras ={ new SqlParameter("@goods", goods) };
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                // One statement removes every link row for the goods; goods with no attributes
                // affect zero rows and return false, the same as a failed delete.
                if (count > 0) blog = true;
            }
            catch
            {
            }
            return blog;
        }
    }
}
