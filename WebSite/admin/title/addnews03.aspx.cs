/*
 * Edits which products are linked to one news item through DB_Pronew, using two list boxes: lbLeft
 * holds search results and lbRight holds the chosen products. On the first GET, after a session
 * check, upbind loads the existing links for the nid query value into lbRight, and Display fills
 * the typeid dropdown with the product class tree. ImageButton2_Click appends search hits to
 * lbLeft, and the arrow buttons move selections between the boxes. ImageButton1_Click then
 * replaces the saved links with the current contents of lbRight and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.title
{
    public partial class addnews03 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an Adminlogin session, the top window is sent to the login page and
            // Response.End stops the rest of the page.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();             
            }

            this.ImageButton1.Attributes["onclick"] = "return clicka();";  
            if (!IsPostBack)
            {
                // Links are loaded before the class tree; with no nid, lbRight starts empty.
                if (Request.QueryString["nid"] != null)
                {
                    upbind();
                }
                Display("0", "|--");
            }
        }
        #region 产品树相关事件
        protected void btnToAllLeft_Click(object sender, EventArgs e)
        {
            // Despite the handler name, this removes only the first selected item of lbRight.
            RemoveSelectedItemAll(lbRight); 
        }

        protected void btnToAllRight_Click(object sender, EventArgs e)
        {
            if (lbLeft.SelectedItem != null)
            {
                // This handler behaves the same as btnToRight_Click.
                AddItemFromSourceListBox(lbLeft, lbRight); 
            }
        }

        protected void btnToLeft_Click(object sender, EventArgs e)
        {
            if (lbRight.SelectedItem != null)
            {
                RemoveSelectedItem(lbRight);
            }
        }

        protected void btnToRight_Click(object sender, EventArgs e)
        {
            if (lbLeft.SelectedItem != null)
            {
                AddItemFromSourceListBox(lbLeft, lbRight);
            }
        }

        #endregion 产品树相关事件
        #region 产品树内部函数
        private void RemoveSelectedItemAll(ListBox listControl)
        {
            if (listControl.SelectedItem != null)
            {
                listControl.Items.Remove(listControl.SelectedItem);
            }
        }

        private void RemoveSelectedItem(ListBox listControl)
        {
            // SelectedIndex gives the first selected index and returns -1 once none is left, so
            // the loop removes every selected item.
            while (listControl.SelectedIndex != -1)
            {
                listControl.Items.RemoveAt(listControl.SelectedIndex);
            }
        }
        private void AddItemFromSourceListBox(ListBox sourceBox, ListBox targetBox)
        {
            // there becomes 1 when the source box's first selected value is already in the target;
            // in that case nothing is copied, not even the other selected items.
            string there = "0";
            foreach (ListItem targetItem in targetBox.Items)
            {
                if (sourceBox.SelectedValue.ToString() == targetItem.Value.ToString())
                {
                    there = "1";
                    break;
                }
            }
            foreach (ListItem item in sourceBox.Items)
            {
                // Example: the left box has A(1) and B(2) selected, and the right box holds B(2).
                // The first selected value, 1, is not in the right box, so A is copied and B is
                // skipped by Contains. If the right box held A instead, neither item would be
                // copied.
                if (item.Selected && !targetBox.Items.Contains(item) && there.ToString() == "0")
                {
                    targetBox.Items.Add(new ListItem(item.Text,item.Value.ToString()));
                }
            }
        }
        #endregion 产品树内部函数

        #region 上传处理
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)//添加产品联系
        {
            int nid;
            if (int.TryParse(Request.QueryString["nid"], out nid))
            {
                // All existing links for the news item are deleted first, so afterwards the rows
                // match lbRight.
                SQLAccess.DoSql("delete from DB_Pronew where newsid=" + nid);
                for (int i = 0; i < lbRight.Items.Count; i++)
                {
                    // Because of the earlier delete, this lookup finds only a row inserted earlier
                    // in this loop, which happens when lbRight lists the same proid twice;
                    // deleting that row keeps one link per product.
                    string sql = "Select * From DB_Pronew Where newsid =" + nid + " and proid="+lbRight.Items[i].Value.ToString();
                    DataTable dt = new DataTable();
                    dt = SQLAccess.GreatDs(sql).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        SQLAccess.DoSql("delete from DB_Pronew where pronewid=" + dt.Rows[0]["pronewid"].ToString());
                    }
                    SQLAccess.DoSql("insert into DB_Pronew (proid,newsid) values (" + lbRight.Items[i].Value.ToString() + "," + nid + ")");

                }
                // The page reloads with the same nid so upbind shows the saved links; a missing or
                // non-numeric nid skips the whole save.
                Response.Write("<script language='javascript'>window.location.href='addnews03.aspx?nid=" + nid + "';</script>");
                Response.End();
            }
        }
        #endregion 上传处理
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            string isthere = "0";
            string sql = "select * from DB_Shoppro where visible=1 and languages=" + info.languages("") + " ";
            // A selected type of 0 adds no type filter.
            if (typeid.SelectedValue.ToString() != "0")
            {
                sql += " and typeid=" + typeid.SelectedValue.ToString();
            }
            // The keyword, passed through re.replace, is matched as a substring of either proname
            // or procode.
            if (re.replace(keyname.Value.ToString()) != "")
            {
                sql += " and (proname like '%"+re.replace(keyname.Value.ToString())+"%' or procode like '%"+re.replace(keyname.Value.ToString())+"%')";
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Results whose proid is already in lbLeft are skipped, and existing items are
                    // kept, so repeated searches add to the list instead of replacing it.
                    isthere = "0";
                    for (int i = 0; i < lbLeft.Items.Count; i++)
                    {
                        if (dr["proid"].ToString() == lbLeft.Items[i].Value.ToString())
                        {
                            isthere = "1";
                            break;
                        }
                    }
                    if(isthere.ToString()=="0")
                    {
                        lbLeft.Items.Add(new ListItem(dr["proname"].ToString(), dr["proid"].ToString()));
                    }                    
                }
            }
        }
        private void Display(string parentid, string space)
        {
            string sql = "Select * From DB_Productclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                        typeid.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString()));
                    // The depth-first order puts each class right after its parent, and the prefix
                    // grows by |- per level: |-- for roots and |-|-- for their children.
                    Display(dr["classid"].ToString(), "|-" + space);
                }

            }

        }
        private void upbind()
        {
            int nid;
            if (!int.TryParse(Request.QueryString["nid"], out nid))
            {
                return;
            }
            string sql = "select * from DB_Pronew where newsid=" + nid;
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string tempsql = "select top 1 * from DB_Shoppro where proid=" + dr["proid"].ToString();
                    DataTable tempdt = new DataTable();
                    tempdt = SQLAccess.GreatDs(tempsql).Tables[0];
                    // A link whose proid has no DB_Shoppro row is not shown. Because
                    // ImageButton1_Click rewrites the links from lbRight only, saving drops such a
                    // link.
                    if (tempdt.Rows.Count > 0)
                    {
                        lbRight.Items.Add(new ListItem(tempdt.Rows[0]["proname"].ToString()??"", dr["proid"].ToString()));
                    }
                }
            }
 
        }


    }
}
