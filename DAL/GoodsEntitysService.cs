/*
 * Data access for goods entities in tb_goodsEntitys and the view view_googsEntitys. It provides
 * uniqueness checks for barCode and goodsArtno, lookups by goods, id or geid, and an insert that
 * returns the new id. It also provides a full update, relative inventory decrease and increase,
 * and delete by id or by goods. Each method runs one parameterized text command through SqlHelper
 * against SqlConnectionString.conn, and no transaction spans separate calls. Every method catches
 * its own exceptions, but the fallback differs: lookups return an empty table, writes return false
 * or 0, and CheckBarCode returns true.
 */
using System;
using System.Linq;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using Models;

namespace DAL
{
    public class GoodsEntitysService
    {
        #region 商品实体验证
        ///<summary>
        /// 检测条码是否重复
        ///</summary>
        public bool CheckBarCode(string barCode, int geId)
        {
            // true means some other row already uses the bar code.
            bool result = false;
            try
            {
                // The id<>@id condition leaves out the entity being edited, so saving an unchanged
                // bar code does not count as a clash with itself. For a new entity, pass an id
                // that no row has.
                string strSql = string.Format("select count(*) from tb_goodsEntitys where barCode=@barCode and id<>@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@barCode",barCode),
                                       new SqlParameter("@id",geId)
                                   };
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { result = true; }
            return result;
        }
        ///<summary>
        /// 检测商家编码是否重复
        ///</summary>
        public bool CheckGoodsArtno(string goodsArtno, int geId)
        {
            // true means another row already has this goodsArtno. Rows are excluded by geId in the
            // same way as in CheckBarCode.
            bool result = false;
            try
            {
                string strSql = string.Format("select count(*) from tb_goodsEntitys where goodsArtno=@goodsArtno and id<>@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@goodsArtno",goodsArtno),
                                       new SqlParameter("@id",geId)
                                   };
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion
        #region 商品实体管理
        ///<summary>
        /// 得到所有的商品实体
        ///</summary>
        public DataTable GetAllGoodsEntitys()
        {
            DataTable dt = new DataTable();
            try
            {
                // select * returns every column, unlike the fixed column lists in the other
                // lookups.
                string strSql = string.Format("select * from tb_goodsEntitys");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql).Tables[0];
            }
            catch { }

            return dt;
        }
        ///<summary>
        /// 通过商品编号得到商品实体
        ///</summary>
        public DataTable GetGoodsEntitysByGoods(int goods)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns every entity of one goods item. It uses the same column list as
                // GetGoodsEntitysById, so both tables have the same shape.
                string strSql = string.Format("select id,goods,barCode,goodsArtno,goodsWeight,weightUnit,marketPrice,salePrice,costPrice,integral,giveIntegral,inventory from tb_goodsEntitys where goods=@goods");
                SqlParameter[] param = { new SqlParameter("@goods", goods) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }

            return dt;
        }
        ///<summary>
        /// 通过编号得到商品实体
        ///</summary>
        public DataTable GetGoodsEntitysById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same columns as GetGoodsEntitysByGoods, filtered by the row id instead of the
                // goods id.
                string strSql = string.Format("select id,goods,barCode,goodsArtno,goodsWeight,weightUnit,marketPrice,salePrice,costPrice,integral,giveIntegral,inventory from tb_goodsEntitys where id=@id");
                SqlParameter[] param = { new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }

