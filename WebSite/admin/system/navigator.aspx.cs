/*
 * Renders the navigation-class tree of DB_Class as nested HTML tables in Label1 and handles the
 * row actions and bulk reordering that those tables post back. On a first request, Page_Load
 * writes a header row and calls Display for the root classes, and Display recurses once per child
 * level. Links in each row carry an action and cid in the query string, and Display applies that
 * action after its row loop, then redirects. Checked rows and their order_<classid> inputs are
 * posted through ImageButton1, and ImageButton1_Click saves the new classorder values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Model.ENUM;

namespace WebSite.admin.system
{
    public partial class navigator : BaseAdmin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Because the handler returns CheckSelect's result, a false return cancels the image
            // button's submit in the browser.
            this.ImageButton1.Attributes["onclick"] = "return CheckSelect(chk);";  
            ValidateLoginRule(ERule.UpdateNavigator);
            // The tree is built and query-string actions are handled only on a first request;
            // postbacks from ImageButton1 go straight to ImageButton1_Click.
            if (!IsPostBack)
            {
                // The header checkbox is named chka rather than chk, so it toggles the row boxes
                // through SelectCheckBox but is not posted with them.
                Label1.Text += "<table width='100%' border='1' cellpadding='0' cellspacing='0' bordercolor='#E2E7EB'><tr class='title01' bgcolor='#E2E7EB'><td width=5%><input id='Checkbox1' type='checkbox' name='chka' value='0' onClick='SelectCheckBox(chk,this)' /></td><td width=30%>";
                Label1.Text += "名称";
                Label1.Text += "</td><td width=10%>是否显示</td><td width=12%>排序</td><td  width=12%>位置</td><td width=20%>操作</td></tr></table>";
                // Root rows get the "|--" prefix, and each deeper level adds two non-breaking
                // spaces in front of it.
                Display("0", "|--");
            }
        }
        /// <summary>
        /// Appends one table per row of the given parent to Label1 and recurses into rows whose
        /// Amount is not "0".
        /// </summary>
        private void Display(string parentid, string space)
        {
            string sql = "";
            // Root rows are limited to the three top/bottom placement values of classpcs, but
            // child rows are taken whatever their placement; both are filtered by language and
            // sorted by classorder.
            if (parentid.ToString() == "0")
            {
                sql = "Select * From DB_Class Where parentid =0 and languages=" + info.languages("") + " and (classpcs='顶部' or classpcs='底部' or classpcs='顶部和底部') Order By classorder";
            }
            else
            {
                sql = "Select * From DB_Class Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                        // A nonzero Amount gives the row a collapsible container that holds its
                        // children.
                        if (dr["Amount"].ToString() != "0")
                        {
                            // The name calls open_menu with tr_<classid>, the id of the container
                            // row written after this row.
                            Label1.Text = Label1.Text + "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + dr["classid"].ToString() + " /></td><td align=left height=22 width=30%>" + space + "<a href='javascript:open_menu(tr_"+dr["classid"].ToString() +");'>" + dr["classname"].ToString() + "</a></td>";
                            if (dr["visible"].ToString() == "True")
                            {

                                // A visible row shows yes.gif linking to action=yess, which sets
                                // visible=0; after the reload, the row shows no.gif linking to
                                // action=noo, which sets visible back to 1.
                                Label1.Text = Label1.Text + "<td width='10%'><a href='navigator.aspx?action=yess&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>";

                            }
                            else
                            {

                                Label1.Text = Label1.Text + "<td width='10%'><a href='navigator.aspx?action=noo&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>";
                            }
                            // ImageButton1_Click reads this order_<classid> field for each checked
                            // row.
                            Label1.Text = Label1.Text + "<td width=12%><input id='Text1' type='text' name='order_" + dr["classid"].ToString() + "' size='3' value='" + dr["classorder"].ToString() + "' /></td>";
                            Label1.Text = Label1.Text + "<td width=12%>" + dr["classpcs"].ToString() + "</td>";
                            Label1.Text = Label1.Text + "<td width=20%><a href='navigatora_edit.aspx?cid=" + dr["classid"].ToString() + "'>编辑</a>";
                            // The remove link is written only when the system column reads False.
                            if (dr["system"].ToString() == "False")
                            {
                                Label1.Text = Label1.Text + "|<a href='navigator.aspx?action=del&amp;cid=" + dr["classid"].ToString() + "'>移除</a>";
                            }
                            Label1.Text = Label1.Text + "</td></tr></table>";
                            Label1.Text = Label1.Text + "<table  width='100%' border='0' cellpadding='0' cellspacing='0'><tr id='tr_" + dr["classid"].ToString() + "' style='display:; '><td>";
                            // For example, a child of a root row is indented as "&nbsp;&nbsp;|--".
                            Display(dr["classid"].ToString(), "&nbsp;&nbsp;" + space);
                            Label1.Text = Label1.Text + "</td></tr></table>";
                        }
                        else
                        {
                            // Rows with Amount "0" get no child container, and their name links to
                            // the edit page instead of toggling a container.
                            Label1.Text = Label1.Text + "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + dr["classid"].ToString() + " /></td><td align=left height=22 width=30%>" + space;
                            Label1.Text = Label1.Text + "<a href='navigatora_edit.aspx?cid=" + dr["classid"].ToString() + "&lan=cn'>" + dr["classname"].ToString() + "</a>";
                            if (dr["visible"].ToString() == "True")
                            {

                                Label1.Text = Label1.Text + "<td width='10%'><a href='navigator.aspx?action=yess&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>";

                            }
                            else
                            {

                                Label1.Text = Label1.Text + "<td width='10%'><a href='navigator.aspx?action=noo&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>";
                            }
                            Label1.Text = Label1.Text + "<td width=12%><input id='Text1' type='text' name='order_" + dr["classid"].ToString() + "' size='3' value='" + dr["classorder"].ToString() + "' /></td>";
                            Label1.Text = Label1.Text + "<td width=12%>" + dr["classpcs"].ToString() + "</td>";
                            Label1.Text = Label1.Text + "<td width=20%><a href='navigatora_edit.aspx?cid=" + dr["classid"].ToString() + "'>编辑</a>";
                            if (dr["system"].ToString() == "False")
                            {
                                Label1.Text = Label1.Text + "|<a href='navigator.aspx?action=del&amp;cid=" + dr["classid"].ToString() + "'>移除</a>";
                            }
                            Label1.Text = Label1.Text + "</td></tr></table>";
                        }

                }

            }
            int cid;
            // Every Display call, recursive ones included, reaches this check. The first one to
            // get here with a valid action and an integer cid runs the action and ends the
            // response, so the partly built label is never rendered.
            if (Request.QueryString["action"] != null && int.TryParse(Request.QueryString["cid"], out cid))
            {
                // Starting the list with "0" keeps the IN clause from being empty even if
                // returnclass adds nothing.
                string sbid = "0";
                sbid += re.returnclass("", cid.ToString());
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete From DB_Class Where classid in (" + sbid + ")");
                }
                // No row on this page links to the yes or no actions that update ishead.
                if (Request.QueryString["action"].ToString() == "yes")
                {
                    SQLAccess.DoSql("update  DB_Class set ishead=0 Where classid=" + cid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "no")
                {
                    SQLAccess.DoSql("update  DB_Class set ishead=1 Where classid=" + cid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "yess")
                {
                    SQLAccess.DoSql("update  DB_Class set visible=0 Where classid=" + cid.ToString());
                }
                if (Request.QueryString["action"].ToString() == "noo")
                {
                    SQLAccess.DoSql("update  DB_Class set visible=1 Where classid=" + cid.ToString());
                }
                // The redirect drops the query string, so a reload does not repeat the action.
                Response.Write("<script language=javascript>window.location.href='navigator.aspx';</script>");
                Response.End();
            }

        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // When several checked boxes share the name chk, ASP.NET returns their values joined
            // by commas, such as "3,7".
            string classid=Request.Form["chk"];
            if (classid.ToString() != "")
            {
                string[] cl = classid.Split(',');
                for (int i = 0; i <= cl.Length- 1;i++)
                {
                    if(cl[i].ToString()!="0")
                    {
                        string corder = Request.Form["order_" + cl[i]];
                        int cid, order;
                        // An id or order that does not parse as an integer skips that row. For
                        // example, order_3=1 and order_7=2 give two updates.
                        if (int.TryParse(cl[i], out cid) && int.TryParse(corder, out order))
                        {
                            SQLAccess.DoSql("update DB_Class set classorder=" + order + " Where classid =" + cid);
                        }
                    }
                }
                // After the updates, an alert is shown and the page reloads without postback
                // state.
                Response.Write("<script language=javascript>alert('更新成功!');window.location.href='navigator.aspx';</script>");
                Response.End();

            }
            
        }
    }
}
