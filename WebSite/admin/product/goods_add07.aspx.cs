/*
 * Admin page that links news items to the product whose id is in the "pid" query string. The left
 * list box collects news found by a keyword search, and the right list box holds the news linked
 * to the product, loaded from DB_Pronew on the first request. The move buttons shift items between
 * the boxes: adding to the right only changes the page, while removing from the right deletes the
 * link rows at once. Saving writes one DB_Pronew row for each right-hand item and reloads the page
 * with the same pid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;

namespace WebSite.admin.product
{
    public partial class goods_add07 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session the page emits a script that sends the whole frameset to
            // the login page, and Response.End stops the rest of the request.
            if (this.Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }

            // The button's client click returns whatever clicka() returns, so a false result
            // cancels the postback before ImageButton1_Click runs.
            ImageButton1.Attributes["onclick"] = "return clicka();";
            if (!IsPostBack && Request.QueryString["pid"] != null)
            {
                
                upbind();
            }
        }

        private void upbind()
        {
            // Convert.ToInt64 throws FormatException for a non-numeric pid, so only a number
            // reaches the SQL text.
            string sql = "select * from DB_Pronew where proid=" + Convert.ToInt64(Request.QueryString["pid"]);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string sql1 = "select top 1 * from DB_News where newsid=" + dr["newsid"].ToString();
                    DataTable dt1 = new DataTable();
                    dt1 = SQLAccess.GreatDs(sql1).Tables[0];
                    // Link rows whose newsid has no DB_News row are skipped, so the right box
                    // shows only news that still exists.
                    if (dt1.Rows.Count > 0)
                    {

                        lbRight.Items.Add(new ListItem(dt1.Rows[0]["newsname"].ToString() ?? "", dr["newsid"].ToString()));
                    }
                }
            }
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            // Flag set to "1" when the news id is already in the left box; it is reset for each
            // result row.
            string sqll = "0";
            string sql = "select * from DB_News where visible=1 and languages=" + info.languages("") + " ";
            // The name filter is appended only when re.replace leaves a non-empty keyword.
            if (re.replace(keyname.Value.ToString()) != "")
            {
                sql = sql + " and newsname like '%" + re.replace(keyname.Value.ToString()) + "%' ";
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    sqll = "0";
                    for (int x = 0; x < lbLeft.Items.Count; x++)
                    {
                        if (dr["newsid"].ToString() == lbLeft.Items[x].Value.ToString())
                        {
                            sqll = "1";
                            break;
                        }
                    }
                    // The left box is never cleared, so repeated searches add to the list but
                    // never list the same news id twice.
                    if (sqll.ToString() == "0")
                    {
                        lbLeft.Items.Add(new ListItem(dr["newsname"].ToString(), dr["newsid"].ToString() ));
                    }
                }
            }
        }
        
        /// <summary>
        /// With aa equal to "1" only selected source items are copied, otherwise every source item
        /// is copied. The cha check runs once, on the source's first selected value: if that value
        /// already appears in the target, nothing is copied at all. Example: left holds A(1) and
        /// B(2) with A selected, right holds A(1); cha becomes "1" and B is not added either.
        /// </summary>
        private void AddItemFromSourceListBox(ListBox sourceBox, ListBox targetBox,string aa)
        {
            string cha = "0";
            foreach (ListItem item1 in targetBox.Items)
            {
                if (sourceBox.SelectedValue.ToString() == item1.Value.ToString())
                {
                    cha = "1";
                    break;
                }
            }
            if (aa.ToString() == "1")
            {
                foreach (ListItem item in sourceBox.Items)
                {
                    // Contains uses ListItem equality, which compares both text and value.
                    if (item.Selected && !targetBox.Items.Contains(item) && cha.ToString()=="0")
                    {
                        
                        
                        targetBox.Items.Add(new ListItem(item.Text, item.Value.ToString()));
                    }
                }
            }
            else
            {
                foreach (ListItem item in sourceBox.Items)
                {
                    if (!targetBox.Items.Contains(item) && cha.ToString() == "0")
                    {
                        targetBox.Items.Add(new ListItem(item.Text, item.Value ?? ""));
                    }
                }
            }
        }

        private void RemoveSelectedItem(ListBox listControl)
        {
            // SelectedIndex is read again after each removal, so the loop removes every selected
            // item, not only the first.
            while (listControl.SelectedIndex != -1)
            {
                listControl.Items.RemoveAt(listControl.SelectedIndex);
            }
        }

        private void RemoveSelectedItemAll(ListBox listControl)
        {
            if (listControl.Items.Count > 0)
            {
                listControl.Items.Clear();
            }
        }
        #region 事件
        protected void btnToRight_Click(object sender, EventArgs e)
        {
            string aa = "1";
            if (lbLeft.SelectedItem != null)
            {
                AddItemFromSourceListBox(lbLeft, lbRight,aa);
            }
        }

        protected void btnToLeft_Click(object sender, EventArgs e)
        {
            if (lbRight.SelectedItem != null)
            {
                // The delete uses SelectedValue, which is the first selected item's value, while
                // RemoveSelectedItem then drops every selected item from the box.
                SQLAccess.DoSql("delete from DB_Pronew where newsid=" + lbRight.SelectedValue.ToString() + " and  proid=" + Convert.ToInt64(Request.QueryString["pid"]));
                RemoveSelectedItem(lbRight);
            }
        }

        protected void btnToAllRight_Click(object sender, EventArgs e)
        {
            string aa="";
            if (lbLeft.Items.Count > 0)
            {
                AddItemFromSourceListBox(lbLeft, lbRight,aa);
            }
        }

        protected void btnToAllLeft_Click(object sender, EventArgs e)
        {
            // Each link row is deleted before the box is cleared, because the clear leaves no
            // values to delete by.
            foreach (ListItem item in lbRight.Items)
            {
                SQLAccess.DoSql("delete from DB_Pronew where newsid=" + item.Value + " and  proid=" + Convert.ToInt64(Request.QueryString["pid"]));
            }
            RemoveSelectedItemAll(lbRight);
        }
        #endregion

        /// <summary>
        /// Nothing is saved when pid is missing.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["pid"] != null)
            {
               
                for (int i = 0; i < lbRight.Items.Count; i++)
                {
                    string aa = lbRight.Items[i].Text;
                    string sql1 = "Select * From DB_Pronew Where newsid =" + lbRight.Items[i].Value.ToString() + " and proid=" + Convert.ToInt64(Request.QueryString["pid"]);
                    DataTable dt1 = new DataTable();
                    dt1 = SQLAccess.GreatDs(sql1).Tables[0];
                    // An existing link is deleted by its pronewid before the insert, so saving an
                    // item that is already linked leaves one row for it. If two rows exist, only
                    // the first one found is deleted.
                    if (dt1.Rows.Count > 0)
                    {
                        SQLAccess.DoSql("delete from DB_Pronew where pronewid=" + dt1.Rows[0]["pronewid"].ToString()); 
                    }
                    SQLAccess.DoSql("insert into DB_Pronew (proid,newsid) values ("+Convert.ToInt64(Request.QueryString["pid"])+","+lbRight.Items[i].Value.ToString()+")");
                }
                // The pid is passed through JavaScriptStringEncode before going into the script
                // string, and reloading the page rebuilds the right box from the saved rows.
                Response.Write("<script language='javascript'>window.location.href='goods_add07.aspx?pid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }
        }
    }
}