            return dt;
        }
        ///<summary>
        /// 通过商品实体编号得到相应商品实体
        ///</summary>
        public DataTable GetGoodsEntitysByGeId(int geId)
        {
            DataTable dt = new DataTable();
            try
            {
                // Queries view_googsEntitys, keyed on its geid column, and adds goodsName,
                // thumbImg and imgAlt to the entity fields.
                string strSql = string.Format("select id,barCode,goodsArtno,goodsName,thumbImg,imgAlt,integral from view_googsEntitys where geid=@geId");
                SqlParameter[] param = { new SqlParameter("@geId", geId) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, param).Tables[0];
            }
            catch { }

            return dt;
        }
        ///<summary>
        /// 添加商品实体
        ///</summary>
        public int AddGoodsEntitys(GoodsEntitys goodsEntitys)
        {
            int id=0;
            try
            {
                // The batch runs the insert and then select @@identity, so the scalar read at 275
                // is the identity value the session last generated.
                string strSql = string.Format("insert into tb_goodsEntitys(goods,barCode,goodsArtno,goodsWeight,weightUnit,marketPrice,salePrice,costPrice,integral,giveIntegral,inventory) values(@goods,@barCode,@goodsArtno,@goodsWeight,@weightUnit,@marketPrice,@salePrice,@costPrice,@integral,@giveIntegral,@inventory) select @@identity as id");
                SqlParameter[] param = { 
                                       new SqlParameter("@goods",goodsEntitys.Goods),
                                       new SqlParameter("@barCode",goodsEntitys.BarCode),
                                       new SqlParameter("@goodsArtno",goodsEntitys.GoodsArtno),
                                       new SqlParameter("@goodsWeight",goodsEntitys.GoodsWeight),
                                       new SqlParameter("@weightUnit",goodsEntitys.WeightUnit),
                                       new SqlParameter("@marketPrice",goodsEntitys.MarketPrice),
                                       new SqlParameter("@salePrice",goodsEntitys.SalePrice),
                                       new SqlParameter("@costPrice",goodsEntitys.CostPrice),
                                       new SqlParameter("@integral",goodsEntitys.Integral),
                                       new SqlParameter("@giveIntegral",goodsEntitys.GiveIntegral),
                                       new SqlParameter("@inventory",goodsEntitys.Inventory)
                                   };
                // ExecuteScalar returns the first column of the first row, and Convert.ToInt32
                // turns the identity value into an int. id stays 0 if anything throws, so 0 means
                // no new id was obtained.
                id = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, param));
            }
            catch { }
            return id;
        }
        ///<summary>
        /// 修改商品实体
        ///</summary>
        public bool ModifyGoodsEntitys(GoodsEntitys goodsEntitys)
        {
            bool result = false;
            try
            {
                // Overwrites every column, including goods and inventory, from the entity. Any
                // property left at its default is written to the row as that default.
                string strSql = string.Format("update tb_goodsEntitys set goods=@goods,barCode=@barCode,goodsArtno=@goodsArtno,goodsWeight=@goodsWeight,weightUnit=@weightUnit,marketPrice=@marketPrice,salePrice=@salePrice,costPrice=@costPrice,integral=@integral,giveIntegral=@giveIntegral,inventory=@inventory where id=@id");
                SqlParameter[] param = { 
                                       new SqlParameter("@goods",goodsEntitys.Goods),
                                       new SqlParameter("@barCode",goodsEntitys.BarCode),
                                       new SqlParameter("@goodsArtno",goodsEntitys.GoodsArtno),
                                       new SqlParameter("@goodsWeight",goodsEntitys.GoodsWeight),
                                       new SqlParameter("@weightUnit",goodsEntitys.WeightUnit),
                                       new SqlParameter("@marketPrice",goodsEntitys.MarketPrice),
                                       new SqlParameter("@salePrice",goodsEntitys.SalePrice),
                                       new SqlParameter("@costPrice",goodsEntitys.CostPrice),
                                       new SqlParameter("@integral",goodsEntitys.Integral),
                                       new SqlParameter("@giveIntegral",goodsEntitys.GiveIntegral),
                                       new SqlParameter("@inventory",goodsEntitys.Inventory),
                                       new SqlParameter("@id",goodsEntitys.Id)
                                   };
                // Returns false when no row has goodsEntitys.Id.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 修改商品实体库存
        ///</summary>
        public bool ModifyGoodsEntitysInventory(int id,int inventory)
        {
            bool result = false;
            try
            {
                // Subtracts the given quantity from the stored value inside the statement itself,
                // so it works from the value at execution time, not one read earlier. For example,
                // inventory 10 with an argument of 3 leaves 7.
                string strSql = string.Format("update tb_goodsEntitys set inventory=(inventory-@inventory) where id=@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@id",id),
                                       new SqlParameter("@inventory",inventory)
                                   };
                // true when the row with this id was updated, false if no such row exists or the
                // statement throws.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }

        ///<summary>
        /// 修改商品入库
        ///</summary>
        public bool IncreaseGoodsEntitysInventory(int id, int inventory)
        {
            bool result = false;
            try
            {
                // The mirror of ModifyGoodsEntitysInventory: it adds the quantity, so inventory 10
                // with an argument of 5 becomes 15.
                string strSql = string.Format("update tb_goodsEntitys set inventory=(inventory+@inventory) where id=@id");
                SqlParameter[] param ={ 
                                       new SqlParameter("@id",id),
                                       new SqlParameter("@inventory",inventory)
                                   };
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 删除商品实体
        ///</summary>
        public bool DeleteGoodsEntitys(int id)
        {
            bool result = false;
            try
            {
                string strSql = string.Format("delete from tb_goodsEntitys where id=@id");
                SqlParameter[] param ={ new SqlParameter("@id", id) };
                // false when no entity has this id.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        ///<summary>
        /// 通过商品删除商品实体
        ///</summary>
        public bool DeleteGoodsEntitysByGoods(int goods)
        {
            bool result = false;
            try
            {
                // Removes every entity belonging to the goods item in one statement.
                string strSql = string.Format("delete from tb_goodsEntitys where goods=@goods");
                SqlParameter[] param = {new SqlParameter("@goods", goods) };
                // A goods item with no entities affects 0 rows and returns false even though
                // nothing failed.
                if (Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, param)) > 0)
                    result = true;
            }
            catch { }
            return result;
        } 
        #endregion
    }
}
