using System;
using System.Data;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public partial class orderlist : System.Web.UI.Page
    {
        #region
        /// <summary>
        /// Head1 控件。
        /// </summary>

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        /// <summary>
        /// head_1 用户控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移动到代码隐藏文件。
        /// </remarks>
        protected global::WebSite.cn.head head_1;
        /// <summary>
        /// category_1 用户控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移动到代码隐藏文件。
        /// </remarks>
        protected global::WebSite.cn.category category_1;
        /// <summary>
        /// leftimgs_1 用户控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移动到代码隐藏文件。
        /// </remarks>
        protected global::WebSite.cn.leftimgs leftimgs_1;
        /// <summary>
        /// bottom_1 用户控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移动到代码隐藏文件。
        /// </remarks>
        protected global::WebSite.cn.bottom bottom_1;
        #endregion
        public string ordermsg="";
		
		void Bind()
		{
            string sqlstr; string states="";
            DataTable dt;
            if (Session["username"] != null && Request.Form["orderkey"] != null)
			{
                sqlstr = "select orderid,ordercode,cname,pay,totalprice,states,ordertime,paytime,shiptime,sendCompany,sendCode from DB_Order where memberid=" + Session["memberid"] + " and ordercode='" + SqlText(Request.Form["orderkey"]) + "'";				 
			}
			else
			{
                if (Session["username"] != null)
                { 
                    sqlstr = "select orderid,ordercode,cname,pay,totalprice,states,ordertime,paytime,shiptime,sendCompany,sendCode from DB_Order where memberid=" + Session["memberid"];
                }
                else
                {
                    sqlstr = "select orderid,ordercode,cname,pay,totalprice,states,ordertime,paytime,shiptime,sendCompany,sendCode from DB_Order where ordercode='" + SqlText(Request.Form["orderkey"]) + "'";
                                        
                }
                
			}

			dt = SQLAccess.GreatDs(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow d in dt.Rows)
                {



                    ordermsg += "<tr>";
                    string c = ordermsg;
                    ordermsg = c + "<td height='28' align='center' bgcolor='#FFFFFF'><a href='order_details.aspx?oid=" + d["orderid"].ToString() + "' target=_blank>" + d["ordercode"].ToString() + "</a></td>";

                    if (d["states"].ToString() == "1")
                    {
                        states = "备货中";
                    }
                    else if (d["states"].ToString() == "2")
                    {
                        states = "已发货";
                    }
                    else if (d["states"].ToString() == "3")
                    {
                        states = "已完成";
                    }
                    else
                    {
                        states = "新订单";
                    }

                    ordermsg = ordermsg + "<td align='center' bgcolor='#FFFFFF'><span class='text_red'><font color='red'>" + states + "</font></span><br />" + d["ordertime"].ToString() + " </td>";
                    ordermsg = ordermsg + "<td align='left' bgcolor='#FFFFFF'><div style='margin:5px; text-align:left;'>物流:<span class='text_red'>" + d["sendCompany"].ToString() + "</span> <br />物流号:" + d["sendCode"].ToString() + "<br />";
                    ordermsg += "</span></div></td></tr>";
                }
            }
           
		}



        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && (Session["memberid"] != null || Request.Form["orderkey"] != null))
            {
                Bind();
            }
        }

        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


    }
}
