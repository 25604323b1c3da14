using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 订单投诉及其处理（表 tbOrderCompain，每个订单一条）
    /// </summary>
    public class DALOrderCompain
    {
        public tbOrderCompain GetModelByOrderCode(string orderCode)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select OrderCode,CompainId,Content,AddDate,Process,ProcessDate from tbOrderCompain where OrderCode=@OrderCode",
                new SqlParameter("@OrderCode", orderCode)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            DataRow dr = dt.Rows[0];
            tbOrderCompain model = new tbOrderCompain();
            model.OrderCode = dr["OrderCode"].ToString();
            model.CompainId = dr["CompainId"] is DBNull ? 0 : Convert.ToInt32(dr["CompainId"]);
            model.Content = dr["Content"].ToString();
            model.AddDate = dr["AddDate"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["AddDate"]);
            model.Process = dr["Process"].ToString();
            model.ProcessDate = dr["ProcessDate"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(dr["ProcessDate"]);
            return model;
        }

        public void Add(tbOrderCompain model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbOrderCompain(OrderCode,CompainId,Content,AddDate,Process,ProcessDate) values(@OrderCode,@CompainId,@Content,@AddDate,@Process,@ProcessDate)",
                Parameters(model));
        }

        public void Update(tbOrderCompain model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update tbOrderCompain set CompainId=@CompainId,Content=@Content,AddDate=@AddDate,Process=@Process,ProcessDate=@ProcessDate where OrderCode=@OrderCode",
                Parameters(model));
        }

        private static SqlParameter[] Parameters(tbOrderCompain model)
        {
            return new SqlParameter[] {
                new SqlParameter("@OrderCode", model.OrderCode),
                new SqlParameter("@CompainId", model.CompainId),
                new SqlParameter("@Content", model.Content),
                new SqlParameter("@AddDate", model.AddDate == DateTime.MinValue ? (object)DBNull.Value : model.AddDate),
                new SqlParameter("@Process", model.Process),
                new SqlParameter("@ProcessDate", model.ProcessDate == DateTime.MinValue ? (object)DBNull.Value : model.ProcessDate)
            };
        }
    }
}
