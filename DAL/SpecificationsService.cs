/*
 * Manages product specifications in tb_specifications and their links to goods entities in
 * tb_goodsEntitysSpecifications. Reads list the specifications of a goods entity, all
 * specifications of a language version, or one specification by id. Add returns the new id, while
 * modify and delete work by id. The language version is set only when a specification is added,
 * and the update leaves it unchanged. Every call swallows exceptions, returning an empty table, 0
 * or false.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Models;

namespace DAL
{
    public class SpecificationsService
    {
        /// <summary>
        /// 根据商品单品编号查询商品的规格列表
        /// </summary>
        /// <param name="goodsEntitys"></param>
        /// <returns></returns>
        public DataTable GetSpecificationsNameByGoodsEntitys(int goodsEntitys)
        {

            DataTable dt = new DataTable();
            try
            {
                // The left join keeps every link row of the goods entity. A link whose
                // Specifications value has no matching row therefore still appears, with null id
                // and specificationsName.
                string strSql = string.Format("select b.id as id,specificationsName from tb_goodsEntitysSpecifications a left join tb_Specifications b on a.Specifications=b.id where goodsEntitys=@goodsEntitys");
                SqlParameter[] parameters = {
									  new SqlParameter("@goodsEntitys",goodsEntitys)
					           };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, parameters).Tables[0];
            }
            catch{}
            return dt;
        }
        
        /// <summary>
        /// 根据语言版本查询系统中所有的规格
        /// </summary>
        /// <param name="languageVersion"></param>
        /// <returns></returns>
        public DataTable GetSpecificationsByLanguageVersion(string languageVersion)
        {

            DataTable dt = new DataTable();
            try
            {
                // Returns id and name only. GetSpecificationsById supplies the type, show type and
                // remark of one entry.
                string strSql = string.Format("select id,specificationsName from tb_specifications where languageVersion=@languageVersion");
                SqlParameter[] parameters = {
									  new SqlParameter("@languageVersion",languageVersion)
					           };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, parameters).Tables[0];
            }
            catch{}
            return dt;
        }
        /// <summary>
        /// 根据规格编号查询规格详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetSpecificationsById(int id)
        {

            DataTable dt = new DataTable();
            try
            {
                // An empty table means either no row has this id or the query failed.
                string strSql = string.Format("select id,specificationsName,specificationsType,showType,remark from tb_specifications where id=@id");
                SqlParameter[] parameters = {
									  new SqlParameter("@id",id)
					           };

                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, strSql, parameters).Tables[0];
            }
            catch{}
            return dt;
        }

        /// <summary>
        /// 新增规格
        /// </summary>
        /// <param name="specifications"></param>
        /// <returns></returns>
        public int AddSpecifications(Specifications specifications)
        {
            // Stays 0 when the insert or the conversion throws, so 0 is the failure value callers
            // must test for.
            int flag = 0;
            try
            {
                // The insert produces no result set, so the trailing select is the first one, and
                // ExecuteScalar reads the new row's identity from it. For example, a new row given
                // identity 42 makes the method return 42.
                string strSql = string.Format("insert into tb_specifications(specificationsName,specificationsType,showType,remark,languageVersion) values(@specificationsName,@specificationsType,@showType,@remark,@languageVersion) select @@identity as id");
                SqlParameter[] parameters = {
					  new SqlParameter("@specificationsName",specifications.SpecificationsName),
					  new SqlParameter("@specificationsType",specifications.SpecificationsType),
					  new SqlParameter("@showType",specifications.ShowType),
					  new SqlParameter("@remark",specifications.Remark),
					  new SqlParameter("@languageVersion",specifications.LanguageVersion)

					           };

                // @@identity comes back as a numeric value boxed as decimal, and Convert.ToInt32
                // turns it into the int id.
                flag = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlConnectionString.conn, CommandType.Text, strSql, parameters));
            }
            catch { }
            return flag;
        }

        /// <summary>
        /// 修改规格
        /// </summary>
        /// <param name="specifications"></param>
        /// <returns></returns>
        public bool ModifySpecifications(Specifications specifications)
        {
            bool flag = false;
            try
            {
                // Every listed column is overwritten, so callers must fill all four fields, not
                // just the changed ones.
                string strSql = string.Format("update tb_specifications set specificationsName=@specificationsName,specificationsType=@specificationsType,showType=@showType,remark=@remark where id=@id");
                SqlParameter[] parameters = {
					  new SqlParameter("@specificationsName",specifications.SpecificationsName),
					  new SqlParameter("@specificationsType",specifications.SpecificationsType),
					  new SqlParameter("@showType",specifications.ShowType),
					  new SqlParameter("@remark",specifications.Remark),
					  new SqlParameter("@id",specifications.Id)

					           };

                // False when no row has specifications.Id or when the update fails.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters) > 0) flag = true;
            }
            catch { }
            return flag;
        }

        /// <summary>
        /// 删除规格
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteSpecifications(int id)
        {
            bool flag = false;
            try
            {
                string strSql = string.Format("delete from tb_specifications where id=@id");
                SqlParameter[] parameters = {
					  new SqlParameter("@id",id)

					           };

                // Only tb_specifications is touched here. Link rows in
                // tb_goodsEntitysSpecifications that point at this id are not removed by this
                // statement.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, strSql, parameters) > 0) flag = true;
            }
            catch { }
            return flag;
        }
    }
}
