/*
 * Keeps freight templates in tb_freightTemplate, each holding a name, a freightThat value and a
 * language version. Templates are listed per language or loaded singly by id, and both readers
 * return the same three columns. The rules under a template are stored in tb_freightWay by
 * FreightWayService, keyed by the template's id. Every method runs one parameterized statement via
 * SqlHelper on SqlConnectionString.conn, holds no state and swallows exceptions, returning an
 * empty DataTable or false.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class FreightTemplateService
    {
        #region GetFreightTemplateByLanguageVersion
        public DataTable GetFreightTemplateByLanguageVersion(string languageVersion)
        {
            DataTable dt = new DataTable();
            try
            {
                // There is no order by clause, so templates come back in whatever order the server
                // returns them.
                string sql = string.Format("select id,freightTemplateName,freightThat from tb_freightTemplate where languageVersion=@languageVersion");
                SqlParameter[] parm = { new SqlParameter("@languageVersion", languageVersion) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region GetFreightTemplateById
        public DataTable GetFreightTemplateById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Returns the same three columns as the list query. An unknown id yields those
                // columns with no rows, while a failure yields a table with no columns.
                string sql = string.Format("select id,freightTemplateName,freightThat from tb_freightTemplate where id=@id");
                SqlParameter[] parm = { new SqlParameter("@id", id) };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region AddFreightTemplate
        public bool AddFreightTemplate(FreightTemplate freightTemplate)
        {
            bool result = false;
            try
            {
                // languageVersion is set only on insert, and it decides which language list shows
                // the template.
                string sql = string.Format("insert into tb_freightTemplate(freightTemplateName,freightThat,languageVersion) values(@freightTemplateName,@freightThat,@languageVersion)");
                SqlParameter[] parm = {
                    new SqlParameter("@freightTemplateName",freightTemplate.FreightTemplateName),
                    new SqlParameter("@freightThat",freightTemplate.FreightThat),
                    new SqlParameter("@languageVersion",freightTemplate.LanguageVersion)
                };
                // One inserted row gives i = 1 and true. An exception skips this check and leaves
                // the result false.
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion

        #region ModifyFreightTemplate
        public bool ModifyFreightTemplate(FreightTemplate freightTemplate)
        {
            bool result = false;
            try
            {
                // Only name and freightThat change, and languageVersion stays as inserted. An Id
                // matching no row returns false.
                string sql = string.Format("update tb_freightTemplate set freightTemplateName=@freightTemplateName,freightThat=@freightThat where id=@id");
                SqlParameter[] parm = {
                    new SqlParameter("@freightTemplateName",freightTemplate.FreightTemplateName),
                    new SqlParameter("@freightThat",freightTemplate.FreightThat),
                    new SqlParameter("@id",freightTemplate.Id)
                };
                int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm));
                if (i > 0)
                    result = true;
            }
            catch { }
            return result;
        }
        #endregion

        #region DeleteFreightTemplate
        public bool DeleteFreightTemplate(int id)
        {
            bool result = false;
            try
            {
                // Removes the template row only; freight ways whose freightTemplate holds this id
                // are not touched by this statement.
                string sql = string.Format("delete from tb_freightTemplate where id=@id");
                SqlParameter[] parm = { 
                                    new SqlParameter("@id",id)
                                  };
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
