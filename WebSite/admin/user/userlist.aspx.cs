/*
 * Lists administrator accounts from DB_Adminlogin in a paged grid and deletes them, either one at
 * a time through an action=del&uid= query string or in batch through row checkboxes. Page_Load
 * checks the role-management rule and binds only on the first request. bind runs any pending
 * single delete before reloading the whole table, and paging calls bind again. Row binding hides
 * the checkbox for rows flagged 1 and wires the header checkbox to a client-side SelectAll
 * function.
 */
#region Using 
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Model;
using Gift.DAL;
#endregion
namespace WebSite.admin.user
{
    public partial class userlist : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.GridView GridView1;

        #region PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, before anything is bound or deleted.
            ValidateLoginRule(Gift.Model.ENUM.ERule.系统角色管理);
            if (!IsPostBack)
            {
                bind();
                
            }
        }
        #endregion
        #region 绑定
        private void bind()
        {
                 string sql;
           // The delete runs only when uid parses as an integer; any other value goes straight to
           // reloading the list.
           if (Request.QueryString["action"] == "del")
           {
               int uid;
               if (int.TryParse(Request.QueryString["uid"], out uid))
               {
                   sql = "delete from DB_Adminlogin where Adminid = " + uid;
                   SQLAccess.DoSql(sql);
               }
           }

           string sql2 = "select * from DB_Adminlogin";
           GridView1.DataSource = SQLAccess.GreatDs(sql2);
           GridView1.DataBind();
         
        }
        #endregion 
        #region 批量删除
        /// <summary>
        ///  批量删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // DataKeys[i] lines up with Rows[i] because both index the rows of the page being
            // shown, so only checked rows on that page are deleted.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (cb.Checked == true)
                {
                    SQLAccess.DoSql("DELETE FROM DB_Adminlogin where AdminId=" + GridView1.DataKeys[i].Value);
                }
            }
            // Response.End stops the page after the alert script, and the redirect reloads the
            // list from scratch instead of rebinding here.
            Response.Write("<script language=javascript>alert('删除成功!');window.location.href='userlist.aspx';</script>");
            Response.End();
        }
        #endregion 
        #region 翻页
        protected void GridView1_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            //把重新设置过的页索引值传入控件
            GridView1.PageIndex = e.NewPageIndex;
            // bind reloads the whole table, and the grid then shows the slice for the new
            // PageIndex.
            bind();
        }
        #endregion  
        #region 分配权限事件
        /// <summary>
        /// //分配权限事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and data rows both carry CheckBox1 and labelt; other row types are skipped,
            // as are rows missing either control.
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox ch1 = new CheckBox();
                ch1 = (CheckBox)e.Row.FindControl("CheckBox1");
                Label lbl = (Label)e.Row.FindControl("labelt");

                if (ch1 != null && lbl != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // A row whose labelt shows 1 loses its checkbox, so it cannot be ticked
                        // for batch deletion.
                        if (lbl.Text.ToString() == "1")
                        {
                            ch1.Visible = false;
                        }
                        // Mouseout restores whatever inline background color the row had when
                        // bound.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            ch1.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty handler still counts as handling the event, so a Delete command does not make
        /// the GridView throw; no row is removed here.
        /// </summary>
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            ;
        }
        #endregion  
}
}
