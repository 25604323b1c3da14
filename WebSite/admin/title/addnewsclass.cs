/*
 * Renders the news category tree for the current language as nested HTML tables inside Label1, and
 * applies category actions passed in the query string. Page_Load checks the 栏目添加 rule, writes a
 * header row and starts Display at parent 0. Display lists one level ordered by classorder and
 * recurses under rows whose Amount is not "0". At the end of each Display call it looks for an
 * action/cid pair, applies it and ends the response with a redirect to newsclass.aspx.
 * ImageButton1_Click saves new sort orders from the ticked chk boxes and their order_ inputs.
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

namespace WebSite.admin.title
{
    /// <summary>
    /// Admin page whose markup controls bind to the protected fields below; only Label1 and
    /// ImageButton1 are touched by this code.
    /// </summary>
    public class addnewsclass : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        /// <summary>
        /// Collects all generated header and tree HTML by repeated string appends; nothing in this
        /// class clears it.
        /// </summary>
        protected Label Label1;
        protected HtmlTableRow cn;
        protected HtmlInputText classname;
        protected HtmlTableRow typecn;
        protected DropDownList typeid;
        protected HtmlInputText classorder;
        protected CheckBox CheckBox1;
        protected CheckBox CheckBox2;
        protected HtmlInputText classlink;
        protected HtmlInputText classkey;
        protected HtmlTableRow cnco;
        protected CheckBox CheckBox3;
        protected ImageButton ImageButton1;

        /// <summary>
        /// Appends the rows whose parentid equals parentid and whose languages matches
        /// info.languages(""), each followed by its own children. space is drawn before each name
        /// and grows by two non-breaking spaces per level: root rows show "|--", their children
        /// "&amp;nbsp;&amp;nbsp;|--", grandchildren "&amp;nbsp;&amp;nbsp;&amp;nbsp;&amp;nbsp;|--".
        /// </summary>
        private void Display(string parentid, string space)
        {
            string strsql = "Select * From DB_Newsclass Where parentid =" + parentid + " and languages=" + info.languages("")+ " Order By classorder";
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // A row with Amount other than "0" has its name link call open_menu on row
                    // tr_<classid>, and that row holds the recursive listing. Every other row
                    // takes the else branch, where the name links to the edit page with lan=cn and
                    // no recursion happens.
                    if (dr["Amount"].ToString() != "0")
                    {
                        Label1.Text += "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + dr["classid"].ToString() + " /></td><td align=left height=22 width=42%>" + space + "<a href='javascript:open_menu(tr_" + dr["classid"].ToString() + ");'>";
                        Label1.Text += dr["classname"].ToString();
                        Label1.Text += "</a></td>";
                        // The icon shows current visibility and its link flips it: a visible row
                        // links to action yess, which sets visible=0, and a hidden row links to
                        // noo, which sets visible=1.
                        if (dr["visible"].ToString() == "True")
                        {
                            Label1.Text += "<td width='10%'><a href='newsclass.aspx?action=yess&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>";
                        }
                        else
                        {
                            Label1.Text += "<td width='10%'><a href='newsclass.aspx?action=noo&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>";
                        }
                        // Naming the input order_<classid> lets ImageButton1_Click find the order
                        // typed next to each ticked chk box with the same classid.
                        Label1.Text += "<td width=12%><input id='Text1' type='text' name='order_" + dr["classid"].ToString() + "' size='3' value='" + dr["classorder"].ToString() + "' /></td>";
                        Label1.Text += "<td width=20%><a href='addnewsclass.aspx?cid=" + dr["classid"].ToString() + "'>编辑</a>";
                        // Removal is offered only when system reads "False". The token comes from
                        // newsclass.DelToken, the same session value newsclass.aspx compares
                        // before it deletes.
                        if (dr["system"].ToString() == "False")
                        {
                            Label1.Text += "|<a href='newsclass.aspx?action=del&amp;cid=" + dr["classid"].ToString() + "&amp;token=" + newsclass.DelToken() + "' onclick=\"return confirm('确定移除吗？');\">移除</a>";
                        }
                        Label1.Text += "</td></tr></table>";
                        // The id tr_<classid> matches the open_menu argument above, and the
                        // recursive call writes the children between these opening and closing
                        // tags.
                        Label1.Text += "<table  width='100%' border='0' cellpadding='0' cellspacing='0'><tr id='tr_" + dr["classid"].ToString() + "' style='display:; '><td>";
                        Display(dr["classid"].ToString(), "&nbsp;&nbsp;" + space);
                        Label1.Text += "</td></tr></table>";
                    }
                    else
                    {
                        Label1.Text += "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + dr["classid"].ToString() + " /></td><td align=left height=22 width=42%>" + space;
                        Label1.Text += "<a href='addnewsclass.aspx?cid=" + dr["classid"].ToString() + "&lan=cn'>" + dr["classname"].ToString() + "</a>";
                        if (dr["visible"].ToString() == "True")
                        {
                            Label1.Text += "<td width='10%'><a href='newsclass.aspx?action=yess&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>";
                        }
                        else
                        {
                            Label1.Text += "<td width='10%'><a href='newsclass.aspx?action=noo&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>";
                        }
                        Label1.Text += "<td width=12%><input id='Text1' type='text' name='order_" + dr["classid"].ToString() + "' size='3' value='" + dr["classorder"].ToString() + "' /></td>";
                        Label1.Text += "<td width=20%><a href='addnewsclass.aspx?cid=" + dr["classid"].ToString() + "'>编辑</a>";
                        if (dr["system"].ToString() == "False")
                        {
                            Label1.Text += "|<a href='newsclass.aspx?action=del&amp;cid=" + dr["classid"].ToString() + "&amp;token=" + newsclass.DelToken() + "' onclick=\"return confirm('确定移除吗？');\">移除</a>";
                        }
                        Label1.Text += "</td></tr></table>";
                    }

                }
            }
            // Runs at the end of every Display call, recursive ones included. The first call that
            // reaches it with a valid action ends the response, so the action is applied once per
            // request and the tree HTML built so far is never sent. A cid that does not parse as
            // an integer skips every action.
            int cidValue;
            if (Request.QueryString["action"] != null && Request.QueryString["cid"] != null && int.TryParse(Request.QueryString["cid"].ToString(), out cidValue))
            {
                ValidateLoginRule(ERule.栏目管理);//移除、显示等栏目操作须有栏目管理权限
                // Starting the list with "0" and appending the text from re.returnnewstype keeps
                // the IN clauses below from being empty; del removes every class in the list and
                // every DB_News row whose typeid is in it.
                string classlist = "0";
                classlist += re.returnnewstype("", Request.QueryString["cid"].ToString(), info.languages(""));
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete From DB_Newsclass Where classid in (" + classlist + ")");
                    SQLAccess.DoSql("delete From DB_News Where typeid in (" + classlist + ")");
                }
                if (Request.QueryString["action"].ToString() == "yes")
                {
                    SQLAccess.DoSql("update  DB_Newsclass set ishead=0 Where classid=" + Request.QueryString["cid"].ToString());
                }
                // ishead is set to 1 before the link check. If classlink is empty, the user gets
                // an alert and is sent to the edit page for this cid instead of the list.
                if (Request.QueryString["action"].ToString() == "no")
                {
                    System.Data.DataTable dt2 = SQLAccess.GreatDs("select * from DB_Newsclass where classid=" + Request.QueryString["cid"].ToString()).Tables[0];
                    if (dt2.Rows.Count > 0)
                    {
                        SQLAccess.DoSql("update  DB_Newsclass set ishead=1 Where classid=" + Request.QueryString["cid"].ToString());
                        if (dt2.Rows[0]["classlink"].ToString() == "")
                        {
                            Response.Write("<script language='javascript'>alert('请输入链接地址！');window.location.href='addnewsclass.aspx?cid=" + Request.QueryString["cid"].ToString() + "';</script>");
                            Response.End();
                        }
                    }
                }
                if (Request.QueryString["action"].ToString() == "yess")
                {
                    SQLAccess.DoSql("update  DB_Newsclass set visible=0 Where classid=" + Request.QueryString["cid"].ToString());
                }
                if (Request.QueryString["action"].ToString() == "noo")
                {
                    SQLAccess.DoSql("update  DB_Newsclass set visible=1 Where classid=" + Request.QueryString["cid"].ToString());
                }
                // Any action value, recognised or not, ends here with a client-side redirect to
                // the list page; Response.End stops the rest of the page lifecycle.
                Response.Write("<script language=javascript>window.location.href='newsclass.aspx';</script>");
                Response.End();
            }
        }
        /// <summary>
        /// Boxes sharing the name chk post their values joined by commas, e.g. "5,7". With
        /// order_5="2" and order_7="x", class 5 gets classorder 2 and class 7 is skipped because
        /// "x" does not parse. If nothing is ticked, the method writes nothing and the request
        /// continues normally.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            string value0 = Request.Form["chk"];
            if (!string.IsNullOrEmpty(value0))
            {
                string[] id2 = value0.Split(',');
                for (int i = 0; i <= id2.Length - 1; i++)
                {
                    // Entries equal to "0" are skipped. Both the id and the new order must parse
                    // as integers before the update is built, so only integer values reach the SQL
                    // text.
                    if (id2[i].ToString() != "0")
                    {
                        string neworder = Request.Form["order_" + id2[i]];
                        int orderValue, idValue;
                        if (int.TryParse(neworder, out orderValue) && int.TryParse(id2[i], out idValue))
                        {
                            SQLAccess.DoSql("update DB_Newsclass set classorder=" + orderValue + "  Where classid =" + idValue);
                        }
                    }
                }
                Response.Write("<script language=javascript>alert('更新成功!');window.location.href='newsclass.aspx';</script>");
                Response.End();
            }
        }  
        /// <summary>
        /// The return value of CheckSelect in the browser's onclick decides whether the button
        /// submits. The tree, and with it the action handling inside Display, is built only on
        /// non-postback requests.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ImageButton1.Attributes["onclick"] = "return CheckSelect(chk);";
            ValidateLoginRule(ERule.栏目添加);
            if (!Page.IsPostBack)
            {
                Label1.Text += "<table width='100%' border='1' cellpadding='0' cellspacing='0' bordercolor='#E2E7EB'><tr class='title01' bgcolor='#E2E7EB'><td width=5%><input id='Checkbox1' type='checkbox' name='chka' value='0' onClick='SelectCheckBox(chk,this)' /></td><td width=42%>";
                Label1.Text += "分类名称";
                Label1.Text += "</td><td width=10%>是否显示</td><td width=12%>排序</td><td width=20%>操作</td></tr></table>";
                Display("0", "|--");
            }
        }
    }
}
