using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Gift.Model;

namespace Gift.DAL
{
    /// <summary>
    /// 网站公告（表 tbBulletin，只有一条）
    /// </summary>
    public class DALBulletin
    {
        public tbBulletin GetModel()
        {
            object bulletin = SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, "select top 1 Bulletin from tbBulletin order by Id");
            if (bulletin == null)
                return null;
            tbBulletin model = new tbBulletin();
            model.Bulletin = bulletin.ToString();
            return model;
        }

        public void Add(tbBulletin model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "insert into tbBulletin(Bulletin) values(@Bulletin)", new SqlParameter("@Bulletin", model.Bulletin));
        }

        public void Update(tbBulletin model)
        {
            SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, "update tbBulletin set Bulletin=@Bulletin", new SqlParameter("@Bulletin", model.Bulletin));
        }
    }
}
