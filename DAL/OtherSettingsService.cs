/*
 * Reads and writes the store-wide settings in tb_otherSettings: currency naming and symbols, the
 * price and order-amount rounding rules, and the goods inventory alarm threshold. GetOtherSettings
 * returns the selected columns as a DataTable. ModifyOtherSettings writes all of them at once and
 * stamps modifyTime with the local clock. Both swallow exceptions and return an empty table or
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
    /// 其他设置数据库访问类
    /// </summary>
    public class OtherSettingsService
    {
        /// <summary>
        /// 获取其他设置
        /// </summary>
        public DataTable GetOtherSettings()
        {
            DataTable dt = new DataTable();
            try
            {
                // No filter, so every row of the table comes back; modifyTime is written by
                // ModifyOtherSettings but not selected here.
                string sql = string.Format("select currencyName,monetaryLogo,currencySymbol,monetaryUnit,goodsPricePreciseDecimal,goodsPricePreciseWay,orderAmountPreciseDecimal,orderAmountPreciseWay,goodsInventoryAlarmNumber from tb_otherSettings");
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 修改其他设置
        /// </summary>
        /// <param name="otherSettings">其他设置类</param>
        public bool ModifyOtherSettings(OtherSettings otherSettings)
        {
            bool flag = false;
            try
            {
                // Has no where clause, so every row of tb_otherSettings receives the same values;
                // with one settings row this replaces it, and with no rows the update affects
                // nothing and the method returns false.
                string sql = string.Format("update tb_otherSettings set currencyName=@currencyName,monetaryLogo=@monetaryLogo,currencySymbol=@currencySymbol,monetaryUnit=@monetaryUnit,goodsPricePreciseDecimal=@goodsPricePreciseDecimal,goodsPricePreciseWay=@goodsPricePreciseWay,orderAmountPreciseDecimal=@orderAmountPreciseDecimal,orderAmountPreciseWay=@orderAmountPreciseWay,goodsInventoryAlarmNumber=@goodsInventoryAlarmNumber,modifyTime=@modifyTime");
                SqlParameter[] parameters = {
					new SqlParameter("@currencyName",otherSettings.CurrencyName),
					new SqlParameter("@monetaryLogo",otherSettings.MonetaryLogo),
					new SqlParameter("@currencySymbol",otherSettings.CurrencySymbol),					
					new SqlParameter("@monetaryUnit",otherSettings.MonetaryUnit),
					new SqlParameter("@goodsPricePreciseDecimal",otherSettings.GoodsPricePreciseDecimal),			
					new SqlParameter("@goodsPricePreciseWay",otherSettings.GoodsPricePreciseWay),
					new SqlParameter("@orderAmountPreciseDecimal",otherSettings.OrderAmountPreciseDecimal),
					new SqlParameter("@orderAmountPreciseWay",otherSettings.OrderAmountPreciseWay),
					new SqlParameter("@goodsInventoryAlarmNumber",otherSettings.GoodsInventoryAlarmNumber),
                    new SqlParameter("@modifyTime",DateTime.Now)
				};
                // Compared directly without conversion because ExecuteNonQuery already returns an
                // int.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                    flag = true;
            }
            catch
            {

            }
            return flag;
        }
    }
}
