/*
 * Data access for job applications: reading one application joined to its recruitment, adding one
 * through a stored procedure, and deleting one by id. Each method builds parameterized SQL and
 * runs it through SqlHelper with the shared SqlConnectionString.conn. Any exception is swallowed,
 * so callers get an empty table or false and cannot tell failure from "no rows".
 */
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Models;

namespace DAL
{
    public class ApplyingforaJobService
    {
        /// <summary>
        /// Returns the application with the given id, plus the linked recruitment's id and
        /// jobTitle. Because of the left join, an application whose recruitment value matches no
        /// tb_recruitment row still comes back, with recruitmentId and jobTitle null.
        /// </summary>
        public DataTable GetApplyingforaJobById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // b.id is aliased to recruitmentId so the result has two distinct columns, id for
                // the application and recruitmentId for the job.
                string sql = string.Format("select a.id,b.id as recruitmentId,jobTitle,[name],age,sex,account,degree,professiona,telphone,email,workExperience,remark,a.createTime from tb_applyingforaJob a left join tb_recruitment b on a.recruitment=b.id where a.id=@id");
                SqlParameter[] pms ={ new SqlParameter("@id", id) };

                // The query yields a single result set, so Tables[0] holds the rows; zero or one
                // row is expected since a.id is matched exactly.
                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        public bool AddApplyingforaJob(ApplyingforaJob applyingforaJob)
        {
            bool b = false;
            try
            {
                SqlParameter[] pms ={
                                       new SqlParameter("@recruitment",applyingforaJob.RecruitmentId),
                                       new SqlParameter("@name",applyingforaJob.Name),
                                       new SqlParameter("@age",applyingforaJob.Age),
                                       new SqlParameter("@sex",applyingforaJob.Sex),
                                       new SqlParameter("@account",applyingforaJob.Account),
                                       new SqlParameter("@degree",applyingforaJob.Degree),
                                       new SqlParameter("@professiona",applyingforaJob.Professiona),
                                       new SqlParameter("@telphone",applyingforaJob.Telephone),
                                       new SqlParameter("@email",applyingforaJob.Email),
                                       new SqlParameter("@workExperience",applyingforaJob.WorkExperience),
                                       new SqlParameter("@remark",applyingforaJob.Remark),
                                       new SqlParameter("@languageVersion",applyingforaJob.LanguageVersion)
                                   };

                // Insert logic lives in the pro_applyingforaJobAdd procedure; success means it
                // reported at least one affected row.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_applyingforaJobAdd", pms) > 0) b = true;
            }
            catch { }
            return b;
        }

        public bool DeleteApplyingforaJob(int id)
        {
            bool b = false;
            try
            {
                string sql = string.Format("delete from tb_applyingforaJob where id=@id");

                SqlParameter[] pms ={
                                         new SqlParameter("@id",id)
                                    
                                   };

                // Returns true only when a row with this id existed; an unknown id affects 0 rows
                // and yields false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;

            }
            catch { }
            return b;
        }
    }
}
