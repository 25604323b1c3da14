/*
 * Lets an admin attach shop products to the topic whose id comes from the "tid" query string. On
 * first load the page fills the brand and category filters and lists the products already linked
 * to the topic in lbRight. ImageButton2 searches DB_Shoppro into lbLeft, and the arrow buttons
 * copy items across. Moving items to the right only changes the list until ImageButton1 writes
 * every lbRight item to DB_Topicpro. Moving items to the left deletes their DB_Topicpro rows at
 * once. QueryId turns "tid" into an integer string before it is put into any SQL.
 */
using System;
using System.Data;

namespace WebSite.admin.shop
{
    public class topic_add02 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList typeid;
        protected System.Web.UI.WebControls.DropDownList propinpai;
        protected System.Web.UI.HtmlControls.HtmlInputText keyname;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        /// <summary>
        /// Search results that can be chosen; filled by ImageButton2_Click and never cleared in
        /// this class, so repeated searches add to it.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbLeft;
        protected System.Web.UI.WebControls.Button btnToAllRight;
        protected System.Web.UI.WebControls.Button btnToRight;
        protected System.Web.UI.WebControls.Button btnToLeft;
        protected System.Web.UI.WebControls.Button btnToAllLeft;
        /// <summary>
        /// Products linked to the topic: loaded by upbind, grown by the right-arrow buttons, and
        /// saved by ImageButton1_Click.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbRight;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        /// <summary>
        /// Copies items from sourceBox into targetBox as new ListItem objects. When aa is "1" only
        /// selected items are copied; any other value copies all of them. The source list is left
        /// unchanged.
        /// </summary>
        private void AddItemFromSourceListBox(System.Web.UI.WebControls.ListBox sourceBox, System.Web.UI.WebControls.ListBox targetBox, string aa)
        {
            if (aa.ToString() == "1")
            {
                foreach (System.Web.UI.WebControls.ListItem item in sourceBox.Items)
                {
                    // An item is skipped when the target already holds an equal item or any item
                    // with the same Value, so a product with the same id never appears twice even
                    // if its text differs.
                    if (item.Selected && !targetBox.Items.Contains(item) && targetBox.Items.FindByValue(item.Value) == null)
                    {
                        targetBox.Items.Add(new System.Web.UI.WebControls.ListItem(item.Text, item.Value.ToString()));
                    }
                }
            }
            else
            {
                foreach (System.Web.UI.WebControls.ListItem item in sourceBox.Items)
                {
                    if (!targetBox.Items.Contains(item) && targetBox.Items.FindByValue(item.Value) == null)
                    {
                        targetBox.Items.Add(new System.Web.UI.WebControls.ListItem(item.Text, item.Value));
                    }
                }
            }
        }
        /// <summary>
        /// Appends one brand entry per visible DB_Pinpai row, in pinpaiorder order, after any items
        /// the dropdown already has; the value is pinpaiid, which ImageButton2_Click uses as the
        /// brand filter.
        /// </summary>
        private void Bind()
        {
            string strSql = "select * from DB_Pinpai where visible=1 order by pinpaiorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    propinpai.Items.Add(new System.Web.UI.WebControls.ListItem(dr["pinpainame"].ToString(), dr["pinpaiid"].ToString()));
                }
            }
        }
        /// <summary>
        /// Unlinks every product in lbRight from the topic and then empties the list. Items that
        /// were moved right but never saved have no row, so their delete affects nothing.
        /// </summary>
        protected void btnToAllLeft_Click(object sender, EventArgs e)
        {
            foreach (System.Web.UI.WebControls.ListItem item in lbRight.Items)
            {
                SQLAccess.DoSql("delete from DB_Topicpro where proid=" + item.Value + " and  topicid=" + QueryId("tid"));
            }
            RemoveSelectedItemAll(lbRight);
        }
        /// <summary>
        /// The empty flag makes AddItemFromSourceListBox copy every search result, not only the
        /// selected ones; nothing is stored until ImageButton1 is clicked.
        /// </summary>
        protected void btnToAllRight_Click(object sender, EventArgs e)
        {
            string tf = "";
            if (lbLeft.Items.Count > 0)
            {
                AddItemFromSourceListBox(lbLeft, lbRight, tf);
            }
        }
        protected void btnToLeft_Click(object sender, EventArgs e)
        {
            if (lbRight.SelectedItem != null)
            {
                // The link is deleted in the database straight away, unlike moving right; only the
                // first selected value is deleted, while RemoveSelectedItem takes all selected
                // items out of the list.
                SQLAccess.DoSql("delete from DB_Topicpro where proid=" + lbRight.SelectedValue.ToString() + " and  topicid =" + QueryId("tid"));
                RemoveSelectedItem(lbRight);
            }
        }
        protected void btnToRight_Click(object sender, EventArgs e)
        {
            string tf = "1";
            if (lbLeft.SelectedItem != null)
            {
                AddItemFromSourceListBox(lbLeft, lbRight, tf);
            }
        }
        /// <summary>
        /// Recursively adds the category tree below parentid in depth-first order, each child right
        /// under its parent. The prefix grows by "|-" per level: from Page_Load, top-level names
        /// get "|--", their children "|-|--", grandchildren "|-|-|--".
        /// </summary>
        private void Display(string parentid, string space)
        {
            string strSql = "Select * From DB_Productclass Where parentid =" + parentid + " and classname<>'' Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new System.Web.UI.WebControls.ListItem(space + dr["classname"].ToString(), dr["classid"].ToString()));
                    Display(dr["classid"].ToString(), "|-" + space);
                }
            }
        }
        /// <summary>
        /// Saves lbRight as the topic's product list; it does nothing without a "tid" in the query
        /// string.
        /// </summary>
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Request.QueryString["tid"] != null)
            {
                int i = 0;
                while (i < lbRight.Items.Count)
                {
                    string strSql = "Select * From DB_Topicpro Where topicid =" + QueryId("tid") + " and proid=" + lbRight.Items[i].Value.ToString();
                    DataTable dt = new DataTable();
                    dt = SQLAccess.GreatDs(strSql).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // Removing the first existing link row before inserting keeps a product
                        // that was already saved at one row instead of adding a second one on each
                        // save.
                        SQLAccess.DoSql("delete from DB_Topicpro where topicproid=" + dt.Rows[0]["topicproid"].ToString());
                    }
                    SQLAccess.DoSql("insert into DB_Topicpro (topicid,proid) values (" + QueryId("tid") + "," + lbRight.Items[i].Value.ToString() + ")");
                    i++;
                }
                // Reloads the page through script with the same tid. Because the reload is not a
                // postback, upbind rebuilds lbRight from the stored rows.
                Response.Write("<script language='javascript'>window.location.href='topic_add02.aspx?tid=" + QueryId("tid") + "';</script>");
                Response.End();
            }
        }
        /// <summary>
        /// Builds a product search from the chosen category, brand and keyword, skipping any filter
        /// whose value is "0" or empty. It appends matches to lbLeft without removing earlier
        /// results.
        /// </summary>
        protected void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string tf = "0";
            string strSql = "select * from DB_Shoppro where visible=1 ";
            if (typeid.SelectedValue.ToString() != "0")
            {
                strSql = strSql + " and typeid=" + typeid.SelectedValue.ToString();
            }
            if (propinpai.SelectedValue.ToString() != "0")
            {
                strSql = strSql + " and propinpai=" + propinpai.SelectedValue.ToString();
            }
            if (re.replace(keyname.Value.ToString()) != "")
            {
                // The cleaned keyword is matched as a substring against both proname and procode,
                // so "ab" finds a product whose name or code contains "ab".
                strSql = strSql + " and (proname like '%" + re.replace(keyname.Value.ToString()) + "%' or procode like '%" + re.replace(keyname.Value.ToString()) + "%')";
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    tf = "0";
                    int i = 0;
                    // tf is reset for each row; a linear scan over lbLeft sets it to "1" when the
                    // product id is already listed, so the same product is not added twice across
                    // searches.
                    while (i < lbLeft.Items.Count)
                    {
                        if (dr["proid"].ToString() == lbLeft.Items[i].Value.ToString())
                        {
                            tf = "1";
                            break;
                        }
                        i++;
                    }
                    if (tf.ToString() == "0")
                    {
                        lbLeft.Items.Add(new System.Web.UI.WebControls.ListItem(dr["proname"].ToString(), dr["proid"].ToString()));
                    }
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session the whole frame is sent to the login page, and Response.End
            // stops the rest of Page_Load from running.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // The save button first runs the client-side clicka function; a false return cancels
            // the postback.
            ImageButton1.Attributes["onclick"] = "return clicka()";
            if (!IsPostBack)
            {
                Bind();
                if (Request.QueryString["tid"] != null)
                {
                    upbind();
                }
                Display("0", "|--");
            }
        }
        /// <summary>
        /// Returns the query value as an integer string, or "0" when it is missing or not an
        /// integer: "42" gives "42", "12abc" gives "0".
        /// </summary>
        private string QueryId(string name)
        {
            int id;
            int.TryParse(Request.QueryString[name], out id);
            return id.ToString();
        }
        private void RemoveSelectedItem(System.Web.UI.WebControls.ListBox listControl)
        {
            // SelectedIndex always gives the first selected item that is left, so the loop removes
            // every selected item in a multi-select list and stops at -1.
            while (listControl.SelectedIndex != -1)
            {
                listControl.Items.RemoveAt(listControl.SelectedIndex);
            }
        }
        private void RemoveSelectedItemAll(System.Web.UI.WebControls.ListBox listControl)
        {
            if (listControl.Items.Count > 0)
            {
                listControl.Items.Clear();
            }
        }
        /// <summary>
        /// Fills lbRight with the products already linked to the topic, looking up each product's
        /// name with a separate query per link row.
        /// </summary>
        private void upbind()
        {
            string strSql = "select * from DB_Topicpro where topicid=" + QueryId("tid");
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string strSql1 = "select top 1 * from DB_Shoppro where proid=" + dr["proid"].ToString();
                    DataTable dt1 = new DataTable();
                    dt1 = SQLAccess.GreatDs(strSql1).Tables[0];
                    // Link rows whose product no longer exists in DB_Shoppro are left out of the
                    // list.
                    if (dt1.Rows.Count > 0)
                    {
                        lbRight.Items.Add(new System.Web.UI.WebControls.ListItem(dt1.Rows[0]["proname"].ToString(), dr["proid"].ToString()));
                    }
                }
            }
        }
    }
}
