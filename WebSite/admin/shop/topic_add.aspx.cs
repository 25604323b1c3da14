/*
 * Admin page that creates or edits a topic row in DB_Topic. Page_Load checks the topic login rule
 * and attaches a client-side form check. When a tid query value is present on first load, it fills
 * the form from that row. The add button then either updates that row or inserts a new one with
 * the next id, and it also adds a linked DB_Flash row when the flash box is checked. Button1
 * uploads a file and puts its path into pic, which the save step stores.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Gift.Model.ENUM;
namespace WebSite.admin.shop
{
    public partial class topic_add : BaseAdmin
    {
        #region 上传
        /// <summary>
        /// The value returned by up.Up is parsed as an index into up.Resup, and that entry is
        /// written to the response. pic gets the site-rooted path built from up.s so the save
        /// handler stores it.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload up = new upload();
            string n = up.Up(file1, "../../uploadfile/flash/");
            Response.Write(up.Resup[Convert.ToInt32(n)]);
            pic.Text = "/uploadfile/flash/" + up.s;
        }
        #endregion
        #region 点击添加按钮
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            // A tid in the query string selects edit mode. Without it, a new row is inserted.
            if (Request.QueryString["tid"] != null)
            {
                // topicopen, topicpage, topicorder and tid go through Int64.Parse, so non-numeric
                // input throws FormatException before any SQL runs. Empty time1 or time2 becomes
                // SQL null, and visible is written as the quoted text of the bool.
                SQLAccess.DoSql("update DB_Topic set topic='" + re.replace(this.topic.Value) + "'"
                    + ",topicopen=" + Int64.Parse(this.topicopen.SelectedValue).ToString() + ""
                + ",topictitle='" + re.replace(this.topictitle.Value) + "'"
                + ",topicpage=" + Int64.Parse(this.topicpage.Value).ToString() + ""
                + ",topicorder=" + Int64.Parse(this.topicorder.Value).ToString() + ""
                + ",isnew=" + (this.isnew.Checked ? "1" : "0") + ""
                + ",visible='" + this.visible.Checked + "'"
                + ",pic='" + re.replace(this.pic.Text) + "'"
                + ",picurl='" + re.replace(this.picurl.Value) + "'"
                + ",isflash=" + (this.isflash.Checked ? "1" : "0") + ""
                + ",time1=" + (this.time1.Value == "" ? "null" : "'" + re.replace(this.time1.Value) + "'")
                + ",time2=" + (this.time2.Value == "" ? "null" : "'" + re.replace(this.time2.Value) + "'")
                + ",languages=" + info.languages("")
                + " where topicid=" + Int64.Parse(Request.QueryString["tid"]).ToString() + "");
                // Response.End stops page processing right after the alert-and-redirect script is
                // written.
                Response.Write("<script language='javascript'>alert('专题信息修改成功');window.location.href='topic.aspx';</script>");
                Response.End();
            }
            else
            {
                // Rows are sorted by topicid descending, so row 0 holds the highest id. For
                // example, a highest id of 7 gives 8, and an empty table gives 1.
                string SQLStatement = "select * from DB_Topic order by topicid desc";
                DataTable dt = new DataTable();
                long id;
                dt = SQLAccess.GreatDs(SQLStatement).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Convert.ToInt32 throws OverflowException if the stored id exceeds the int
                    // range.
                    id = Convert.ToInt32(dt.Rows[0]["topicid"]) + 1;
                }
                else
                {
                    id = 1;
                }
                // location is always inserted as 0 here, and time1 and time2 are not part of the
                // insert column list.
                SQLAccess.DoSql("insert into DB_Topic (topicid,topic,topicopen,topictitle,topicpage,topicorder,isnew,visible,pic,picurl,isflash,location,languages) values ("
                    + id.ToString() + ""
                    + ",'" + re.replace(this.topic.Value) + "'"
                    + "," + Int64.Parse(this.topicopen.SelectedValue).ToString() + ""
                    + ",'" + re.replace(this.topictitle.Value) + "'"
                    + "," + Int64.Parse(this.topicpage.Value).ToString() + ""
                    + "," + Int64.Parse(this.topicorder.Value).ToString() + ""
                    + "," + (this.isnew.Checked ? "1" : "0") + ""
                    + "," + (this.visible.Checked ? "1" : "0") + ""
                    + ",'" + re.replace(this.pic.Text) + "'"
                    + ",'" + re.replace(this.picurl.Value) + "'"
                    + "," + (this.isflash.Checked ? "1" : "0") + ""
                    + ",0," + info.languages("")
                    + ")");
                // The flash row is tied to the new topic through topicid and has visible fixed at
                // 1. picurl gets the id appended: "a.aspx" with id 8 becomes "a.aspx?topic_id=8".
                if (this.isflash.Checked)
                {
                    SQLAccess.DoSql("insert into DB_Flash (flashname,flashpic,flashurl,visible,topicid,modelid) values (" +
                        "'" + re.replace(this.topic.Value) +
                        "','" + re.replace(this.pic.Text) +
                        "','" + re.replace(this.picurl.Value) + "?topic_id=" + id.ToString() +
                        "',1" +
                        "," + id.ToString() +
                        "," + info.model("") + ")"
                        );
                }
                // Redirects to this page without tid, so the form opens empty for another insert.
                Response.Write("<script language='javascript'>alert('专题信息添加成功');window.location.href='topic_add.aspx';</script>");
                Response.End();
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The rule check runs on every request, postbacks included, before any form handling.
            base.ValidateLoginRule(ERule.topic);
            if (!Page.IsPostBack)
            {
            }
            // CheckFrm runs in the browser before the image button posts back, and a false return
            // cancels the submit.
            ImageButton1.Attributes["onclick"] = "return CheckFrm();";
            if (!Page.IsPostBack)
            {
                // Binding happens only on first load, so values posted back are not overwritten by
                // database values before the click handler reads them.
                if (Request.QueryString["tid"] != null)
                {
                    upbind();
                }
            }
        }
        #region 编辑时绑定所要编辑的数据

        private void upbind()
        {
            DataTable dt = new DataTable();
            // tid is parsed as Int64 before it goes into the query, so a non-numeric tid throws
            // here.
            dt = SQLAccess.GreatDs("select * from DB_Topic where topicid=" + Int64.Parse(Request.QueryString["tid"]).ToString()).Tables[0];
            if (dt.Rows.Count > 0)
            {
                this.topic.Value = dt.Rows[0]["topic"].ToString();
                this.time1.Value = dt.Rows[0]["time1"].ToString();
                this.time2.Value = dt.Rows[0]["time2"].ToString();
                this.pic.Text = dt.Rows[0]["pic"].ToString();
                this.picurl.Value = dt.Rows[0]["picurl"].ToString();
                this.topicorder.Value = dt.Rows[0]["topicorder"].ToString();
                this.topicpage.Value = dt.Rows[0]["topicpage"].ToString();
                this.topictitle.Value = dt.Rows[0]["topictitle"].ToString();
                this.topicopen.SelectedValue = dt.Rows[0]["topicopen"].ToString();
                this.location.SelectedValue = dt.Rows[0]["location"].ToString();
                // These direct bool casts need the columns to hold non-null bit values; DBNull
                // throws InvalidCastException.
                this.isnew.Checked = (bool)dt.Rows[0]["isnew"];
                this.visible.Checked = (bool)dt.Rows[0]["visible"];
                this.isflash.Checked = (bool)dt.Rows[0]["isflash"];
            }
        }
        #endregion
    }
}
