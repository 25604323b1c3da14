using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.order
{ 
	public class orderlist : BaseAdmin
	{
		#region 
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		#endregion
	
	
		protected HtmlInputText ordercode;
		protected HtmlInputText cname;
		protected HtmlSelect states;


	
		/// <summary>
		/// ImageButton1 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
		/// <summary>
		/// GridView1 控件。
		/// </summary>
	
		protected System.Web.UI.WebControls.GridView GridView1;
		/// <summary>
		/// LblRecordCount 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.Label LblRecordCount;
		/// <summary>
		/// LblCurrentIndex 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.Label LblCurrentIndex;
		/// <summary>
		/// LblPageCount 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.Label LblPageCount;
		/// <summary>
		/// btnFirst 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.LinkButton btnFirst;
		/// <summary>
		/// btnPrev 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.LinkButton btnPrev;
		/// <summary>
		/// btnNext 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.LinkButton btnNext;
		/// <summary>
		/// btnLast 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.LinkButton btnLast;
		/// <summary>
		/// ddlCurrentPage 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.DropDownList ddlCurrentPage;


	
		/// <summary>
		/// flag 控件。
		/// </summary>
	
		protected global::System.Web.UI.HtmlControls.HtmlSelect flag;
		/// <summary>
		/// ImageButton2 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
		/// <summary>
		/// ImageButton5 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.ImageButton ImageButton5;
		/// <summary>
		/// ImageButton6 控件。
		/// </summary>
	
		protected global::System.Web.UI.WebControls.ImageButton ImageButton6;
	
		
		void Bind ()
		{if(Request.QueryString["mid"]!=null && Request.QueryString["action"] != null)
			{
				if (Request.QueryString["action"].ToString()=="del")
				{
					SQLAccess.DoSql("delete from DB_order where orderid="+SqlNumber(Request.QueryString["mid"].ToString()));
					SQLAccess.DoSql("delete from DB_Car where orderid="+SqlNumber(Request.QueryString["mid"].ToString()));
				}
				Response.Write("<script language='javascript'>window.location.href='order.aspx';</script>");
				Response.End();
			}

		}


		protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
		{
			GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
			GridViewBind("");
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox cbSelected = new CheckBox();

                cbSelected = (CheckBox)e.Row.FindControl("CheckBox1");
                if (cbSelected != null)
                {

                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        e.Row.Cells[1].Width = 80;
                        DataTable dt1 = SQLAccess.GreatDs("select payauthor from DB_Pay where payid=" + e.Row.Cells[4].Text).Tables[0];
                        if (dt1.Rows.Count > 0)
                        {
                            e.Row.Cells[4].Text = dt1.Rows[0][0].ToString();

                        }
                        e.Row.Cells[5].Text = info.info1("", "shophuobi") + String.Format("{0:f}", Convert.ToSingle(e.Row.Cells[5].Text)) + " 元";
                        if (e.Row.Cells[7].Text.ToString() == "0")
                        {
                            e.Row.Cells[7].Text = "新订单";
                        }
                        if (e.Row.Cells[7].Text.ToString() == "1")
                        {
                            e.Row.Cells[7].Text = "备货中";
                        }
                        if (e.Row.Cells[7].Text.ToString() == "2")
                        {
                            e.Row.Cells[7].Text = "已发货";
                        }
                        if (e.Row.Cells[7].Text.ToString() == "3")
                        {
                            e.Row.Cells[7].Text = "已完成";
                        }
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");

                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            cbSelected.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                    e.Row.Cells[8].Visible = false;
                }
            }
        }
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {

            string sqlstr = "";
            sqlstr = "select * from DB_order where languages="+info.languages("") +" ";
            if (Request.Form["ordercode"] != "")
            {
                sqlstr = sqlstr + " and ordercode='" + SqlText(Request.Form["ordercode"]) + "' ";
            }
            if (Request.Form["states"] != null)
            {
                sqlstr = sqlstr + " and states=" + SqlNumber(Request.Form["states"]) + " ";
            }

            if (Request.Form["cname"] != "")
            {
                sqlstr = sqlstr + " and cname='" + SqlText(Request.Form["cname"]) + "' ";
            }
            if (Request.Form["cname1"] != "")
            {
                sqlstr = sqlstr + " and cname1='" + SqlText(Request.Form["cname1"]) + "' ";
            }
            if (Request.Form["address"] != "")
            {
                sqlstr = sqlstr + " and address1='" + SqlText(Request.Form["address"]) + "' ";
            }
            if (Request.Form["post"] != "")
            {
                sqlstr = sqlstr + " and post1='" + SqlText(Request.Form["post"]) + "' ";
            }
            if (Request.Form["tel"] != "")
            {
                sqlstr = sqlstr + " and tel1='" + SqlText(Request.Form["tel"]) + "' ";
            }
            if (Request.Form["phone"] != "")
            {
                sqlstr = sqlstr + " and phone1='" + SqlText(Request.Form["phone"]) + "' ";
            }
            if (Request.Form["ship"] != "0")
            {
                sqlstr = sqlstr + " and ship=" + SqlNumber(Request.Form["ship"]) + " ";
            }
            if (Request.Form["pay"] != "0")
            {
                sqlstr = sqlstr + " and pay=" + SqlNumber(Request.Form["pay"]) + " ";
            }

            GridViewBind(sqlstr);
        }
		private void GridViewBind(string Sqlsort)
		{
			string sqlstr = "";
            sqlstr = "select * from DB_order where languages=" + info.languages("") + " ";
			if (!string.IsNullOrEmpty(Request.Form["ordercode"]))
			{
				sqlstr=sqlstr+" and ordercode='"+SqlText(Request.Form["ordercode"])+"' ";
			}
			if (Request.Form["states"] != null)
			{
				sqlstr=sqlstr+" and states="+SqlNumber(Request.Form["states"])+" ";
			}

			if (!string.IsNullOrEmpty(Request.Form["cname"]))
			{
				sqlstr=sqlstr+" and cname='"+SqlText(Request.Form["cname"])+"' ";
			}
			if (!string.IsNullOrEmpty(Request.Form["cname1"]))
			{
				sqlstr=sqlstr+" and cname1='"+SqlText(Request.Form["cname1"])+"' ";
			}
			if (!string.IsNullOrEmpty(Request.Form["address"]))
			{
				sqlstr=sqlstr+" and address1='"+SqlText(Request.Form["address"])+"' ";
			}
			if (!string.IsNullOrEmpty(Request.Form["post"]))
			{
				sqlstr=sqlstr+" and post1='"+SqlText(Request.Form["post"])+"' ";
			}
			if (!string.IsNullOrEmpty(Request.Form["tel"]))
			{
				sqlstr=sqlstr+" and tel1='"+SqlText(Request.Form["tel"])+"' ";
			}
			if (!string.IsNullOrEmpty(Request.Form["phone"]))
			{
				sqlstr=sqlstr+" and phone1='"+SqlText(Request.Form["phone"])+"' ";
			}
			if (Request.Form["ship"] != null && Request.Form["ship"] != "0")
			{
				sqlstr=sqlstr+" and ship="+SqlNumber(Request.Form["ship"])+" ";
			}
			if (Request.Form["pay"] != null && Request.Form["pay"] != "0")
			{
				sqlstr=sqlstr+" and pay="+SqlNumber(Request.Form["pay"])+" ";
			}
			DataTable dt = new DataTable();
			dt= SQLAccess.GreatDs(sqlstr).Tables[0];
			GridView1.DataSource = dt.DefaultView;
			GridView1.DataBind();

			LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
			LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
			LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";

			if (dt.Rows.Count == 0)			
			{
				btnFirst.Visible = false;
				btnPrev.Visible = false;
				btnNext.Visible = false;
				btnLast.Visible = false;
				LblCurrentIndex.Visible = false;
				LblPageCount.Visible = false;
				LblRecordCount.Visible = false;
			}
			else
			{
				if (GridView1.PageCount == 1)
				{
					btnFirst.Visible = false;
					btnPrev.Visible = false;
					btnNext.Visible = false;
					btnLast.Visible = false;
				}
			}
			//把数据绑定到导航页码控件
			btnFirst.CommandName = "1";
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
			btnLast.CommandName = GridView1.PageCount.ToString();
			 
			ddlCurrentPage.Items.Clear();//这里一定要先清除，要不然会重复加入

			if (GridView1.PageCount > 0)
			{
				//绑定页数下拉框
                for (int i = 1; i <= GridView1.PageCount; i++)
				{
					ddlCurrentPage.Items.Add(i.ToString());
				}
				ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
			}
		}
		protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
		{
			GridViewBind("");
		}
		protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
		{   
			
			 for(int i=0;i<=GridView1.Rows.Count-1;i++)
			 {  
				 CheckBox cbk=(CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
				 if(cbk.Checked==true)
				 {

                     if (Request.Form["flag"].ToString() == "1" || Request.Form["flag"].ToString() == "2")
                     {
                         DataTable dts = SQLAccess.GreatDs("select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + GridView1.DataKeys[i].Value).Tables[0];
                         if (dts.Rows.Count > 0 && dts.Rows[0]["scoretype"].ToString() == "0")
                         {
                             SQLAccess.DoSql("Update DB_Member set score1=score1+" + (Convert.ToInt32(dts.Rows[0]["orderscore"]) - Convert.ToInt32(dts.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(dts.Rows[0]["scoreprice"]) + ",score3=score3+" + Convert.ToInt32(dts.Rows[0]["orderscore"]) + " where memberid=" + dts.Rows[0][0].ToString() + "");
                             SQLAccess.DoSql("insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + dts.Rows[0][0].ToString() + ",'订单赠积分：" + dts.Rows[0]["ordercode"] + "','+" + dts.Rows[0]["orderscore"] + "','赠积分：" + dts.Rows[0]["orderscore"] + "','" + System.DateTime.Now + "',0)");
                         }
                     }
					 SQLAccess.DoSql("Update DB_order set states="+SqlNumber(Request.Form["flag"])+",scoretype=1 where orderid="+GridView1.DataKeys[i].Value+"");
				 
				 }
			 }
			 Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
			 Response.End();
		}
		protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
		{
			for(int i=0;i<=GridView1.Rows.Count-1;i++)
			{
				CheckBox cbk=(CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
				if(cbk.Checked==true)
				{
					SQLAccess.DoSql("delete from DB_order where orderid="+GridView1.DataKeys[i].Value);
					SQLAccess.DoSql("delete from DB_car where orderid="+GridView1.DataKeys[i].Value);
				}
			}
			 Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
			 Response.End();
		}
		protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
		{
            string orderid = "0";
           
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cbk = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cbk.Checked == true)
                {
                    orderid += "," + GridView1.DataKeys[i].Value;
                }
            }
            Response.Write("<script language=javascript>window.location.href='order.aspx';window.open('ordera.aspx?oid=" + orderid + "');</script>");
            Response.End();
		}
		protected void Page_Load(object sender, EventArgs e)
		{
			ImageButton5.Attributes["onclick"]="return CheckSelect(true,'del');";
			ImageButton2.Attributes["onclick"]="return CheckSelect(true,'update');";
			ImageButton6.Attributes["onclick"]="return CheckSelect(true,'update');";
			if (!IsPostBack)
			{
				GridViewBind("");
				Bind();
			}

		}
	
		/// <summary>
		/// 分页导航按钮单击处理方法
		/// </summary>
		/// <param name="sender">要执行操作的对象</param>
		/// <param name="e">事件参数</param>
		protected void PagerButtonClick(object sender, EventArgs e)
		{
			GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;

			GridViewBind("");
		}

		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private static string SqlNumber(string value)
		{
			int number;
			return int.TryParse(value, out number) ? number.ToString() : "NULL";
		}
		
	}
}
