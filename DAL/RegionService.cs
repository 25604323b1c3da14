/*
 * Data access for tb_region, a tree of regions linked by parentRegion. It lists a parent's
 * children for a language, fetches one region by id, resolves a name under a parent to its id, and
 * inserts, updates or deletes regions. All SQL is parameterized and sent through SqlHelper with
 * SqlConnectionString.conn; exceptions are swallowed, giving an empty table, 0 or false.
 */
using System;
using System.Linq;

using System.Data.SqlClient;
using System.Data;

using Microsoft.ApplicationBlocks.Data;

using Models;

namespace DAL
{
    public class RegionService
    {
        /// <summary>
        /// Returns the direct children of parentRegion in the given language, ordered by id, so
        /// callers can walk the tree one level at a time.
        /// </summary>
        public DataTable GetRegionByParentRegionAndLanguageVersion(int parentRegion,string languageVersion)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,parentRegion,regionName from tb_region  where parentRegion=@parentRegion and languageVersion=@languageVersion order by id");
                SqlParameter[] pms ={ new SqlParameter("@parentRegion", parentRegion),new SqlParameter("@languageVersion",languageVersion) };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Looks up by id alone, without a language filter; zero or one row is expected.
        /// </summary>
        public DataTable GetRegionById(int id)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = string.Format("select id,parentRegion,regionName from tb_region  where id=@id");
                SqlParameter[] pms ={ new SqlParameter("@id", id) };

                dataTable = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, pms).Tables[0];
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Resolves a region name under a given parent to its id, without a language filter.
        /// </summary>
        public int GetRegionByParentRegionAndRegionName(int parentRegion,string regionName)
        {
            int id = 0;
            try
            {
                // ExecuteScalar takes the first column of the first row, which is id here; the
                // other selected columns are ignored.
                string sql = string.Format("select id,parentRegion,regionName from tb_region where parentRegion=@parentRegion and regionName=@regionName");
                SqlParameter[] pms ={ 
                                        new SqlParameter("@parentRegion", parentRegion),
                                        new SqlParameter("@regionName",regionName)
                                   };

                // With no match ExecuteScalar yields null and Convert.ToInt32 turns that into 0,
                // so 0 means "not found"; if several rows share the name under that parent,
                // whichever row comes first is used.
                id = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, sql, pms));
            }
            catch { }
            return id;

        }

        public bool AddRegion(Region region)
        {
            bool b = false;
            try
            {
                // Stores the language with the region; the id is left to the database.
                string sql = string.Format("insert into tb_region(parentRegion,regionName,languageVersion) values(@parentRegion,@regionName,@languageVersion)");
                SqlParameter[] pms ={ 
                                        new SqlParameter("@parentRegion",region.ParentRegion),
                                        new SqlParameter("@regionName",region.RegionName),
                                        new SqlParameter("@languageVersion",region.LanguageVersion)
                                   };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;

            }
            catch { }
            return b;
        }

        public bool ModifyRegion(Region region)
        {
            bool b = false;
            try
            {
                // Can move a region to another parent and rename it, but languageVersion stays as
                // inserted.
                string sql = string.Format("update tb_region set parentRegion=@parentRegion,regionName=@regionName where id=@id");
                SqlParameter[] pms ={ 
                                        new SqlParameter("@parentRegion",region.ParentRegion),
                                        new SqlParameter("@regionName",region.RegionName),
                                        new SqlParameter("@id",region.Id)
                                   };

                // Returns false when region.Id matches no row.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;

            }
            catch { }
            return b;
        }

        public bool DeleteRegion(int id)
        {
            bool b = false;
            try
            {
                // Only this row is removed; regions whose parentRegion points at it are left in
                // place.
                string sql = string.Format("delete from tb_region where id=@id");
                SqlParameter[] pms ={ new SqlParameter("@id",id) };

                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, pms) > 0) b = true;

            }
            catch { }
            return b;
        }
        
    }
}
