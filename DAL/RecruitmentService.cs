/*
 * Manages the job postings kept in tb_recruitment: a lookup by id, plus insert, update and delete,
 * all as parameterized text commands through SqlHelper on SqlConnectionString.conn. Lookups come
 * back as a DataTable and writes as a bool that is true only when at least one row was affected.
 * Exceptions are swallowed, so any failure returns an empty DataTable or false.
 */
using Microsoft.ApplicationBlocks.Data;
using Models;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class RecruitmentService
    {
        /// <summary>
        /// 根据ID获取招聘
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetRecruitmentById(int id)
        {
            // Returned without columns if the query throws; an unknown id instead gives the
            // selected columns with zero rows.
            DataTable dt = new DataTable();
            try
            {
                // Style 121 cut to nvarchar(10) leaves startDate and endDate as yyyy-mm-dd text
                // with no time part.
                string strSql = string.Format("select id,jobTitle,workAddress,recruitmentCount,convert(nvarchar(10),startDate,121) as startDate,convert(nvarchar(10),endDate,121) as endDate,skill,isShow from tb_recruitment where id=@id");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@id", id)
                };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams).Tables[0];
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// 添加招聘
        /// </summary>
        /// <param name="recruitment"></param>
        /// <returns></returns>
        public bool AddRecruitment(Recruitment recruitment)
        {
            bool flag = false;
            try
            {
                // languageVersion is written only here; ModifyRecruitment never changes it.
                string strSql = string.Format("insert into tb_recruitment(jobTitle,workAddress,recruitmentCount,startDate,endDate,skill,isShow,languageVersion) values(@jobTitle,@workAddress,@recruitmentCount,@startDate,@endDate,@skill,@isShow,@languageVersion)");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@jobTitle", recruitment.JobTitle),
                    new SqlParameter("@workAddress", recruitment.WorkAddress),
                    new SqlParameter("@recruitmentCount", recruitment.RecruitmentCount),
                    new SqlParameter("@startDate", recruitment.StartDate),
                    new SqlParameter("@endDate", recruitment.EndDate),
                    new SqlParameter("@skill", recruitment.Skill),
                    new SqlParameter("@isShow", recruitment.IsShow),
                    new SqlParameter("@languageVersion", recruitment.LanguageVersion)
                };

                // False when nothing was inserted or the insert threw, for example on a type or
                // constraint error.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 修改招聘
        /// </summary>
        /// <param name="recruitment"></param>
        /// <returns></returns>
        public bool ModifyRecruitment(Recruitment recruitment)
        {
            bool flag = false;
            try
            {
                // The row is chosen by recruitment.Id; if no row has that id, nothing changes and
                // the method returns false.
                string strSql = string.Format("update tb_recruitment set jobTitle=@jobTitle,workAddress=@workAddress,recruitmentCount=@recruitmentCount,startDate=@startDate,endDate=@endDate,skill=@skill,isShow=@isShow where id=@id");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@jobTitle", recruitment.JobTitle),
                    new SqlParameter("@workAddress", recruitment.WorkAddress),
                    new SqlParameter("@recruitmentCount", recruitment.RecruitmentCount),
                    new SqlParameter("@startDate", recruitment.StartDate),
                    new SqlParameter("@endDate", recruitment.EndDate),
                    new SqlParameter("@skill", recruitment.Skill),
                    new SqlParameter("@isShow", recruitment.IsShow),
                    new SqlParameter("@id", recruitment.Id)
                };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }

        /// <summary>
        /// 删除招聘
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteRecruitment(int id)
        {
            bool flag = false;
            try
            {
                // Removes one posting by id; an id with no row returns false rather than throwing.
                string strSql = string.Format("delete from tb_recruitment where id=@id");
                SqlParameter[] sqlParams = new SqlParameter[]{
                    new SqlParameter("@id", id)
                };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, sqlParams) > 0)
                    flag = true;
            }
            catch { }

            return flag;
        }
    }
}
