/*
 * Admin page that adds a new news article or edits an existing one, depending on whether an nid
 * query value is present. On first load, Page_Load checks a login rule, fills the category
 * drop-down from DB_Newsclass and, when editing, copies the stored article into the form through
 * upbind. ImageButton1_Click builds an update or insert statement from the form fields, then
 * writes an alert script that redirects. Button1_Click uploads a file and puts the result in
 * newsfile, so a later save stores it.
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
    public partial class addnews : BaseAdmin
    {
        /// <summary>
        /// Set only on first load: the current time for a new article, or the stored updatetime
        /// when editing. The save reads updatetime from Request.Form, not from this field.
        /// </summary>
        public string times = "";
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload up = new upload();
            string result;
            result = up.Up(this.file1, "../../uploadfile/news/");
            // result is parsed as an integer index into up.Resup, so Up must return a numeric
            // string or ToInt32 throws.
            Response.Write(up.Resup[System.Convert.ToInt32(result)]);
            newsfile.Text = up.s;
        }
        /// <summary>
        /// Each call adds the children of parentid in classorder and recurses at once, so every
        /// child is listed directly under its parent. The prefix grows from "|--" at the top level
        /// to "|-|--", then "|-|-|--". Recursion stops at a class with no children.
        /// </summary>
        private void Display(string parentid, string space)//显示全部新闻类别
        {
            string sql;
            sql = "Select * From DB_Newsclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString()));//将新闻类别加入下拉列表

                    Display(dr["classid"].ToString(), "|-" + space);//递归
                }
            }

        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            string classid;
            if (typeid.SelectedItem.Value.ToString() != "0")
            {
                classid = typeid.SelectedItem.Value.ToString();
            }
            else
            {
                classid = "0";
            }

            // The presence of nid alone chooses update over insert. int.Parse throws if nid is not
            // numeric.
            if (Request.QueryString["nid"] != null)//修改文章
            {

                // The checkboxes are stored as 1 or 0. newsorder goes through int.Parse, so an
                // empty or non-numeric value throws before any SQL runs.
                SQLAccess.DoSql("update DB_News set typeid=" + classid + ",newsname='" + re.replace(newsname.Value) + "',newsorder=" + int.Parse(newsorder.Value) + ",author='" + re.replace(author.Value) + "',email='" + re.replace(email.Value) + "',visible=" + (visible.Checked == true ? 1 : 0) + ",isnew=" + (isnew.Checked == true ? 1 : 0) + ",keys='" + re.replace(keys.Value) + "',updatetime='" + re.replace(Request.Form["updatetime"]) + "',newsurl='" + re.replace(newsurl.Value) + "',newsfile='" + re.replace(newsfile.Text) + "',newsfileurl='" + re.replace(newsfileurl.Value) + "',ishot=" + re.replace(ishot.SelectedValue) + " where newsid=" + int.Parse(Request.QueryString["nid"]) + "");

                Response.Write("<script language='javascript'>alert('文章信息修改成功');window.location.href='addnews.aspx?nid=" + Request.QueryString["nid"] + "';</script>");
                // Response.End stops the page here, so only the alert script reaches the browser.
                Response.End();

            }
            else
            {
                // rootin is inserted empty. languages comes from the same info.languages("") call
                // that filters the categories.
                SQLAccess.DoSql("insert into DB_News (typeid,newsname,newsorder,visible,author,rootin,updatetime,isnew,email,keys,newsurl,newsfile,newsfileurl,ishot,languages) values (" + classid + ",'" + re.replace(newsname.Value) + "'," + int.Parse(newsorder.Value) + "," + (visible.Checked == true ? 1 : 0) + ",'" + re.replace(author.Value) + "','','" + re.replace(Request.Form["updatetime"]) + "'," + (isnew.Checked == true ? 1 : 0) + ",'" + re.replace(email.Value) + "','" + re.replace(keys.Value) + "','" + re.replace(newsurl.Value) + "','" + re.replace(newsfile.Text) + "','" + re.replace(newsfileurl.Value) + "'," + re.replace(ishot.SelectedValue) + "," + info.languages("") + ")");          
                // The row with the highest newsid is taken as the one just inserted, so its id can
                // be passed on to addnews02.aspx.
                string sql = "select top 1 * from DB_News order by newsid desc";
                DataTable dt = SQLAccess.GreatDs(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    Response.Write("<script language='javascript'>alert('文章信息添加成功');window.location.href='addnews02.aspx?nid=" + dt.Rows[0]["newsid"].ToString() + "';</script>");
                    Response.End();
                }
                else
                {
                    // If no row comes back, the page falls back to the news list.
                    Response.Write("<script language='javascript'>alert('文章信息添加成功');window.location.href='news.aspx';</script>");
                    Response.End();
                }

            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A false return from CheckFrm cancels the click in the browser, so the save postback
            // never happens.
            this.ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            this.ValidateLoginRule(Gift.Model.ENUM.ERule.R220);
            // Filling the form only on first load keeps the user's edits on postback. Display
            // appends to typeid, so running it again would duplicate the items.
            if (!IsPostBack)
            {

                times = System.DateTime.Now.ToString();
                Display("0", "|--");
                if (Request.QueryString["nid"] != null)//修改文章
                {
                    // upbind must run after Display, because setting typeid.SelectedValue needs
                    // the category items to exist.
                    upbind();
                }
            }
        }

        private void upbind()
        {
            string sql;
            sql = "select top 1 * from DB_News where newsid=" + int.Parse(Request.QueryString["nid"]) + "";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            // This assumes the row exists: Rows[0] throws if nid matches no article.
            typeid.SelectedValue = dt.Rows[0]["typeid"].ToString();
            // The casts to bool need a boolean column value; a DBNull here throws.
            visible.Checked = (bool)dt.Rows[0]["visible"];
            newsname.Value = dt.Rows[0]["newsname"].ToString();
            ishot.SelectedValue = dt.Rows[0]["ishot"].ToString();
            author.Value = dt.Rows[0]["author"].ToString();
            email.Value = dt.Rows[0]["email"].ToString();
            keys.Value = dt.Rows[0]["keys"].ToString();
            newsurl.Value = dt.Rows[0]["newsurl"].ToString();
            newsfile.Text = dt.Rows[0]["newsfile"].ToString();
            newsfileurl.Value = dt.Rows[0]["newsfileurl"].ToString();
            isnew.Checked = (bool)dt.Rows[0]["isnew"];
            newsorder.Value = dt.Rows[0]["newsorder"].ToString();
            times = dt.Rows[0]["updatetime"].ToString();
        }
    }
}
