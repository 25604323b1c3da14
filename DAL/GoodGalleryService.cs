/*
 * Stores the images of a goods item in tb_goodGallery, each row holding thumbImg, smallImg and
 * bigImg values plus alt text. Rows are listed per goods id or loaded singly by id, and both
 * readers return the same six columns. Each write is one parameterized statement via SqlHelper on
 * SqlConnectionString.conn. There is no shared state, and any exception is swallowed, producing an
 * empty DataTable or false.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class GoodGalleryService
    {
        #region GetGoodGalleryByGoods
        public DataTable GetGoodGalleryByGoods(int goods)
        {
            DataTable dt = new DataTable();
            try
            {
                // There is no order by clause, so the images of one goods item come back in server
                // order. A goods id with no images gives the six columns and no rows.
                string sql = string.Format("select id,goods,thumbImg,smallImg,bigImg,imgAlt from tb_goodGallery where goods=@goods");
                SqlParameter[] parm = {  new SqlParameter("@goods", goods) 
                                      };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region GetGoodGalleryById
        public DataTable GetGoodGalleryById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // An unknown id gives the same columns with no rows, while a failure gives a table
                // with no columns, so checking Rows.Count alone cannot tell the two apart.
                string sql = string.Format("select id,goods,thumbImg,smallImg,bigImg,imgAlt from tb_goodGallery where id=@id");
                SqlParameter[] parm = { new SqlParameter("@id", id) 
                                      };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region AddGoodGallery
        public bool AddGoodGallery(GoodGallery goodGallery)
        {
            bool result = false;
            try
            {
                // goods is set only here, and it ties the image row to its goods item.
                string sql = string.Format("insert tb_goodGallery(goods,thumbImg,smallImg,bigImg,imgAlt) values(@goods,@thumbImg,@smallImg,@bigImg,@imgAlt)");
                SqlParameter[] parm = {
                                     new SqlParameter("@goods",goodGallery.Goods),
                                     new SqlParameter("@thumbImg",goodGallery.ThumbImg),
                                     new SqlParameter("@smallImg",goodGallery.SmallImg),
                                     new SqlParameter("@bigImg",goodGallery.BigImg),
                                     new SqlParameter("@imgAlt",goodGallery.ImgAlt)
                                  };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region ModifyGoodGallery
        public bool ModifyGoodGallery(GoodGallery goodGallery)
        {
            bool result = false;
            try
            {
                // goods is absent from the update, so this method never moves an image to another
                // goods item. All four image and alt fields are overwritten with whatever the
                // model holds.
                string sql = string.Format("update tb_goodGallery set thumbImg=@thumbImg,smallImg=@smallImg,bigImg=@bigImg,imgAlt=@imgAlt where id=@id");
                SqlParameter[] parm = {
                                     new SqlParameter("@thumbImg",goodGallery.ThumbImg),
                                     new SqlParameter("@smallImg",goodGallery.SmallImg),
                                     new SqlParameter("@bigImg",goodGallery.BigImg),
                                     new SqlParameter("@imgAlt",goodGallery.ImgAlt),
                                     new SqlParameter("@id",goodGallery.Id)
                                  };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region DeleteGoodGallery
        public bool DeleteGoodGallery(int id)
        {
            bool result = false;
            try
            {
                // Deletes only the database row for that id. Returns false if the id was already
                // gone or the delete threw.
                string sql = string.Format("delete from tb_goodGallery where id=@id");
                SqlParameter[] parm = { 
                                      new SqlParameter("@id",id)
                                  };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion
    }
}
