/*
 * Stores per-category display content in tb_categoryAd as eight slots: slidesLeft, slidesOne,
 * slidesTwo, categoryOne to categoryFour and middle. Each slot is held as a value column plus
 * matching Alt and Url columns. GetCategoryAdByCategory reads the rows for a category,
 * AddCategoryAd inserts a full row, and ModifyCategoryAd rewrites only the Alt and Url columns of
 * an existing row found by id. Each method runs one parameterised text command through SqlHelper
 * on SqlConnectionString.conn and swallows exceptions, returning an empty table or false.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls in any order.
    /// </summary>
    public class CategoryAdService
    {
        /// <summary>
        /// Returns every row whose category matches. If none exists, the table has the selected
        /// columns and zero rows; on an error it is an empty table with no columns.
        /// </summary>
        public DataTable GetCategoryAdByCategory(string category)
        {
            DataTable dt = new DataTable();
            try
            {
                // Lists id and the 24 slot columns but not category, which the caller already
                // holds; slidesOneAlt and slidesOneUrl come before slidesOne here, which matters
                // only to code reading columns by position.
                string sql = string.Format("select id,slidesLeft,slidesLeftAlt,slidesLeftUrl,slidesOneAlt,slidesOneUrl,slidesOne,slidesTwo,slidesTwoAlt,slidesTwoUrl,categoryOne,categoryOneAlt,categoryOneUrl,categoryTwo,categoryTwoAlt,categoryTwoUrl,categoryThree,categoryThreeAlt,categoryThreeUrl,categoryFour,categoryFourAlt,categoryFourUrl,middle,middleAlt,middleUrl from tb_categoryAd where category=@category");
                SqlParameter[] paras = 
                {
                    new SqlParameter("@category",category),
                };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, paras).Tables[0];
            }
            catch
            {

            }
            return dt;
        }
        /// <summary>
        /// Inserts a row for categoryAd.Category without first checking for one, so calling it
        /// twice for the same category leaves two rows unless the table forbids that, and
        /// GetCategoryAdByCategory then returns both.
        /// </summary>
        public bool AddCategoryAd(Models.CategoryAd categoryAd)
        {
            bool blog = false;
            try
            {

                // The 25 listed columns must stay paired by name with the 25 parameters below; id
                // is not listed, so its value is left to the database.
                string sql = string.Format("insert into tb_categoryAd(category,slidesLeft,slidesLeftAlt,slidesLeftUrl,slidesOne,slidesOneAlt,slidesOneUrl,slidesTwo,slidesTwoAlt,slidesTwoUrl,categoryOne,categoryOneAlt,categoryOneUrl,categoryTwo,categoryTwoAlt,categoryTwoUrl,categoryThree,categoryThreeAlt,categoryThreeUrl,categoryFour,categoryFourAlt,categoryFourUrl,middle,middleAlt,middleUrl) values(@category,@slidesLeft,@slidesLeftAlt,@slidesLeftUrl,@slidesOne,@slidesOneAlt,@slidesOneUrl,@slidesTwo,@slidesTwoAlt,@slidesTwoUrl,@categoryOne,@categoryOneAlt,@categoryOneUrl,@categoryTwo,@categoryTwoAlt,@categoryTwoUrl,@categoryThree,@categoryThreeAlt,@categoryThreeUrl,@categoryFour,@categoryFourAlt,@categoryFourUrl,@middle,@middleAlt,@middleUrl)");
                SqlParameter[] paras = 
                {
                    new SqlParameter("@category",categoryAd.Category),
                    new SqlParameter("@slidesLeft",categoryAd.SlidesLeft),
                    new SqlParameter("@slidesLeftAlt",categoryAd.SlidesLeftAlt),
                    new SqlParameter("@slidesLeftUrl",categoryAd.SlidesLeftUrl),
                    new SqlParameter("@slidesOne",categoryAd.SlidesOne),
                    new SqlParameter("@slidesOneAlt",categoryAd.SlidesOneAlt),
                    new SqlParameter("@slidesOneUrl",categoryAd.SlidesOneUrl),
                    new SqlParameter("@slidesTwo",categoryAd.SlidesTwo),
                    new SqlParameter("@slidesTwoAlt",categoryAd.SlidesTwoAlt),
                    new SqlParameter("@slidesTwoUrl",categoryAd.SlidesTwoUrl),
                    new SqlParameter("@categoryOne",categoryAd.CategoryOne),
                    new SqlParameter("@categoryOneAlt",categoryAd.CategoryOneAlt),
                    new SqlParameter("@categoryOneUrl",categoryAd.CategoryOneUrl),
                    new SqlParameter("@categoryTwo",categoryAd.CategoryTwo),
                    new SqlParameter("@categoryTwoAlt",categoryAd.CategoryTwoAlt),
                    new SqlParameter("@categoryTwoUrl",categoryAd.CategoryTwoUrl),
                    new SqlParameter("@categoryThree",categoryAd.CategoryThree),
                    new SqlParameter("@categoryThreeAlt",categoryAd.CategoryThreeAlt),
                    new SqlParameter("@categoryThreeUrl",categoryAd.CategoryThreeUrl),
                    new SqlParameter("@categoryFour",categoryAd.CategoryFour),
                    new SqlParameter("@categoryFourAlt",categoryAd.CategoryFourAlt),
                    new SqlParameter("@categoryFourUrl",categoryAd.CategoryFourUrl),
                    new SqlParameter("@middle",categoryAd.Middle),
                    new SqlParameter("@middleAlt",categoryAd.MiddleAlt),
                    new SqlParameter("@middleUrl",categoryAd.MiddleUrl)
                };
                // True only when the insert affects a row; any failure, such as a constraint or
                // type error, is swallowed and gives false.
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0)
                    blog = true;
            }
            catch
            {

            }
            return blog;
        }
        /// <summary>
        /// Changes only the 16 Alt and Url columns of the row with categoryAd.Id; the eight slot
        /// value columns and category keep their stored values whatever the model holds.
        /// </summary>
        public bool ModifyCategoryAd(Models.CategoryAd categoryAd)
        {
            bool blog = false;
            try
            {
                string sql = string.Format("update tb_categoryAd set slidesLeftAlt=@slidesLeftAlt,slidesLeftUrl=@slidesLeftUrl,slidesOneAlt=@slidesOneAlt,slidesOneUrl=@slidesOneUrl,slidesTwoAlt=@slidesTwoAlt,slidesTwoUrl=@slidesTwoUrl,categoryOneAlt=@categoryOneAlt,categoryOneUrl=@categoryOneUrl,categoryTwoAlt=@categoryTwoAlt,categoryTwoUrl=@categoryTwoUrl,categoryThreeAlt=@categoryThreeAlt,categoryThreeUrl=@categoryThreeUrl,categoryFourAlt=@categoryFourAlt,categoryFourUrl=@categoryFourUrl,middleAlt=@middleAlt,middleUrl=@middleUrl where id=@id");
                // Parameters bind by name, so @id being last does not matter; the model's slot
                // value properties are never read here.
                SqlParameter[] paras = 
                {
                    new SqlParameter("@slidesLeftAlt",categoryAd.SlidesLeftAlt),
                    new SqlParameter("@slidesLeftUrl",categoryAd.SlidesLeftUrl),
                    new SqlParameter("@slidesOneAlt",categoryAd.SlidesOneAlt),
                    new SqlParameter("@slidesOneUrl",categoryAd.SlidesOneUrl),
                    new SqlParameter("@slidesTwoAlt",categoryAd.SlidesTwoAlt),
                    new SqlParameter("@slidesTwoUrl",categoryAd.SlidesTwoUrl),
                    new SqlParameter("@categoryOneAlt",categoryAd.CategoryOneAlt),
                    new SqlParameter("@categoryOneUrl",categoryAd.CategoryOneUrl),
                    new SqlParameter("@categoryTwoAlt",categoryAd.CategoryTwoAlt),
                    new SqlParameter("@categoryTwoUrl",categoryAd.CategoryTwoUrl),
                    new SqlParameter("@categoryThreeAlt",categoryAd.CategoryThreeAlt),
                    new SqlParameter("@categoryThreeUrl",categoryAd.CategoryThreeUrl),
                    new SqlParameter("@categoryFourAlt",categoryAd.CategoryFourAlt),
                    new SqlParameter("@categoryFourUrl",categoryAd.CategoryFourUrl),
                    new SqlParameter("@middleAlt",categoryAd.MiddleAlt),
                    new SqlParameter("@middleUrl",categoryAd.MiddleUrl),
                    new SqlParameter("@id",categoryAd.Id)
                };
                // False when no row has the given id, as well as on any exception.
                int count = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, paras));
                if (count > 0)
                    blog = true;
            }
            catch
            {

            }
            return blog;
        }
    }
}
