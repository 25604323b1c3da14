/*
 * Renders the admin product-category tree as nested HTML tables in Label1, applies row actions
 * passed in the query string, and saves the sort orders that were edited in bulk. On the first
 * GET, Page_Load writes a header row and calls Display on the root level. Display adds each
 * category's row and recurses into the categories that have children. When an action and cid are
 * present, Display runs the matching update or delete and then redirects back to the bare page.
 * The image button posts the checked ids together with their order_ inputs to ImageButton1_Click,
 * which stores the new orders.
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
namespace WebSite.admin.product
{
    public partial class category : BaseAdmin
    {
        /// <summary>
        /// Appends one table per child of parentid for the current language, ordered by classorder.
        /// space is the indent shown before each name, and it grows by two non-breaking spaces on
        /// each level.
        /// </summary>
        private void Display(string parentid, string space)
        {
            string sql = "Select * From DB_Productclass Where parentid =" + parentid + " and languages="+info.languages("")+" Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A row whose Amount is not "0" gets a link that shows or hides its child
                    // block, plus a recursive call for that block. Any other row is rendered flat,
                    // with its name linking to the edit page.
                    if (dr["Amount"].ToString() != "0")
                    {
                        Label1.Text = Label1.Text + "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + dr["classid"].ToString() + " /></td><td align=left height=22 width=30%>" + space + "<a href='javascript:open_menu(tr_" + dr["classid"].ToString() + ");'>";
                        Label1.Text = Label1.Text + dr["classname"].ToString();
                        Label1.Text = Label1.Text + "</a></td>";
                        // The image link sends the opposite state: yess for a visible row and noo
                        // for a hidden one. The action handler below turns those into visible=0
                        // and visible=1.
                        if (dr["visible"].ToString() == "True")
                        { Label1.Text = Label1.Text + "<td width='10%'><a href='category.aspx?action=yess&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>"; }
                        else
                        { Label1.Text = Label1.Text + "<td width='10%'><a href='category.aspx?action=noo&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>"; }
                        // Each input is named order_ plus the classid, and ImageButton1_Click
                        // reads it back under that name for the checked ids.
                        Label1.Text = Label1.Text + "<td width=12%><input id='Text1' type='text' name='order_" + dr["classid"].ToString() + "' size='3' value='" + dr["classorder"].ToString() + "' /></td>";
                        Label1.Text = Label1.Text + "<td width=20%><a href='category_add.aspx?cid=" + dr["classid"].ToString() + "'>编辑</a>";
                        Label1.Text = Label1.Text + " | <a href='goods_add06.aspx?pid=" + dr["classid"].ToString() + "'> <font color=#ff0000>品牌编辑</font></a>";
                        Label1.Text = Label1.Text + " | <a href='category.aspx?action=del&amp;cid=" + dr["classid"].ToString() + "'>移除</a>";
                        // The tr id matches the tr_ argument passed to open_menu, so the toggle
                        // link controls this wrapper, which holds the whole subtree.
                        Label1.Text = Label1.Text + "</td></tr></table><table  width='100%' border='0' cellpadding='0' cellspacing='0'><tr id='tr_" + dr["classid"].ToString() + "' style='display:; '><td>";

                        // Recursing here puts the children's markup inside the wrapper cell that
                        // was opened above and is closed on the next line.
                        Display(dr["classid"].ToString(), "&nbsp;&nbsp;" + space);
                        Label1.Text = Label1.Text + "</td></tr></table>";
                    }
                    else
                    {
                        Label1.Text = Label1.Text + "<table width='100%' border='0' cellpadding='0' cellspacing='0'><tr><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value=" + dr["classid"].ToString() + " /></td><td align=left height=22 width=30%>" + space + "";
                        Label1.Text = Label1.Text + "<a href='category_add.aspx?cid=" + dr["classid"].ToString() + "'>" + dr["classname"].ToString() + "</a>";
                        if (dr["visible"].ToString() == "True")
                        { Label1.Text = Label1.Text + "<td width='10%'><a href='category.aspx?action=yess&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/yes.gif' border='0' /></a></td>"; }
                        else
                        { Label1.Text = Label1.Text + "<td width='10%'><a href='category.aspx?action=noo&amp;cid=" + dr["classid"].ToString() + "'><img src='../images/no.gif' border='0' /></a></td>"; }
                        Label1.Text = Label1.Text + "<td width=12%><input id='Text1' type='text' name='order_" + dr["classid"].ToString() + "' size='3' value='" + dr["classorder"].ToString() + "' /></td>";
                        Label1.Text = Label1.Text + "<td width=20%><a href='category_add.aspx?cid=" + dr["classid"].ToString() + "'>编辑</a>";
                        Label1.Text = Label1.Text + " | <a href='goods_add06.aspx?pid=" + dr["classid"].ToString() + "'> <font color=#ff0000>品牌编辑</font></a>";
                        Label1.Text = Label1.Text + " | <a href='category.aspx?action=del&amp;cid=" + dr["classid"].ToString() + "'>移除</a>";
                        Label1.Text = Label1.Text + "</td></tr></table>";
                    }
                }
            }
            // This check runs at the end of every Display call, including the recursive ones, so
            // the first call to finish performs the action. Response.End then stops the rest of
            // the rendering.
            if (Request.QueryString["action"] != null && Request.QueryString["cid"] != null)
            {
                string cid = "0";
                // The list starts with "0", so the IN clause below is never empty. Whatever the
                // call returns is placed directly after that 0. A cid that is not numeric makes
                // Convert.ToInt32 throw before any SQL runs.
                cid = cid + re.returntype("", Convert.ToInt32(Request.QueryString["cid"]).ToString(), info.languages(""));
                if (Request.QueryString["action"].ToString() == "del")
                {
                    // The categories, the products whose typeid is in the list, and the DB_Propei
                    // rows whose proid is in the list are all deleted with the same id list.
                    SQLAccess.DoSql("delete From DB_Productclass Where classid in (" + cid + ")");
                    SQLAccess.DoSql("delete From DB_Product Where typeid in (" + cid + ")");
                    SQLAccess.DoSql("delete From DB_Propei Where proid in (" + cid + ")");
                }
                // The yes and no actions change ishead, not visible. The links built above send
                // only del, yess and noo.
                if (Request.QueryString["action"].ToString() == "yes")
                {
                    SQLAccess.DoSql("update  DB_Productclass set ishead=0 Where classid=" + Convert.ToInt32(Request.QueryString["cid"]).ToString());
                }
                if (Request.QueryString["action"].ToString() == "no")
                {
                    SQLAccess.DoSql("update  DB_Productclass set ishead=1 Where classid=" + Convert.ToInt32(Request.QueryString["cid"]).ToString());
                }
                if (Request.QueryString["action"].ToString() == "yess")
                {
                    SQLAccess.DoSql("update  DB_Productclass set visible=0 Where classid=" + Convert.ToInt32(Request.QueryString["cid"]).ToString());
                }
                if (Request.QueryString["action"].ToString() == "noo")
                {
                    SQLAccess.DoSql("update  DB_Productclass set visible=1 Where classid=" + Convert.ToInt32(Request.QueryString["cid"]).ToString());
                }
                // Redirecting to the bare URL drops the action from the query string, so a refresh
                // does not run it again.
                Response.Write("<script language=javascript>window.location.href='category.aspx';</script>");
                Response.End();
            }
        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // The checkboxes share the name chk, so the posted value is their checked values
            // joined by commas, for example "0,12,15" when the header box is also ticked.
            string id = Request.Form["chk"];
            string order;
            if (id.ToString() != "")
            {
                string[] uid = id.Split(',');
                for (int i = 0; i <= uid.Length - 1; i++)
                {
                    // The header select-all box posts the value 0, and this check skips it. For
                    // "0,12,15", only classid 12 and 15 are updated.
                    if (uid[i].ToString() != "0")
                    {
                        order = Request.Form["order_" + uid[i]];
                        // A missing order_ field gives a null string, which Convert.ToInt32 turns
                        // into 0. An empty or non-numeric value throws instead.
                        SQLAccess.DoSql("update DB_Productclass set classorder=" + Convert.ToInt32(order) + " Where classid =" + Convert.ToInt32(uid[i]));
                    }
                }
                Response.Write("<script language=javascript>alert('更新成功!');window.location.href='category.aspx';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The button's client click returns the result of CheckSelect, so a false result
            // cancels the postback.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(chk);";
            // The permission check runs on every load, before anything is rendered and before the
            // click handler runs.
            ValidateLoginRule(ERule.Product_Class_Look);
            if (!IsPostBack)
            {
                // This header checkbox also has the name chk and the value 0. Its onClick passes
                // the chk group to SelectCheckBox.
                Label1.Text = Label1.Text + "<table width='100%' border='1' cellpadding='0' cellspacing='0' bordercolor='#E2E7EB'><tr class='title01' bgcolor='#E2E7EB'><td width=5%><input id='Checkbox1' type='checkbox' name='chk' value='0' onClick='SelectCheckBox(chk,this)' /></td><td width=30%>";
                Label1.Text = Label1.Text + "分类名称";
                Label1.Text = Label1.Text + "</td><td width=10%>是否显示</td><td width=12%>排序</td><td width=20%>操作</td></tr></table>";
                // Rendering starts at parentid 0 with the prefix "|--", so a second-level row is
                // shown as "&nbsp;&nbsp;|--" followed by the name.
                Display("0", "|--");
            }
        }
    }
}
