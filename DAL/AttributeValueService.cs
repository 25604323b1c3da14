/*
 * Reads and writes rows of tb_attributeValue, the values attached to an attribute id, through
 * parameterized SQL run by SqlHelper on SqlConnectionString.conn. Each method builds its own
 * parameters and runs one statement. No state is kept between calls, so the methods can be called
 * in any order. Every exception is swallowed: readers then return an empty DataTable and writers
 * return false.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Models;

namespace DAL
{
    public class AttributeValueService
    {
        #region GetAttributeValueByAttribute
        /// <summary>
        /// Returns the id and value columns of every row for the given attribute. A call that
        /// matches nothing gives a table with those columns and no rows, while a failure gives the
        /// fresh table created below, which has no columns at all.
        /// </summary>
        public DataTable GetAttributeValueByAttribute(int attribute)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = string.Format("select id,[value] from tb_attributeValue where attribute=@attribute");
                SqlParameter[] parm = { new SqlParameter("@attribute", attribute) 
                                      };
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parm).Tables[0];
            }
            catch { }
            return dt;
        }
        #endregion

        #region AddAttributeValue
        public bool AddAttributeValue(AttributeValue attributeValue)
        {
            bool result = false;
            try
            {
                string sql = string.Format("insert into tb_attributeValue(attribute,[value]) values(@attribute,@value)");
                SqlParameter[] parm = {
                                   new SqlParameter("@attribute",attributeValue.Attribute),
                                   new SqlParameter("@value",attributeValue.Value)
                                  };
                // ExecuteNonQuery reports the rows affected, so a single-row insert yields 1 and
                // true.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region ModifyAttributeValue
        public bool ModifyAttributeValue(AttributeValue attributeValue)
        {
            bool result = false;
            try
            {
                string sql = string.Format("update tb_attributeValue set attribute=@attribute,[value]=@value where id=@id");
                SqlParameter[] parm = {
                                   new SqlParameter("@attribute",attributeValue.Attribute),
                                   new SqlParameter("@value",attributeValue.Value),
                                   new SqlParameter("@id",attributeValue.Id)
                                  };
                // Rewrites both attribute and value for the row with attributeValue.Id. An id that
                // matches nothing affects 0 rows and returns false without any error.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parm) > 0)
                {
                    result = true;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region DeleteAttributeValue
        /// <summary>
        /// Removes every value belonging to the attribute, not a single row. An attribute with
        /// three values deletes 3 rows and returns true, while one with no values returns false
        /// even though nothing failed.
        /// </summary>
        public bool DeleteAttributeValue(int attribute)
        {
            bool result = false;
            try
            {
                string sql = string.Format("delete from tb_attributeValue where attribute=@attribute");
                SqlParameter[] parm = { 
                                      new SqlParameter("@attribute",attribute)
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
