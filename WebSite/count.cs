using System;
using System.Data;
using System.Web;

namespace WebSite
{
	public class count
	{
		public static string counts(string str,string str1,string str2,string str3)
		{
			 string strsql="select * from "+str1+" where "+str2+"="+str3;
			 DataTable dt = new DataTable();
			 dt= SQLAccess.GreatDs(strsql).Tables[0];
			 str=dt.Rows.Count.ToString();
             if (str.Trim().ToString() == "")
             {
                 str = "0";
             }
		     return str.Trim();
		}
		public static string countsa(string str,string str1,string str2)
		{
			 string strsql="select sum("+str2+") from "+str1+" where protype=0";
			 DataTable dt = new DataTable();
			 dt= SQLAccess.GreatDs(strsql).Tables[0];
			 str=dt.Rows[0][0].ToString();
             if (str.Trim().ToString() == "")
             {
                 str = "0";
             }
		     return str.Trim();
		}
		public static string countsb(string str,string str1,string str2,string str3,string str4,string str5)
		{
			 string strsql="select * from "+str1+" where "+str2+"="+str3+" and "+str4+"="+str5;
			 DataTable dt = new DataTable();
			 dt= SQLAccess.GreatDs(strsql).Tables[0];
			 str=dt.Rows.Count.ToString();
             if (str.Trim().ToString() == "")
             {
                 str = "0";
             }
		     return str.Trim();
		}
	}
}
