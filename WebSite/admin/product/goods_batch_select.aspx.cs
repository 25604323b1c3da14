/*
 * Lets an admin gather a set of products and sends their ids to one of two batch pages.
 * ImageButton2 fills lbLeft from DB_Shoppro, filtered by the class and brand dropdowns that Bind
 * and the recursive Display fill on first load. The arrow buttons copy items into lbRight or
 * remove them from it. ImageButton1_Click1 builds a comma list of ids, taken either from lbRight
 * or from product codes pasted into cardcodes. It then redirects by script to
 * goods_batch_select_add or goods_batch_select_add02, depending on Radio3 or Radio4. Page_Load
 * sends the top window to the login page when the Adminlogin session is missing.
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
    public partial class goods_batch_select : System.Web.UI.Page
    {
        /// <summary>
        /// When aa is "1", only selected source items are copied; any other value copies all items.
        /// An item is skipped if the target already holds it or another item with the same value,
        /// so repeated clicks add no duplicates. New ListItems are created, so the source list
        /// keeps its items.
        /// </summary>
        private void AddItemFromSourceListBox(ListBox sourceBox, ListBox targetBox,string aa)
        {
            if (aa.ToString()=="1")
            {
                foreach (ListItem listItemToAdd in sourceBox.Items)
                {
                    if (listItemToAdd.Selected && !targetBox.Items.Contains(listItemToAdd) && targetBox.Items.FindByValue(listItemToAdd.Value) == null)
                    { targetBox.Items.Add(new ListItem(listItemToAdd.Text, listItemToAdd.Value ?? "")); }
                }

            }
            else
            {
                foreach (ListItem listItemToAdd in sourceBox.Items)
                {
                    if (!targetBox.Items.Contains(listItemToAdd) && targetBox.Items.FindByValue(listItemToAdd.Value) == null)
                    { targetBox.Items.Add(new ListItem(listItemToAdd.Text, listItemToAdd.Value ?? "")); }
                }
            }

        }
        private void Bind()
        {
            string sql = "select * from DB_Pinpai where visible=1 and languages=" + info.languages("") + " order by pinpaiorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    propinpai.Items.Add(new ListItem(dr["pinpainame"].ToString(), dr["pinpaiid"].ToString()));
                }
            }
        }
        protected void btnToAllLeft_Click(object sender, EventArgs e)
        { RemoveSelectedItemAll(lbRight); }

        protected void btnToAllRight_Click(object sender, EventArgs e)
        {
            // An empty flag selects the copy-all branch; btnToRight passes "1" to copy only the
            // selection.
            string isselected = "";
            if (lbLeft.Items.Count > 0)
            { AddItemFromSourceListBox(lbLeft, lbRight,isselected); }
        }

        protected void btnToLeft_Click(object sender, EventArgs e)
        {
            if (lbRight.SelectedItem != null)
            { RemoveSelectedItem(lbRight); }
        }

        protected void btnToRight_Click(object sender, EventArgs e)
        {
            string isselected = "1";
            if (lbLeft.SelectedItem != null)
            { AddItemFromSourceListBox(lbLeft, lbRight,isselected); }
        }
        private void Display(string parentid, string space)
        {
            // The walk is depth-first with a "|-" prefix added per level, like the category tree
            // elsewhere. parentid links must form a tree, or the recursion never ends.
            string sql = "Select * From DB_Productclass Where parentid =" + parentid + " and languages="+info.languages("")+" Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString() ?? ""));
                    Display(dr["classid"].ToString(), "|-" + space);
                }
            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            
        }
        protected void ImageButton1_Click1(object sender, ImageClickEventArgs e)
        {
            // ids starts as "0", so the list is never empty. With lbRight holding values 5 and 9
            // it becomes "0,5,9"; with nothing chosen it stays "0".
            string ids = "0";
            if (Radio1.Checked)
            {
                for (int i = 0; i < lbRight.Items.Count; i++)
                { ids = ids + "," + lbRight.Items[i].Value; }
            }
            else if (Radio2.Checked)
            {
                // Through turn, one code per line becomes a quoted list. For example, "A1\r\nB2"
                // becomes A1','B2, which the surrounding quotes turn into in ('A1','B2').
                string sql = "Select * From DB_shoppro Where procode in ('" + turn(re.replace(cardcodes.Text)) + "')";
                DataTable dt = new DataTable();
                dt = SQLAccess.GreatDs(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    { ids = ids + "," + dr["proid"].ToString(); }
                }
            }
            // If neither Radio3 nor Radio4 is checked, no redirect happens and the built ids are
            // dropped.
            if (Radio3.Checked)
            {
                Response.Write("<script language='javascript'>window.location.href='goods_batch_select_add.aspx?pid=" + ids + "';</script>");
                Response.End();
            }
            else if (Radio4.Checked)
            {
                Response.Write("<script language='javascript'>window.location.href='goods_batch_select_add02.aspx?pid=" + ids + "';</script>");
                Response.End();
            }
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            string toisselect = "0";
            string sqls = "select * from DB_Shoppro where visible=1 and languages=" + info.languages("") + " ";
            // A filter clause is added only when its dropdown value is not "0"; otherwise every
            // visible product in the current language is listed.
            if (typeid.SelectedValue.ToString() != "0")
            { sqls = sqls + " and typeid=" + typeid.SelectedValue.ToString(); }
            if (propinpai.SelectedValue.ToString() != "0")
            { sqls = sqls + " and propinpai=" + propinpai.SelectedValue.ToString(); }
            DataTable dts = new DataTable();
            dts = SQLAccess.GreatDs(sqls).Tables[0];
            if (dts.Rows.Count > 0)
            {
                // A product is added only if its proid is not already in lbLeft. lbLeft is never
                // cleared here, so repeated searches pile up results without duplicates.
                foreach (DataRow drs in dts.Rows)
                {
                    toisselect = "0";
                    for (int i = 0; i < lbLeft.Items.Count; i++)
                    {
                        if (drs["proid"].ToString() == lbLeft.Items[i].Value.ToString())
                        {
                            toisselect = "1";
                            break;
                        }
                    }
                    if (toisselect.ToString() == "0")
                    { lbLeft.Items.Add(new ListItem(drs["proname"].ToString(), drs["proid"].ToString())); }
                }
            }

        }
        

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.End stops the request, so without the session no binding or click handler
            // runs.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                Bind();
                Display("0", "|--");
            }
        }
        private void RemoveSelectedItem(ListBox listControl)
        {
            // Removing at SelectedIndex repeatedly handles multi-selection. After each removal,
            // SelectedIndex moves to the next remaining selected item, until it reaches -1.
            while (listControl.SelectedIndex != -1)
            {
                listControl.Items.RemoveAt(listControl.SelectedIndex);
            }
        }
        private void RemoveSelectedItemAll(ListBox listControl)
        {
            if (listControl.Items.Count > 0)
            { listControl.Items.Clear(); }
        }
        public string turn(string str)
        {
            // \r is dropped and each \n becomes ',' so both line-ending styles give the same list.
            // A trailing newline adds an empty code: "A1\n" becomes A1','.
            str = str.Replace("\r", "").Replace("\n", "','");
          
            return str;
        }
    }
}
