/*
 * Reads and writes article rows in SQL Server through SqlHelper, using the shared
 * SqlConnectionString.conn for every call. Reads build a parameterized query and return the first
 * table of the resulting DataSet. Writes return true only when the reported affected-row count is
 * above zero. Every method catches any exception and then returns its starting value, an empty
 * DataTable or false, so callers can't tell a failure from no match. Inserts and updates go
 * through stored procedures, while lookups and the delete use inline SQL text.
 */
using System;
using System.Data;

using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
namespace DAL
{
	/// <summary>
	/// 文章数据访问
	/// </summary>
	public class ArticleService
	{
        /// <summary>
        /// 根据ArticleTypeId（包括子类别）返回该类别下的所有文章Top
        /// </summary>
        /// <param name="articleTypeId"></param>
        /// <param name="top"></param>
        /// <returns></returns>
        public DataTable GetAtricleByArticleTypeIdAndTop(string articleTypeId,int top)
        {
            // Starts as an empty, column-less table, so the method still returns a non-null result
            // when the query throws.
            DataTable dt = new DataTable();
            try
            {
                string sql = "";
                // A nonzero top limits the result to that many newest articles, while zero uses
                // the statement without TOP and returns every match. For example, top=5 gives at
                // most five rows and top=0 gives all of them. A negative top makes the TOP query
                // fail, and the catch turns that into an empty table.
                if(top!=0)
                    sql = string.Format(@"select top(@top) a.id,articleTilte,articleContent from tb_article a left join tb_articleType b on a.articleType=b.typeIdentity where b.parentIdStr like @parentIdStr or b.id=@id order by a.createTime desc");
                else
                    sql = string.Format(@"select a.id,articleTilte,articleContent from tb_article a left join tb_articleType b on a.articleType=b.typeIdentity where b.parentIdStr like @parentIdStr or b.id=@id order by a.createTime desc");

                // Both statements get the same three parameters, and when top is zero @top is
                // simply not referenced. The type id is wrapped in % so LIKE matches any type
                // whose parentIdStr contains that text, which pulls in descendant types, while @id
                // matches the type itself.
                SqlParameter[] parameters = { 
                       new SqlParameter("@top",top)
			           ,new SqlParameter("@parentIdStr","%"+articleTypeId+"%")
				       ,new SqlParameter("@id",articleTypeId)
                                            };
                // Tables[0] holds the single result set of the select, with rows ordered newest
                // first by createTime.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 根据Id返回文章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetArticleById(int id)
        {
            DataTable dt = new DataTable();
            try
            {
                // Style 121 renders createTime as yyyy-mm-dd hh:mi:ss.mmm, and the nvarchar(16)
                // cut keeps only yyyy-mm-dd hh:mi. The returned createTime column is therefore
                // text without seconds.
                string sql = string.Format(@"select id,articleTilte,articleType,articleContent,author,keywords,description,clickCount,isShow,Convert(nvarchar(16),createTime,121) as createTime from tb_article where id=@id");

                SqlParameter[] parameters = { 
			           new SqlParameter("@id",id)
                                            };
                // An id with no matching row yields an empty table that still carries the column
                // schema, not an exception.
                dt = SqlHelper.ExecuteDataset(SqlConnectionString.conn, CommandType.Text, sql, parameters).Tables[0];
            }
            catch
            {

            }
            return dt;
        }

        /// <summary>
        /// 添加文章
        /// </summary>
        /// <param name="article"></param>
        /// <returns></returns>
        public bool AddArticle(Models.Article article)
        {
            bool success = false;
            try
            {
                // Parameter names must match those declared by pro_articleAdd. The article's
                // TypeIdentity is sent as @articleType, and no id is passed.
                SqlParameter[] parameters = {				  
					 			   new SqlParameter("@articleTilte",article.ArticleTilte)
                                  ,new SqlParameter("@articleType",article.TypeIdentity)
                                  ,new SqlParameter("@articleContent",article.ArticleContent)
                                  ,new SqlParameter("@author",article.Author)
                                  ,new SqlParameter("@keywords",article.Keywords)
                                  ,new SqlParameter("@description",article.Description)
                                  ,new SqlParameter("@isShow",article.IsShow)
                                  ,new SqlParameter("@languageVersion",article.LanguageVersion)
                                            };
                // Success depends on the affected-row count the procedure reports, so a count of
                // zero leaves success false even when no exception occurred.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_articleAdd", parameters) > 0)
                {
                    success = true;
                }
            }
            catch
            {

            }
            return success;
        }

        /// <summary>
        /// 修改文章
        /// </summary>
        /// <param name="article"></param>
        /// <returns></returns>
        public bool ModifyArticle(Models.Article article)
        {
            bool success = false;
            try
            {

                // Unlike the add path, @languageVersion is not sent, so a modify call can't change
                // an article's language; @id selects the row to update.
                SqlParameter[] parameters = {				                       
                                 new SqlParameter("@id",article.Id)
					 			,new SqlParameter("@articleTilte",article.ArticleTilte)
                                ,new SqlParameter("@articleType",article.TypeIdentity)
                                ,new SqlParameter("@articleContent",article.ArticleContent)
                                ,new SqlParameter("@author",article.Author)
                                ,new SqlParameter("@keywords",article.Keywords)
                                ,new SqlParameter("@description",article.Description)
                                ,new SqlParameter("@isShow",article.IsShow)
                                            };
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.StoredProcedure, "pro_articleModify", parameters) > 0)
                {
                    success = true;
                }
            }
            catch
            {

            }
            return success;
        }

        /// <summary>
        /// 删除一条文章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteArticle(int id)
        {
            bool success = false;
            try
            {
                string sql = string.Format(@"delete from tb_article where id=@id");
                SqlParameter[] parameters = {
					 			   new SqlParameter("@id",id)
                                            };
                // An id that matches no row deletes nothing, so ExecuteNonQuery returns 0 and the
                // method reports false.
                if (SqlHelper.ExecuteNonQuery(SqlConnectionString.conn, CommandType.Text, sql, parameters) > 0)
                {
                    success = true;
                }
            }
            catch
            {

            }
            return success;
        }
	}
}
