using System;
using System.Data;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
	public partial class commentProduct : System.Web.UI.UserControl
	{
		private string commentMsg=string.Empty;

        public string CommentMsg
        {
            get { return commentMsg; }          
        }
		protected void Page_Load(object sender, EventArgs e)
		{
			if(!IsPostBack)
			{
				Bind();
			}
		}

		private void Bind()
		{
			DataTable dt =new DataTable();
			int shopnum=Convert.ToInt32(info.info1("","shopnum2"));
            dt = SQLAccess.GreatDs("select top " + shopnum + " proid,proname,proprice1,proprice3,propic2,typeid from DB_Shoppro where visible=1 and proisshow=1 and proisnew1=1 order by proorder").Tables[0];
			if(dt.Rows.Count>0)
			{
				int j=0;
					commentMsg="<table>";
				foreach(DataRow d in dt.Rows)
				{	
					commentMsg+="<tr>";
					
					commentMsg+="<td valign='top'>";
					string c=commentMsg;
					commentMsg=c+"<div class='product_hot_img'><p><a href='products_details.aspx?pid="+d["proid"].ToString()+"&sid=1'><img src=../uploadfile/product/"+d["propic2"].ToString()+" width='40px' /></a></p></div>";

					commentMsg+="<div class='product_hot_text'` ><ul>";
		
					string b=commentMsg;
				    string str="";

                    str = d["proname"].ToString().Trim().Length > 8 ? fun.Left(d["proname"].ToString(), 8) + "..." : d["proname"].ToString();
                    commentMsg = b + "<li><a href='products_details.aspx?pid=" + d["proid"].ToString() + "&sid=1' title='" + d["proname"].ToString() + "'>" + str + "</a></li>";
                    commentMsg = commentMsg + "<li class='text03'>" + String.Format("{0:f}", d["proprice3"]) + "</li>";
                    commentMsg = commentMsg + "<li class='text_red'>" + String.Format("{0:f}", d["proprice1"]) + "</li>";
		
					commentMsg+="</ul></div>";
					
                    
					commentMsg+="</td>";
					

					
					j++;
					if(j>=shopnum)
					{
						break;
					}

                    commentMsg += "</tr>";				    
				}
			
				commentMsg+="</table>";
				
			}			

		}

	}
}
