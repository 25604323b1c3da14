using System;
using System.Data;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
	public partial class leftimgs : System.Web.UI.UserControl
	{
        public string topic = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			if(!IsPostBack)
			{
				string str="select pic,picurl from DB_topic where visible=1 and isnew=1 and location=0 order by topicorder asc";
				DataTable dt=SQLAccess.GreatDs(str).Tables[0];
				if(dt.Rows.Count>0)
				{
					foreach(DataRow d in dt.Rows)
					{
						string c=topic;
						if(d["picurl"].ToString().Trim()=="")
						{
							topic=c+"<p><img src='"+d["pic"].ToString()+"' border='0' width='170' /></p>";
						}
						else
						{
							topic=c+"<p><a href='"+d["picurl"].ToString()+"' target='_blank'><img src='"+d["pic"].ToString()+"' border='0' width='170' /></a></p>";
						}
					}			
				}
			}
		}
	}
}
