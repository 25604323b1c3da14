/*
 * Stores delivery methods in tb_deliveryWay, each tied to a language version and a sort order. The
 * list reader returns only id and name for one language, ordered by sortOrder, while the id reader
 * returns the full editable record that ModifyDeliveryWay writes back. Every method runs one
 * parameterized statement through SqlHelper on SqlConnectionString.conn and keeps no state.
 * Exceptions are swallowed, yielding an empty DataTable or false.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class DeliveryWayService
    {
        #region GetDeliveryWayByLanguageVersion
        public DataTable GetDeliveryWayByLanguageVersion(string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // Rows come back in ascending sortOrder, so ways with sortOrder 1, 5 and 3 list as
                // 1, 3, 5. Rows with equal sortOrder have no defined order among themselves.
                string sql = string.Format("select id,deliveryWayName from tb_deliveryWay where languageVersion=@languageVersion order by sortOrder");
                SqlParameter[] parm = { new SqlParameter("@languageVersion", languageVersion) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region GetDeliveryWayById
        public DataTable GetDeliveryWayById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // An unknown id gives a table with these five columns and no rows. A failure gives
                // a table with no columns at all.
                string sql = string.Format("select id,deliveryWayName,defaultLogisticsCompany,sortOrder,introduce from tb_deliveryWay where id=@id");
                SqlParameter[] parm = { new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region AddDeliveryWay
        public bool AddDeliveryWay(DeliveryWay deliveryWay)
        {
            bool result = false;
            try
            {
                // languageVersion is written only here, and it decides which language list the way
                // appears in.
                string sql = string.Format("insert into tb_deliveryWay(deliveryWayName,defaultLogisticsCompany,sortOrder,introduce,languageVersion) values(@deliveryWayName,@defaultLogisticsCompany,@sortOrder,@introduce,@languageVersion)");
                SqlParameter[] parm = {
                  new SqlParameter("@deliveryWayName",deliveryWay.DeliveryWayName),    
                  new SqlParameter("@defaultLogisticsCompany",deliveryWay.DefaultLogisticsCompany),
                  new SqlParameter("@sortOrder",deliveryWay.SortOrder),
                  new SqlParameter("@introduce",deliveryWay.Introduce),
                  new SqlParameter("@languageVersion",deliveryWay.LanguageVersion)
                };
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                // The affected-row count decides the result: a successful insert reports 1, so the
                // method returns true.
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion

        #region ModifyDeliveryWay
        public bool ModifyDeliveryWay(DeliveryWay deliveryWay)
        {
            bool result = false;
            try
            {
                // The update leaves languageVersion as it was inserted, so an edit never moves a
                // way to another language list. Returns false when Id matches no row.
                string sql = string.Format("update tb_deliveryWay set deliveryWayName=@deliveryWayName,defaultLogisticsCompany=@defaultLogisticsCompany,sortOrder=@sortOrder,introduce=@introduce where id=@id");
                SqlParameter[] parm = {
                  new SqlParameter("@deliveryWayName",deliveryWay.DeliveryWayName),    
                  new SqlParameter("@defaultLogisticsCompany",deliveryWay.DefaultLogisticsCompany),
                  new SqlParameter("@sortOrder",deliveryWay.SortOrder),
                  new SqlParameter("@introduce",deliveryWay.Introduce),
                  new SqlParameter("@languageVersion",deliveryWay.LanguageVersion),
                  new SqlParameter("@id",deliveryWay.Id)
                };
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion

        #region DeleteDeliveryWay
        public bool DeleteDeliveryWay(int id)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_deliveryWay where id=@id");
                SqlParameter[] parm = {
                                      new SqlParameter("@id",id)
                                  };
                // True only when a row with that id existed and was removed.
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
