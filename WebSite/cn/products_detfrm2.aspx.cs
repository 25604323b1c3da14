using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{ 
	/// <summary>
	/// products_det 的摘要说明。
	/// </summary>

	public class products_detfrm2 : System.Web.UI.Page
	{
		#region 
		/// <summary>
		/// HtmlHead1 的摘要说明
		/// </summary>
	
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		#endregion
		public string newsinfo="";

		void Bind()
		{
			DataTable dt=SQLAccess.GreatDs("select DB_Pronew.newsid,DB_News.newsname,DB_News.typeid,DB_News.updatetime from DB_Pronew inner join DB_News on DB_News.newsid=DB_Pronew.newsid where DB_Pronew.proid="+SqlNumber(Request.QueryString["pid"].ToString())+" ").Tables[0];
			if(dt.Rows.Count>0)
			{
				foreach(DataRow d in dt.Rows)
				{
						string c=newsinfo;
					newsinfo=c+"<li><a href='news_01.aspx?tid="+d["typeid"].ToString()+"&nid="+d["newsid"].ToString()+"' target='_parent'>"+d["newsname"].ToString()+"</a><span>"+String.Format("{0:d}",d["updatetime"])+"</span></li>";
				}
			}
			else
			{
				newsinfo="暂无相关文章!";

			}
			
		}
		protected void Page_Load(object sender, EventArgs e)
		{

            if (!IsPostBack && Request.QueryString["pid"] != null)
            {
                Bind();
            }	
		}

		private static string SqlNumber(string value)
		{
			int number;
			return int.TryParse(value, out number) ? number.ToString() : "NULL";
		}


	}
}
