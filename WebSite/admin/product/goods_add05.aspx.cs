/*
 * Lets an admin link the product named by the pid query value to other products, with the links
 * stored as rows in DB_Proxian. On the first request, upbind loads the saved links into lbRight,
 * Display fills the category dropdown, and Bind fills the brand dropdown. ImageButton2 searches
 * DB_Shoppro and appends hits to lbLeft. The right-moving buttons copy items into lbRight, each
 * tagged with the Radio1 choice. The left-moving buttons delete stored rows at once. ImageButton1
 * rewrites a row for each lbRight item and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Utile;
using CustomList;

namespace WebSite.admin.product
{
    public class goods_add05 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList typeid;
        protected DropDownList propinpai;
        protected HtmlInputText keyname;
        protected ImageButton ImageButton2;
        protected ListBox lbLeft;
        protected RadioButtonList Radio1;
        protected Button btnToAllRight;
        protected Button btnToRight;
        protected Button btnToLeft;
        protected Button btnToAllLeft;
        protected ListBox lbRight;
        protected ImageButton ImageButton1;

        /// <summary>
        /// Returns pid as canonical integer text, or "0" when it is absent or not an integer; for
        /// example "007" gives "7" and "abc" gives "0". It is re-read at each SQL site rather than
        /// cached.
        /// </summary>
        private string QueryPid()
        {
            int pid;
            return int.TryParse(Request.QueryString["pid"], out pid) ? pid.ToString() : "0";
        }

        /// <summary>
        /// Same normalisation for any value, applied to list and dropdown values before they are
        /// concatenated into SQL text.
        /// </summary>
        private static string ToId(string value)
        {
            int id;
            return int.TryParse(value, out id) ? id.ToString() : "0";
        }

        /// <summary>
        /// When aa is "1" only selected source items are copied; any other aa copies every source
        /// item. Each copy's text becomes source text plus "-" plus Radio1's value, which is the
        /// format ImageButton1 later splits.
        /// </summary>
        private void AddItemFromSourceListBox(ListBox sourceBox, ListBox targetBox, string aa)
        {
            string i = "0";

            // Sets i to "1" when the source's SelectedValue (the first selected item's value) is
            // already in the target, and in that case nothing at all is added in either mode.
            foreach (ListItem item2 in targetBox.Items)
            {
                if (sourceBox.SelectedValue == item2.Value.ToString())
                {
                    i = "1";
                    break;
                }
            }
            if (aa.ToString() == "1")
            {
                foreach (ListItem item in sourceBox.Items)
                {
                    if (item.Selected && !targetBox.Items.Contains(item) && (i.ToString() == "0"))
                    {
                        targetBox.Items.Add(new ListItem(item + "-" + Radio1.SelectedValue.ToString() + "", sourceBox.SelectedValue));
                    }
                }
            }
            else
            {
                foreach (ListItem item in sourceBox.Items)
                {
                    if (!targetBox.Items.Contains(item) && (i.ToString() == "0"))
                    {
                        targetBox.Items.Add(new ListItem(item.ToString() + "-" + Radio1.SelectedValue.ToString() + "", item.Value.ToString()));
                    }
                }
            }

        }

        /// <summary>
        /// Appends visible brands for the current language in pinpaiorder, valued by pinpaiid;
        /// ImageButton2 treats a selected value of "0" as no brand filter.
        /// </summary>
        private void Bind()
        {
            string str = "select * from DB_Pinpai where visible=1 and languages=" + info.languages("") + " order by pinpaiorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(str).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    propinpai.Items.Add(new ListItem(dr["pinpainame"].ToString(), dr["pinpaiid"].ToString()));
                }
            }
        }

        /// <summary>
        /// Deletes stored links for every lbRight item at once, without waiting for ImageButton1,
        /// then empties the list.
        /// </summary>
        protected void btnToAllLeft_Click(object sender, EventArgs e)
        {
            foreach (ListItem itm in lbRight.Items)
            {
                string itemId = ToId(itm.Value);
                DataTable dt = SQLAccess.GreatDs("select * from DB_Proxian where proids=" + itemId + " and proid=" + QueryPid() + "").Tables[0];
                // Items with no stored row, such as ones added in this visit and not yet saved,
                // are only dropped from the list.
                if (dt.Rows.Count > 0)
                {
                    // lian "1" marks a two-way link kept as two mirrored rows, so both directions
                    // are deleted; otherwise only the row owned by this product goes.
                    if (dt.Rows[0]["lian"].ToString() == "1")
                    {
                        SQLAccess.DoSql("delete from DB_Proxian where proid=" + itemId + " and  proids=" + QueryPid() + "");
                        SQLAccess.DoSql("delete from DB_Proxian where proids=" + itemId + " and  proid=" + QueryPid() + "");
                    }
                    else
                    {
                        SQLAccess.DoSql("delete from DB_Proxian where proids=" + itemId + " and  proid=" + QueryPid() + "");
                    }
                }
            }
            RemoveSelectedItemAll(lbRight);
        }

        protected void btnToAllRight_Click(object sender, EventArgs e)
        {
            // An empty aa makes AddItemFromSourceListBox copy every lbLeft item, not just the
            // selected ones.
            string aa = ""; ;
            if (lbLeft.Items.Count > 0)
            {
                AddItemFromSourceListBox(lbLeft, lbRight, aa);
            }
        }

        protected void btnToLeft_Click(object sender, EventArgs e)
        {
            if (lbRight.SelectedItem != null)
            {
                // SelectedValue is the first selected item's value, so only that item's rows are
                // looked up and deleted, while RemoveSelectedItem removes every selected item from
                // the list.
                string itemId = ToId(lbRight.SelectedValue.ToString());
                DataTable dt = SQLAccess.GreatDs("select * from DB_Proxian where proids=" + itemId + " and proid=" + QueryPid() + "").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["lian"].ToString() == "1")
                    {
                        SQLAccess.DoSql("delete from DB_Proxian where proid=" + itemId + " and  proids=" + QueryPid() + "");
                        SQLAccess.DoSql("delete from DB_Proxian where proids=" + itemId + " and  proid=" + QueryPid() + "");
                    }
                    else
                    {
                        SQLAccess.DoSql("delete from DB_Proxian where proids=" + itemId + " and  proid=" + QueryPid() + "");
                    }
                }
                RemoveSelectedItem(lbRight);
            }
        }


        protected void btnToRight_Click(object sender, EventArgs e)
        {
            // "1" restricts the copy to the selected lbLeft items.
            string aa = "1";
            if (lbLeft.SelectedItem != null)
            {
                AddItemFromSourceListBox(lbLeft, lbRight, aa);
            }
        }

        /// <summary>
        /// Depth-first walk of DB_Productclass from parentid, listing each class directly before
        /// its children and widening the prefix per level. For example, a root shows as "|--A" and
        /// its child as "|-|--B". It runs one query per node.
        /// </summary>
        private void Display(string parentid, string space)
        {
            string s = "Select * From DB_Productclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(s).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString() + ""));
                    Display(dr["classid"].ToString(), "|-" + space);
                }
            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

            // Saving needs a pid; without one the click does nothing.
            if (Request.QueryString["pid"] != null)
            {
                for (int i = 0; i < lbRight.Items.Count; i++)
                {
                    // dw[0] is the product name and dw[1] is the tag after the dash, as built by
                    // upbind or AddItemFromSourceListBox.
                    string[] dw = lbRight.Items[i].Text.ToString().Split('-');
                    string itemId = ToId(lbRight.Items[i].Value.ToString());
                    string str;
                    // Finds an existing link in either direction so the row can be replaced with
                    // the tag now shown.
                    str = "Select * From DB_Proxian Where ((proid =" + QueryPid() + " and proids=" + itemId + ") or (proid =" + itemId + " and proids=" + QueryPid() + "))";
                    DataTable dt=new DataTable();
                    dt=SQLAccess.GreatDs(str).Tables[0];
                    if (dt.Rows.Count>0)
                    {
                        SQLAccess.DoSql("delete from DB_Proxian where proxianid="+dt.Rows [0]["proxianid"].ToString ()+"");
                    }
                    // Doubles single quotes so the name fits inside a quoted SQL literal.
                    string proname = dw[0].ToString().Replace("'", "''");
                    // Compares with the tag that upbind gives lian=1 rows; that tag produces a
                    // mirrored pair with lian=1, and any other tag produces one row with lian=0.
                    if (dw[1].ToString().Trim() == "[双向关联]")
                    {
                        SQLAccess.DoSql("insert into DB_Proxian (proid,proids,pronames,lian) values (" + QueryPid() + "," + itemId + ",'" + proname + "',1)");
                        SQLAccess.DoSql("insert into DB_Proxian (proid,proids,pronames,lian) values (" + itemId + "," + QueryPid() + ",'" + proname + "',1)");
                    }
                    else
                    {
                        SQLAccess.DoSql("insert into DB_Proxian (proid,proids,pronames,lian) values (" + QueryPid() + "," + itemId + ",'" + proname + "',0)");

                    }
                }
                // The client-side redirect reloads the page with the same pid so upbind shows the
                // stored state, and Response.End stops any further page processing.
                Response.Write("<script language='javascript'>window.location.href='goods_add05.aspx?pid=" + QueryPid() + "';</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Builds the search from the current language's visible products, excluding the current
        /// product, with optional category, brand and keyword filters. The keyword is matched
        /// against proname or procode.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            string aa = "0";
            string str = "select * from DB_Shoppro where visible=1 and languages=" + info.languages("") + " ";
            if (Request.QueryString["pid"] != null)
            {
                str += " and proid<>" + QueryPid() + "";
            }
            // "0" in either dropdown means no filter on that column.
            if (typeid.SelectedValue.ToString() != "0")
            {
                str += " and typeid=" + ToId(typeid.SelectedValue.ToString()) + "";
            }
            if (propinpai.SelectedValue.ToString() != "0")
            {
                str += " and propinpai=" + ToId(propinpai.SelectedValue.ToString()) + "";

            }
            if (re.replace(keyname.Value.ToString()) != "")
            {
                str += " and (proname like '%" + re.replace(keyname.Value.ToString()) + "%' or procode like '%" + re.replace(keyname.Value.ToString()) + "%')";
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(str).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow drr in dt.Rows)
                {
                    // aa is reset per row and flags a proid already in lbLeft, so repeated
                    // searches add to the list without duplicates.
                    aa = "0";
                    for (int i = 0; i < lbLeft.Items.Count; i++)
                    {
                        if (drr["proid"].ToString() == lbLeft.Items[i].Value.ToString())
                        {
                            aa = "1";
                            break;
                        }
                    }
                    if (aa.ToString() == "0")
                    {
                        lbLeft.Items.Add(new ListItem(drr["proname"].ToString(), drr["proid"].ToString()));
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session the top window is sent to the login page, and Response.End
            // stops the rest of the request.
            if (Session["Adminlogin"] == null)//登陆验证
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // The browser runs clicka() first and posts back only if it returns true.
            ImageButton1.Attributes["onclick"] = "return clicka();";

            if (!IsPostBack)
            {
                // upbind runs only on the first request, so later postbacks keep lbRight as edited
                // in view state.
                if (Request.QueryString["pid"] != null)
                {
                    upbind();
                }
                Display("0", "|--");
                Bind();
            }
        }
        /// <summary>
        /// Removes the items one at a time while anything is still selected; SelectedIndex is read
        /// again after each RemoveAt because the indexes shift.
        /// </summary>
        private void RemoveSelectedItem(ListBox listControl)
        {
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
        /// <summary>
        /// Lists each row where this product is proid, with the text set to the stored name plus a
        /// tag chosen by lian, and the value set to the linked product id (proids).
        /// </summary>
        private void upbind()
        {
            string str = "select * from DB_Proxian where proid=" + QueryPid() + "";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(str).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["lian"].ToString() == "1")
                    {
                        lbRight.Items.Add(new ListItem(dr["pronames"].ToString() + "-[双向关联]", dr["proids"].ToString()));
                    }
                    else
                    {
                        lbRight.Items.Add(new ListItem(dr["pronames"].ToString() + "-[单向关联]", dr["proids"].ToString()));
                    }
                }
            }
        }
    }
}
