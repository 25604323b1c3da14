/*
 * Admin page that adds or edits one row of DB_Class, the table holding a tree of categories linked
 * by parentid. On the first request Page_Load fills the parent drop-down by walking the tree
 * recursively. If a cid query value is present, it also loads that row into the form. On the
 * image-button click it first adjusts the amount counters on the affected parent rows. It then
 * updates the row named by cid, or inserts a new one when cid is absent, and redirects to
 * navigatora.aspx through a script alert.
 */
using System;
using System.Data;

namespace WebSite.admin.system
{
    public class navigatora_edit : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList typeid;
        protected System.Web.UI.HtmlControls.HtmlInputText classname;
        protected System.Web.UI.HtmlControls.HtmlInputText classlink;
        protected System.Web.UI.HtmlControls.HtmlInputText classorder;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected System.Web.UI.WebControls.CheckBox CheckBox2;
        protected System.Web.UI.HtmlControls.HtmlSelect classpcs;
        protected CuteEditor.Editor WE_NewsContent;
        protected System.Web.UI.WebControls.CheckBox CheckBox3;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        /// <summary>
        /// Adds every row whose parent is parentid and whose language matches the current one,
        /// ordered by classorder, then recurses into each row so its children follow it directly.
        /// The prefix grows by "|--" per level: a root row shows as "|-Name", its child as
        /// "|--|-Name".
        /// </summary>
        private void Display(string parentid, string space)
        {
            string strSql = "Select * From DB_Class Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new System.Web.UI.WebControls.ListItem(space + dr["classname"].ToString(), dr["classid"].ToString()));
                    Display(dr["classid"].ToString(), "|--" + space);
                }
            }
        }
        /// <summary>
        /// Returns an integer string in every case, because TryParse leaves id at 0 when the value
        /// is missing or not numeric: "12" gives "12", "abc" gives "0".
        /// </summary>
        private string QueryId(string name)
        {
            int id;
            int.TryParse(Request.QueryString[name], out id);
            return id.ToString();
        }
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string parentshop;
            if (typeid.SelectedItem.Value.ToString() != "0")
            {
                parentshop = typeid.SelectedItem.Value.ToString();
            }
            else
            {
                parentshop = "0";

            }
            // Counters change only when a non-root parent is chosen, or when an existing row is
            // being edited.
            if (parentshop.ToString() != "0" || Request.QueryString["cid"] != null)
            {
                if (Request.QueryString["cid"] != null)
                {
                    // Reads the row's current parent so a change of parent can be detected.
                    string nav = "select top 1 * from DB_Class where classid=" + QueryId("cid");
                    DataTable dtnav = new DataTable();
                    dtnav = SQLAccess.GreatDs(nav).Tables[0];
                    // Moving a row from parent 5 to parent 8 adds one to 8's amount and subtracts
                    // one from 5's; keeping the same parent leaves both unchanged.
                    if (dtnav.Rows[0]["parentid"].ToString() != parentshop.ToString())
                    {
                        SQLAccess.DoSql("update DB_Class set amount=amount+1 where classid=" + parentshop.ToString());
                        SQLAccess.DoSql("update DB_Class set amount=amount-1 where classid=" + dtnav.Rows[0]["parentid"].ToString());

                    }
                }
                else
                {
                    SQLAccess.DoSql("update DB_Class set amount=amount+1 where classid=" + parentshop.ToString());
                }
            }
            if (Request.QueryString["cid"] != null)
            {

                // Check boxes are written as 1 or 0, and single quotes in the editor text are
                // doubled. Convert.ToInt32 throws if classorder is not numeric.
                SQLAccess.DoSql("update DB_Class set parentid=" + parentshop.ToString() + ",classname='" + re.replace(classname.Value) + "',classorder=" + Convert.ToInt32(classorder.Value) + ",visible=" + (CheckBox1.Checked ? "1" : "0") + ",classlink='" + re.replace(classlink.Value) + "',system=" + (CheckBox3.Checked ? "1" : "0") + ",classcontent='" + WE_NewsContent.Text.Replace("'", "''") + "',ishead=" + (CheckBox2.Checked ? "1" : "0") + ",classpcs='" + re.replace(classpcs.Value) + "' where classid=" + QueryId("cid") + "");
                Response.Write("<script language='javascript'>alert('栏目修改成功');window.location.href='navigatora.aspx';</script>");
                // Ends the response so the alert-and-redirect script is the only output.
                Response.End();
            }
            else
            {
                // New rows get the current language and a fixed classpcs literal instead of the
                // selected classpcs value.
                SQLAccess.DoSql("insert into DB_Class (parentid,classname,classorder,visible,classlink,system,classcontent,classpcs,ishead,languages) values (" + parentshop.ToString() + ",'" + re.replace(classname.Value) + "'," + Convert.ToInt32(classorder.Value) + "," + (CheckBox1.Checked ? "1" : "0") + ",'" + re.replace(classlink.Value) + "'," + (CheckBox3.Checked ? "1" : "0") + ",'" + WE_NewsContent.Text.Replace("'", "''") + "','其它'," + (CheckBox2.Checked ? "1" : "0") + "," + info.languages("") + ")");
                Response.Write("<script language='javascript'>alert('栏目添加成功');window.location.href='navigatora.aspx';</script>");
                Response.End();
            }
        }
        /// <summary>
        /// Must run after Display, because setting SelectedValue requires the parent's item to
        /// already exist in the drop-down.
        /// </summary>
        private void upbind()
        {
            string strSql = "select top 1 * from DB_Class where classid=" + QueryId("cid");
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strSql).Tables[0];
            typeid.SelectedValue = dt.Rows[0]["parentid"].ToString();
            WE_NewsContent.Text = dt.Rows[0]["classcontent"].ToString();
            classname.Value = dt.Rows[0]["classname"].ToString();
            classorder.Value = dt.Rows[0]["classorder"].ToString();
            classpcs.Value = dt.Rows[0]["classpcs"].ToString();
            classlink.Value = dt.Rows[0]["classlink"].ToString();
            // The casts need these columns to hold non-null boolean values.
            CheckBox1.Checked = (bool)dt.Rows[0]["visible"];
            CheckBox2.Checked = (bool)dt.Rows[0]["ishead"];
            CheckBox3.Checked = (bool)dt.Rows[0]["system"];
            if ((bool)dt.Rows[0]["system"])
            {
                CheckBox3.Enabled = false;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The rights check runs before any data is read, on every request including postbacks.
            ValidateLoginRule(Gift.Model.ENUM.ERule.网站栏目);
            // Filling only on the first request keeps the drop-down items from being added again
            // on postback, when view state already restores them.
            if (!IsPostBack)
            {
                Display("0", "|-");
                if (Request.QueryString["cid"] != null)
                {
                    upbind();
                }
            }
        }
    }
}
