/*
 * Manages freight rules in tb_freightWay, each linking a freight template, a delivery way and a
 * region to a default and an increased freight amount. Listing reads view_freightWay by template
 * id, ordered by delivery way, while the single-row reader queries tb_freightWay itself and rounds
 * the amounts to two decimals. Add and modify write the table directly, and languageVersion is set
 * on insert only. Every method runs one parameterized statement via SqlHelper on
 * SqlConnectionString.conn, keeps no state and swallows exceptions, giving an empty DataTable or
 * false.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class FreightWayService
    {
        #region GetFreightWayByFreightTemplate
        public DataTable GetFreightWayByFreightTemplate(int freightTemplate)
        {
            DataTable dt = new DataTable();
            try
            {
                // The view exposes both freightTemplateId and freightTemplate, and both
                // deliveryWayId and deliveryWay, while the filter and the sort use the Id columns.
                // Sorting by deliveryWayId keeps all rules of one delivery way adjacent: ids 2, 1,
                // 2 list as 1, 2, 2.
                string sql = string.Format("select id,freightTemplateId,freightTemplate,deliveryWayId,deliveryWay,region,defaultFreight,increasedFreight,createTime from view_freightWay where freightTemplateId=@freightTemplate order by deliveryWayId");
                SqlParameter[] parm = {  new SqlParameter("@freightTemplate", freightTemplate) 
                                      };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region GetFreightWayById
        public DataTable GetFreightWayById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // convert(numeric(14,2)) rounds each amount to two places, so 8.5 reads as 8.50
                // and 3.456 as 3.46, and the aliases keep the original column names. Unlike the
                // list query, this reads tb_freightWay directly, so it returns no
                // freightTemplateId or deliveryWayId column.
                string sql = string.Format("select id,freightTemplate,deliveryWay,region,convert(numeric(14,2),defaultFreight) as defaultFreight,convert(numeric(14,2),increasedFreight) as increasedFreight,createTime from tb_freightWay where id=@id");
                SqlParameter[] parm = {  new SqlParameter("@id", id) 
                                      };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region AddFreightWay
        public bool AddFreightWay(FreightWay freightWay)
        {
            bool result = false;
            try
            {
                string sql = string.Format("insert into tb_freightWay(freightTemplate,deliveryWay,region,defaultFreight,increasedFreight,languageVersion) values(@freightTemplate,@deliveryWay,@region,@defaultFreight,@increasedFreight,@languageVersion)");
                SqlParameter[] parm = {
                    new SqlParameter("@freightTemplate",freightWay.FreightTemplate),
                    new SqlParameter("@deliveryWay",freightWay.DeliveryWay),
                    new SqlParameter("@region",freightWay.Region),
                    new SqlParameter("@defaultFreight",freightWay.DefaultFreight),
                    new SqlParameter("@increasedFreight",freightWay.IncreasedFreight),
                    new SqlParameter("@languageVersion",freightWay.LanguageVersion)
                };
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion

        #region ModifyFreightWay
        public bool ModifyFreightWay(FreightWay freightWay)
        {
            bool result = false;
            try
            {
                // The update rewrites every field except languageVersion and createTime, which
                // keep their stored values. An Id matching no row returns false.
                string sql = string.Format("update tb_freightWay set freightTemplate=@freightTemplate,deliveryWay=@deliveryWay,region=@region,defaultFreight=@defaultFreight,increasedFreight=@increasedFreight where id=@id");
                SqlParameter[] parm = {
                    new SqlParameter("@freightTemplate",freightWay.FreightTemplate),
                    new SqlParameter("@deliveryWay",freightWay.DeliveryWay),
                    new SqlParameter("@region",freightWay.Region),
                    new SqlParameter("@defaultFreight",freightWay.DefaultFreight),
                    new SqlParameter("@increasedFreight",freightWay.IncreasedFreight),
                    new SqlParameter("@id",freightWay.Id)
                };
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion

        #region DeleteFreightWay
        public bool DeleteFreightWay(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_freightWay where id=@id");
                SqlParameter[] parm = {
                                      new SqlParameter("@id",id)
                                  };
                // Removes one rule by id, and returns true only if that row existed.
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion
    }
}
