/*
 * Renders an admin page that lists DB_Class rows as a nested HTML tree, applies actions on single
 * rows and saves the sort order of several rows at once. Page_Load checks the login rule, writes a
 * header table into Label1 and calls Display from parent id 0. Display appends one table per row
 * to Label1.Text and recurses into rows whose Amount is not 0. Links on each row send action and
 * cid back to this page as a GET request; Display applies the action after listing, redirects by
 * script and ends the response. The save button posts the checked ids and their order inputs to
 * ImageButton1_Click, which updates classorder for each id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.system
{
    public partial class navigatora : BaseAdmin
    {
        /// <summary>
        /// Appends the children of parentid to Label1.Text in classorder. space is the indent
        /// written before each name and grows by two non-breaking spaces per level, so root rows
        /// get "|--" and their children "&amp;nbsp;&amp;nbsp;|--".
        /// </summary>
        private void Display(string parentid,string space)//递归
        {
            string ssql = "";
            // Only the root query filters on classpcs, excluding three placement values; deeper
            // levels list every child in the current language.
            if (parentid.ToString() == "0")
                ssql = "Select * From DB_Class Where parentid =0 and languages=" + WebSite.admin.info.languages("") + " and (classpcs<>'顶部' and classpcs<>'底部' and classpcs<>'顶部和底部') Order By classorder";
            else
                ssql = "Select * From DB_Class Where parentid =" + parentid + " and languages="+WebSite.admin.info.languages("")+"  Order By classorder";

            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(ssql).Tables[0];
            if (dt.Rows.Count > 0)
                foreach (DataRow row in dt.Rows)
                {
                    // An Amount other than "0" marks a row with children. Its name toggles the
                    // nested row tr_{classid} through open_menu, and the recursive call below
                    // renders the children inside that row. Otherwise the name links straight to
                    // the edit page.
                    if (row["Amount"].ToString() != "0")
                    {
                        Label1.Text += "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + row["classid"].ToString() + " /></td><td align=left height=22 width=30%>"+space+"<a href='javascript:open_menu(tr_" + row["classid"].ToString() + ");'>";
                        Label1.Text += row["classname"].ToString() + "</a></td>";

                        // The icon links to the opposite action: a visible row offers yess, which
                        // sets visible=0, and a hidden row offers noo, which sets visible=1.
                        if (row["visible"].ToString() == "True")
                        {
                            Label1.Text += "<td width='10%'><a href='navigatora.aspx?action=yess&amp;cid=" + row["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>";
                        }
                        else
                        {
                            Label1.Text += "<td width='10%'><a href='navigatora.aspx?action=noo&amp;cid=" + row["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>";
                        }
                        // The input name order_{classid} pairs with the checkbox value, so
                        // ImageButton1_Click can find the new order of each checked row.
                        Label1.Text += "<td width=12%><input id='Text1' type='text' name='order_" + row["classid"].ToString() + "' size='3' value='" + row["classorder"].ToString() + "' /></td>";
                        Label1.Text += "<td width=20%><a href='navigatora_edit.aspx?cid=" + row["classid"].ToString() + "'>编辑</a>";
                        // Rows whose system value is True get no remove link.
                        if (row["system"].ToString() == "False")
                        {
                            Label1.Text += "|<a href='navigatora.aspx?action=del&amp;cid=" + row["classid"].ToString() + "'>移除</a>";
                        } 
                        Label1.Text += "</td></tr></table>";
                        Label1.Text += "<table  width='100%' border='0' cellpadding='0' cellspacing='0'><tr id='tr_" + row["classid"].ToString() + "' style='display:; '><td>";
                        Display(row["classid"].ToString(),"&nbsp;&nbsp;"+space);
                        Label1.Text += "</td></tr></table>";

                        
                    }
                    else
                    {
                        Label1.Text += "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + row["classid"].ToString() + " /></td><td align=left height=22 width=30%>"+space;
                        Label1.Text += "<a href='navigatora_edit.aspx?cid=" + row["classid"].ToString() + "&lan=cn'>";
                        Label1.Text += row["classname"].ToString() + "</a>";

                        if (row["visible"].ToString() == "True")
                        {
                            Label1.Text += "<td width='10%'><a href='navigatora.aspx?action=yess&amp;cid=" + row["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>";
                        }
                        else
                        {
                            Label1.Text += "<td width='10%'><a href='navigatora.aspx?action=noo&amp;cid=" + row["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>";
                        } 
                        Label1.Text += "<td width=12%><input id='Text1' type='text' name='order_" + row["classid"].ToString() + "' size='3' value='" + row["classorder"].ToString() + "' /></td>";
                        Label1.Text += "<td width=20%><a href='navigatora_edit.aspx?cid=" + row["classid"].ToString() + "'>编辑</a>";

                        if (row["system"].ToString() == "False")
                        {
                            Label1.Text += "|<a href='navigatora.aspx?action=del&amp;cid=" + row["classid"].ToString() + "'>移除</a>";
                        }

                        Label1.Text += "</td></tr></table>";
                    }


                }

            // This block runs at the end of every Display call, so the first call to finish its
            // loop handles the action. Response.End then stops the request, and the rest of the
            // tree is never rendered.
            if (Request.QueryString["action"] != null && Request.QueryString["cid"] != null)
            {
                // The delete list starts with 0, and the text returned by returnclass for cid is
                // appended to it; every id in the list is removed in one statement.
                string clistr = "0";

                clistr += WebSite.admin.inc.re.returnclass("", Request.QueryString["cid"].ToString());

                int cid;
                // A cid that is not an integer parses to 0, so the update actions then target
                // classid 0.
                int.TryParse(Request.QueryString["cid"], out cid);

                if (Request.QueryString["action"].ToString() == "del")
                {

                    SQLAccess.DoSql("delete From DB_Class Where classid in (" + clistr + ")");
                }

                if (Request.QueryString["action"].ToString() == "yes")
                {
                    SQLAccess.DoSql("update  DB_Class set ishead=0 Where classid=" + cid);
                }
                if (Request.QueryString["action"].ToString() == "no")
                {
                    SQLAccess.DoSql("update  DB_Class set ishead=1 Where classid=" + cid);
                }

                if (Request.QueryString["action"].ToString() == "yess")
                {
                    SQLAccess.DoSql("update  DB_Class set visible=0 Where classid=" + cid);
                }
                if (Request.QueryString["action"].ToString() == "noo")
                {
                    SQLAccess.DoSql("update  DB_Class set visible=1 Where classid=" + cid);
                }

                // The redirect drops the action query string, so reloading the page does not
                // repeat the change.
                Response.Write("<script language=javascript>window.location.href='navigatora.aspx';</script>");
                Response.End();

            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // Checked boxes that share the name chk arrive as one comma-separated string, for
            // example "5,8"; for id 5 the new order is read from order_5.
            string cliid = Request.Form["chk"];
            if (cliid.ToString() != "")
            {
                string[] ci = cliid.Split(',');
                for (int i = 0; i <= ci.Length - 1; i++)
                {
                    // Entries equal to "0" are skipped. An order value that is missing or not an
                    // integer is stored as 0.
                    if (ci[i].ToString() != "0")
                    {
                        int orderid;
                        int classid;
                        int.TryParse(Request.Form["order_" + ci[i]], out orderid);
                        int.TryParse(ci[i], out classid);
                        SQLAccess.DoSql("update DB_Class set classorder=" + orderid + " Where classid =" + classid);
                    }
                }
                Response.Write("<script language=javascript>alert('更新成功!');window.location.href='navigatora.aspx';</script>");
                Response.End();

            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            
            // CheckSelect runs in the browser first and can cancel the postback by returning
            // false.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(chk);";

            // The rule check runs on every request. Click handlers run after Page_Load, so it
            // comes before both the tree building and any reorder.
            ValidateLoginRule(Gift.Model.ENUM.ERule.首语管理);
            // The tree, and with it the action handling, is built only on requests that are not
            // postbacks, which is why the action links work as plain GET requests.
            if (!IsPostBack)
            {
                // The header checkbox chka calls SelectCheckBox on the chk boxes; it is named
                // chka, so its value 0 is not posted under chk.
                Label1.Text += "<table width='100%' border='1' cellpadding='0' cellspacing='0' bordercolor='#E2E7EB'><tr class='title01' bgcolor='#E2E7EB'><td width=5%><input id='Checkbox1' type='checkbox' name='chka' value='0' onClick='SelectCheckBox(chk,this)' /></td><td width=30%>";
                Label1.Text += "名称";
                Label1.Text += "</td><td width=10%>是否显示</td><td width=12%>排序</td><td width=20%>操作</td></tr></table>";
                Display("0","|--");
            }
        }


    }
}
