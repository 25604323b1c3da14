using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Gift.Model;
using Gift.Model.ENUM;

namespace WebSite.admin.order
{
    public class order : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText ordercode;
        protected HtmlSelect states;
        protected HtmlInputText linkerCode;
        protected HtmlInputText cname;
        protected HtmlInputText txtCardCode;
        protected HtmlInputText address;
        protected ImageButton ibtnSearch;
        protected GridView GridView1;
        protected Label LblRecordCount;
        protected Label LblCurrentIndex;
        protected Label LblPageCount;
        protected LinkButton btnFirst;
        protected LinkButton btnPrev;
        protected LinkButton btnNext;
        protected LinkButton btnLast;
        protected DropDownList ddlCurrentPage;

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }

        protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Header || e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
                {
                    //样式
                    e.Row.Cells[1].Width = 80;
                    //获取支付方式
                    string payids = Regex.IsMatch(e.Row.Cells[3].Text, @"^[\d,\s]+$") ? e.Row.Cells[3].Text : "0";
                    DataTable dtm = SQLAccess.GreatDs("select payname from DB_Pay where payid in (" + payids + ") group by payname").Tables[0];
                    e.Row.Cells[3].Text = "";
                    foreach (DataRow dr in dtm.Rows)
                    {
                        if (e.Row.Cells[3].Text != "")
                            e.Row.Cells[3].Text = e.Row.Cells[3].Text + ";" + dr[0];
                        else
                            e.Row.Cells[3].Text = dr[0].ToString();

                    }
                    //货币符号
                    e.Row.Cells[4].Text = info.info1("", "shophuobi") + string.Format("{0:f}", Convert.ToSingle(e.Row.Cells[4].Text)) + " 元"; 
                    if (e.Row.Cells[7].Text.ToString() == "0")
                    {
                        e.Row.Cells[7].Text = "新订单";
                    }
                    else if (e.Row.Cells[7].Text.ToString() == "1")
                    {
                        e.Row.Cells[7].Text = "备货中";
                    }
                    else if (e.Row.Cells[7].Text.ToString() == "2")
                    {
                        e.Row.Cells[7].Text = "已发货";
                    }
                    else if (e.Row.Cells[7].Text.ToString() == "3")
                    {
                        e.Row.Cells[7].Text = "已完成";
                    }
                    if (e.Row.Cells[7].Text.ToString() == "5")
                    {
                        e.Row.Cells[7].Text = "已取消";
                    }
                    e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                    e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                }
                e.Row.Cells[8].Visible = false;
            }
        }

        protected void GridView1_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
        {
            string sqlstr = GetSql();
            GridViewBind(sqlstr);
        }

        private string GetSql()
        {
            string sqlstr = "select *,(select isnull(sum(sumprice),0) from DB_Car where orderid=DB_Order.orderid)  as sumprice from DB_order where languages=" + info.languages("") + " ";
            if (address.Value.ToString() != "")
            {
                sqlstr += " and address1 like '%" + address.Value.ToString().Trim().Replace("'", "''") + "%' ";
            }
            if (ordercode.Value.ToString() != "")
            {
                sqlstr += " and ordercode like '%" + ordercode.Value.ToString().Trim().Replace("'", "''") + "%'";
            }
            if (cname.Value.ToString() != "")
            {
                sqlstr += " and cname1 like '%" + cname.Value.ToString().Trim().Replace("'", "''") + "%' ";
            }
            if (linkerCode.Value.ToString() != "")
            {
                sqlstr += " and (tel1 like '%" + linkerCode.Value.ToString().Trim().Replace("'", "''") + "%' or phone1 like '%" + linkerCode.Value.ToString().Trim().Replace("'", "''") + "%')";
            }
            if (!string.IsNullOrEmpty(txtCardCode.Value.Trim()))
            {
                sqlstr += " and ordercode in (select ordercode from tbOrderAccount OA join DB_Card C on OA.cardid=C.Cardid where C.CardCode='" + txtCardCode.Value.Trim().Replace("'", "''") + "') ";
            }
            if (states.Value != "")
            {
                int stateValue;
                if (int.TryParse(states.Value.ToString(), out stateValue))
                {
                    sqlstr += " and states=" + stateValue + " ";
                }
            }
            if (!string.IsNullOrEmpty(Request.QueryString["mid"]))
            {
                int memberId;
                if (int.TryParse(Request.QueryString["mid"], out memberId))
                {
                    sqlstr += " and memberid=" + memberId + " ";
                }
            }
            sqlstr += " order by ordertime desc";
            return sqlstr;
        }

        private void GridViewBind(string Sqlsort)
        {
            string sqlstr = GetSql();
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sqlstr).Tables[0];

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

            btnFirst.CommandName = "1";
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();
            ddlCurrentPage.Items.Clear();

            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= GridView1.PageCount; i++)
                {
                    ddlCurrentPage.Items.Add(i.ToString());
                }
                ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
            }

        }

        protected void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked == true)
                {
                    if (Request.Form["flag"].ToString() == "1" || Request.Form["flag"].ToString() == "2")
                    {
                        DataTable dt = SQLAccess.GreatDs("select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + GridView1.DataKeys[i].Value).Tables[0];
                        if (dt.Rows.Count > 0 && dt.Rows[0]["scoretype"].ToString() == "0")
                        {
                            SQLAccess.DoSql("Update DB_Member set score1=score1+" + (Convert.ToInt32(dt.Rows[0]["orderscore"]) - Convert.ToInt32(dt.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(dt.Rows[0]["scoreprice"]) + ",score3=score3+" + Convert.ToInt32(dt.Rows[0]["orderscore"]) + " where memberid=" + dt.Rows[0][0].ToString() + "");
                            SQLAccess.DoSql("insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + dt.Rows[0][0].ToString() + ",'订单赠积分：" + dt.Rows[0]["ordercode"].ToString().Replace("'", "''") + "','+" + dt.Rows[0]["orderscore"] + "','赠积分：" + dt.Rows[0]["orderscore"] + "','" + DateTime.Now + "',0)");
                        }
                    }
                    int flag;
                    if (int.TryParse(Request.Form["flag"], out flag))
                    {
                        SQLAccess.DoSql("Update DB_order set states=" + flag + ",scoretype=1 where orderid=" + GridView1.DataKeys[i].Value + "");
                    }
                }
            }
            Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
            Response.End();
        }

        protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked == true)
                {
                    SQLAccess.DoSql("delete from DB_order where orderid=" + GridView1.DataKeys[i].Value);
                    SQLAccess.DoSql("delete from DB_car where orderid=" + GridView1.DataKeys[i].Value);
                }
            }
            Response.Write("<script language=javascript>window.location.href='order.aspx';</script>");
            Response.End();
        }

        protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
        {

            string oid = "0";
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked == true)
                {
                    oid = oid + "," + GridView1.DataKeys[i].Value;
                }
            }
            Response.Write("<script language=javascript>window.location.href='order.aspx';window.open('ordera.aspx?oid=" + oid + "');</script>");
            Response.End();
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            ValidateLoginRule(ERule.Order);
            if (!IsPostBack)
            {
                GridViewBind("");
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }

        protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
        {
            GridViewBind("");
        }
    }
}
