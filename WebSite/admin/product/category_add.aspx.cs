/*
 * Adds a product category, or edits the one named by the cid query string, after the admin passes
 * the Product_Class_Add rule check. On first load the parent dropdown is filled with the category
 * tree for the current language and, when editing, the form is filled from the stored row. Button1
 * uploads a picture whose path goes into classpic. ImageButton1 first adjusts parent counters,
 * then updates or inserts the row and redirects to category.aspx.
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
    public partial class category_add : BaseAdmin
    {
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Up returns an index as a string, which picks the message written from Resup; a.s
            // goes into classpic, whose text is saved as the picture when the form is submitted.
            upload a = new upload();
            string t = a.Up(file1, "../../uploadfile/product/");
            Response.Write(a.Resup[Convert.ToInt32(t)]);
            classpic.Text = a.s;
        }
        /// <summary>
        /// Adds each category under parentid, in classorder order and for the current language,
        /// then recurses so children follow their parent; each level prefixes "|-", e.g. "|--Name"
        /// at the top and "|-|--Name" one level down.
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
                    typeidc.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString().Trim()));
                   
                    Display(dr["classid"].ToString(), "|-" + space);
                }
            }
        }


        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            string typeid;
            if (typeidc.SelectedItem.Value.ToString() != "0")
            { typeid = typeidc.SelectedItem.Value.ToString(); }
            else
            { typeid = "0"; }
            // amount on a parent is kept as a child count: a new category adds one to its parent,
            // and an edit that changes the parent adds one to the new one and subtracts one from
            // the old. Example: moving class 7 from parent 3 to parent 5 gives 5 +1 and 3 -1.
            if (typeid.ToString() != "0" || Request.QueryString["cid"] != null)
            {
                if (Request.QueryString["cid"] != null)
                {
                    string sqls = "select top 1 * from DB_Productclass where classid=" + Convert.ToInt32(Request.QueryString["cid"]);
                    DataTable dts = new DataTable();
                    dts = SQLAccess.GreatDs(sqls).Tables[0];
                    // Counters change only when the parent really changed, so saving again under
                    // the same parent leaves them alone.
                    if (dts.Rows[0]["parentid"].ToString() != typeid.ToString())
                    {
                        SQLAccess.DoSql("update DB_Productclass set amount=amount+1 where classid=" + typeid.ToString());
                        SQLAccess.DoSql("update DB_Productclass set amount=amount-1 where classid=" + dts.Rows[0]["parentid"].ToString());
                    }
                }
                else
                {
                    SQLAccess.DoSql("update DB_Productclass set amount=amount+1 where classid=" + typeid.ToString());
                }
            }
            if (Request.QueryString["cid"] != null)
            {
                // visible and ishead are written as '1' or '0', and the rich content has its
                // quotes doubled.
                SQLAccess.DoSql("update DB_Productclass set parentid=" + typeid.ToString() + ",classpic='" + re.replace(classpic.Text) + "',classname='" + re.replace(classname.Value) + "',classorder=" + Convert.ToInt32(classorder.Value) + ",visible='" + (CheckBox1.Checked ? "1" : "0") + "',classcontent='" + WE_NewsContent.Text.Replace("'", "''") + "',classpcs='" + re.replace(classpcs.Value) + "',ishead='" + (CheckBox2.Checked ? "1" : "0") + "',classkey='" + re.replace(classkey.Value) + "' where classid=" + Convert.ToInt32(Request.QueryString["cid"]) + "");
                Response.Write("<script language='javascript'>alert('产品类别修改成功');window.location.href='category.aspx';</script>");
                // Response.End stops the page after the script, which shows the message and sends
                // the browser to category.aspx.
                Response.End();
            }
            else
            {
                // The new row gets the same language value Display filters on, so it appears in
                // the tree on the next load.
                SQLAccess.DoSql("insert into DB_Productclass (parentid,classname,classorder,visible,classcontent,classpcs,ishead,classkey,classpic,languages) values (" + typeid.ToString() + ",'" + re.replace(classname.Value) + "'," + Convert.ToInt32(classorder.Value) + "," + (CheckBox1.Checked ? "1" : "0") + ",'" + WE_NewsContent.Text.Replace("'", "''") + "','" + re.replace(classpcs.Value) + "'," + (CheckBox2.Checked ? "1" : "0") + ",'" + re.replace(classkey.Value) + "','"+re.replace(classpic.Text)+"',"+info.languages("")+")");
                Response.Write("<script language='javascript'>alert('产品类别添加成功');window.location.href='category.aspx';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The click posts back only if the client-side CheckFrm returns true.
            ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            ValidateLoginRule(ERule.Product_Class_Add);
            if (!IsPostBack)
            {
                // The tree is built before upbind so that setting SelectedValue to the stored
                // parent finds a matching item.
                Display("0", "|--");
                if (Request.QueryString["cid"] != null)
                {
                    upbind();
                }
            }
        }
        /// <summary>
        /// Expects the cid row to exist and visible and ishead to come back as booleans, since
        /// Rows[0] is read and cast directly.
        /// </summary>
        private void upbind()
        {
            string sql = "select top 1 * from DB_Productclass where classid=" + Convert.ToInt32(Request.QueryString["cid"]);
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            typeidc.SelectedValue = dt.Rows[0]["parentid"].ToString();
            classname.Value = dt.Rows[0]["classname"].ToString();
            classorder.Value = dt.Rows[0]["classorder"].ToString();
            classpcs.Value = dt.Rows[0]["classpcs"].ToString();
            classkey.Value = dt.Rows[0]["classkey"].ToString();
            WE_NewsContent.Text = dt.Rows[0]["classcontent"].ToString();
            CheckBox1.Checked = (bool)dt.Rows[0]["visible"];
            CheckBox2.Checked = (bool)dt.Rows[0]["ishead"];
            classpic.Text = dt.Rows[0]["classpic"].ToString();
        }
    }
}
