using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 商品（表 DB_Shoppro）
    /// </summary>
    public class Shoppro
    {
        private const string ListFields = "proid,proname,proprice1,proprice3,proprice4,propic2,typeid,ProfessionAreaTypeId";

        public dbShoppro GetModel(int proid)
        {
            DataTable dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select proisnew2,proisnew3,proisnew4,ProfessionAreaTypeId from DB_Shoppro where proid=@proid",
                new SqlParameter("@proid", proid)).Tables[0];
            if (dt.Rows.Count == 0)
                return null;
            DataRow dr = dt.Rows[0];
            dbShoppro model = new dbShoppro();
            model.proisnew2 = !(dr["proisnew2"] is DBNull) && Convert.ToBoolean(dr["proisnew2"]);
            model.proisnew3 = !(dr["proisnew3"] is DBNull) && Convert.ToBoolean(dr["proisnew3"]);
            model.proisnew4 = !(dr["proisnew4"] is DBNull) && Convert.ToBoolean(dr["proisnew4"]);
            model.ProfessionAreaTypeId = dr["ProfessionAreaTypeId"] is DBNull ? 0 : Convert.ToInt32(dr["ProfessionAreaTypeId"]);
            return model;
        }

        /// <summary>
        /// 礼品卡类别所属专区中可兑换的商品
        /// </summary>
        public DataSet GetListByCardTypeId(int cardTypeId)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select " + ListFields + " from DB_Shoppro where visible=1 and proisnew2=1 and ProfessionAreaTypeId=(select ProfessionAreaTypeId from tbCardType where Id=@Id) order by proorder,proid desc",
                new SqlParameter("@Id", cardTypeId));
        }

        /// <summary>
        /// 专区中的商品，typeId 为专区编号
        /// </summary>
        public DataSet GetListForProfession(string typeId)
        {
            return SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, "select " + ListFields + " from DB_Shoppro where visible=1 and proisnew2=1 and ProfessionAreaTypeId=@Id order by proorder,proid desc",
                new SqlParameter("@Id", typeId));
        }
    }
}
