/*
 * Admin page that adds a topic, or edits one when the "tid" query string is present. On the first
 * request with tid, upbind copies the DB_Topic row into the form controls. Saving either updates
 * that row or inserts a new one with the next id, and a new topic with the flash box checked also
 * gets a DB_Flash row. A separate upload button stores an image and puts its site path into the
 * pic field, so saving afterwards stores that path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data;

using WebSite.admin;

namespace WebSite.admin.shop
{
    public partial class topics_add : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            ImageButton1.Attributes["onclick"] = "return CheckFrm();";
            if (!IsPostBack && Request.QueryString["tid"] != null)
            {
                
                upbind();
            }
        }
       

        /// <summary>
        /// Int64.Parse throws for a non-numeric tid.
        /// </summary>
        private void upbind()
        {
           
            string sql = "select * from DB_Topic where topicid=" + Int64.Parse(Request.QueryString["tid"]).ToString();
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                this.topic.Value = dt.Rows[0]["topic"].ToString();
                time1.Value = dt.Rows[0]["time1"].ToString();
                time2.Value = dt.Rows[0]["time2"].ToString();
                pic.Text = dt.Rows[0]["pic"].ToString();
                picurl.Value = dt.Rows[0]["picurl"].ToString();

                topicorder.Value = dt.Rows[0]["topicorder"].ToString();
                topicpage.Value = dt.Rows[0]["topicpage"].ToString();
                topictitle.Value = dt.Rows[0]["topictitle"].ToString();
                // Setting SelectedValue throws ArgumentOutOfRangeException when the stored value
                // is not one of the list's items.
                topicopen.SelectedValue = dt.Rows[0]["topicopen"].ToString();
                location.SelectedValue = dt.Rows[0]["location"].ToString();
                // The direct casts to bool throw if these columns hold DBNull.
                isnew.Checked = (bool)dt.Rows[0]["isnew"];
                visible.Checked = (bool)dt.Rows[0]["visible"];
                isflash.Checked = (bool)dt.Rows[0]["isflash"];
            }
        }

       
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload upload1 = new upload();
            // The value returned by Up is used as an index into Resup to pick the message written
            // to the response. The saved name in upload1.s becomes the path shown in pic.
            string aa = upload1.Up(file1, "../../uploadfile/flash/");
            Response.Write(upload1.Resup[Convert.ToInt32(aa)]);
            pic.Text = "/uploadfile/flash/" + upload1.s;
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["tid"] != null)
            {

                // Int64.Parse throws FormatException when the page or order field is empty or not
                // numeric. An empty time field is written as SQL null; any other value is quoted.
                SQLAccess.DoSql("update DB_Topic set topic='" + re.replace(this.topic.Value) + "',topicopen=" + re.replace(topicopen.SelectedValue) + ",topictitle='" + re.replace(topictitle.Value) + "',topicpage=" + Int64.Parse(topicpage.Value).ToString() + ",topicorder=" + Int64.Parse(topicorder.Value).ToString() + ",isnew=" + (isnew.Checked == true ? "1" : "0") + ",visible=" + (visible.Checked == true ? "1" : "0") + ",pic='" + re.replace(pic.Text) + "',picurl='" + re.replace(picurl.Value) + "',isflash=" + (isflash.Checked == true ? "1" : "0") + ",time1=" + (time1.Value == "" ? "null" : "'" + re.replace(time1.Value) + "'") + ",time2=" + (time2.Value == "" ? "null" : "'" + re.replace(time2.Value) + "'") + ",languages=" + info.languages("") + " where topicid=" + Int64.Parse(Request.QueryString["tid"]).ToString() + "");
                Response.Write("<script language='javascript'>alert('专题信息修改成功');window.location.href='topics.aspx';</script>");
                Response.End();
            }
            else
            {
                Int64 topicid;
                // The new id is one more than the highest existing topicid. For example, if the
                // highest is 41 the new id is 42, and an empty table gives 1.
                string sql = "select * from DB_Topic order by topicid desc";
                DataTable dt = new DataTable();
                dt = SQLAccess.GreatDs(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    topicid = Convert.ToInt32(dt.Rows[0]["topicid"]) + 1;
                }
                else
                {
                    topicid = 1;
                }
                
                // The location column is always written as 1 on insert.
                SQLAccess.DoSql("insert into DB_Topic (topicid,topic,topicopen,topictitle,topicpage,topicorder,isnew,visible,pic,picurl,isflash,location,languages) values (" + topicid.ToString() + ",'" + re.replace(this.topic.Value) + "'," + re.replace(topicopen.SelectedValue) + ",'" + re.replace(topictitle.Value) + "'," + Int64.Parse(topicpage.Value).ToString() + "," + Int64.Parse(topicorder.Value).ToString() + "," + (isnew.Checked == true ? "1" : "0") + "," + (visible.Checked == true ? "1" : "0") + ",'" + re.replace(pic.Text) + "','" + re.replace(picurl.Value) + "'," + (isflash.Checked == true ? "1" : "0") + ",1," + info.languages("") + ")");

                 if(isflash.Checked==true)
                    {
                       // The flash link is the re.replace result of picurl followed by
                       // "?topic_id=" and the new id, for example "...?topic_id=42". The row's
                       // modelid comes from info.model("").
                       SQLAccess.DoSql("insert into DB_Flash (flashname,flashpic,flashurl,visible,topicid,modelid) values ('"+re.replace(this.topic.Value)+"','"+ re.replace(pic.Text)+"','"+re.replace(picurl.Value)+ "?topic_id=" +topicid.ToString()+"',1,"+topicid.ToString()+","+info.model("")+")"); 
                   }


                Response.Write("<script language='javascript'>alert('专题信息添加成功');window.location.href='topic_add.aspx';</script>");
                Response.End();
            }
        }
    }
}
