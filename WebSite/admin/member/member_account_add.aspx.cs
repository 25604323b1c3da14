/*
 * Serves an admin form that adds or edits one DB_Accountuser row for a member identified by email.
 * On the first request Page_Load fills the payment list through Bind. When an aid query value is
 * present, it then calls upbind to load that row into the controls. Bind must run first so the
 * stored pay value can be selected. On submit ImageButton1_Click resolves the email to a memberid,
 * then updates the row named by aid or inserts a new one, and answers with a script alert and
 * redirect before ending the response.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebSite.admin.member
{
    public class member_account_add : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText memberlogin;
        protected HtmlInputText price1;
        protected DropDownList pay;
        protected RadioButtonList atype;
        protected TextBox usercontent;
        protected TextBox membercontent;
        protected RadioButtonList states;
        protected ImageButton ImageButton1;

        /// <summary>
        /// Adds one item per DB_Pay row with flag=1, showing payname and carrying payid as the item
        /// value; with no such rows the list stays empty.
        /// </summary>
        private void Bind()
        {
            string strsql = "select * from DB_Pay where flag=1";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            if (dt.Rows.Count > 0)				    //有记录
                foreach (DataRow dr in dt.Rows)
                    pay.Items.Add(new ListItem(dr["payname"].ToString(), dr["payid"].ToString()));
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strsql1 = "select * from DB_Member where email='" + re.replace(memberlogin.Value) + "'";
            DataTable dt1 = new DataTable();
            dt1 = SQLAccess.GreatDs(strsql1).Tables[0];
            // Only the first matching member's memberid is stored; with no match nothing is
            // written and the admin is sent back to this add page.
            if (dt1.Rows.Count > 0)
            {
                if (Request.QueryString["aid"] != null)
                {
                    int auserid;
                    // A non-numeric aid leaves auserid at 0, and the update below then targets
                    // auserid=0.
                    int.TryParse(Request.QueryString["aid"], out auserid);
                    // Stamps the row with the current server time and the Adminlogin session value
                    // as updatetime and username.
                    SQLAccess.DoSql("update DB_Accountuser set memberid=" + dt1.Rows[0]["memberid"].ToString() + ",price1=" + re.replace(price1.Value) + ",pay=" + pay.SelectedValue + ",atype='" + re.replace(atype.SelectedValue) + "',usercontent='" + re.replace(usercontent.Text) + "',membercontent='" + re.replace(membercontent.Text) + "',states=" + re.replace(states.SelectedValue) + ",updatetime='" + DateTime.Now + "',username='" + Session["Adminlogin"] + "' where auserid=" + auserid + "");
                    Response.Write("<script language='javascript'>alert('修改成功！');window.location.href='member_account.aspx';</script>");
                    // Response.End stops further processing, so nothing more is written after the
                    // alert and redirect script.
                    Response.End();
                }
                else
                {
                    SQLAccess.DoSql("insert into DB_Accountuser (memberid,price1,pay,atype,usercontent,membercontent,states,updatetime,username) values (" + dt1.Rows[0]["memberid"].ToString() + "," + re.replace(price1.Value) + "," + pay.SelectedValue + ",'" + re.replace(atype.SelectedValue) + "','" + re.replace(usercontent.Text) + "','" + re.replace(membercontent.Text) + "'," + re.replace(states.SelectedValue) + ",'" + DateTime.Now + "','" + Session["Adminlogin"] + "')");
                    Response.Write("<script language='javascript'>alert('添加成功！');window.location.href='member_account.aspx';</script>");
                    Response.End();
                }
            }
            else
            {
                Response.Write("<script language='javascript'>alert('对不起，用户不存在！');window.location.href='member_account_add.aspx';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
                if (Request.QueryString["aid"] != null)
                {
                    upbind();
                }
            }
        }
        /// <summary>
        /// Loads the record for the aid query value into the form. The email box is filled only
        /// when the member exists and its flag is not 2, with null counting as 0. The other fields
        /// are filled from the record regardless.
        /// </summary>
        private void upbind()
        {
            int auserid;
            int.TryParse(Request.QueryString["aid"], out auserid);
            string strsql = "select * from DB_accountuser where auserid=" + auserid;
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                string strsql1 = "select * from DB_Member where memberid=" + dt.Rows[0]["memberid"].ToString() + " and isnull(flag,0)!=2 ";
                DataTable dt1 = new DataTable();
                dt1 = SQLAccess.GreatDs(strsql1).Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    memberlogin.Value = dt1.Rows[0]["email"].ToString();
                }
                price1.Value = dt.Rows[0]["price1"].ToString();
                atype.SelectedValue = dt.Rows[0]["atype"].ToString();
                usercontent.Text = dt.Rows[0]["usercontent"].ToString();
                membercontent.Text = dt.Rows[0]["membercontent"].ToString();
                pay.SelectedValue = dt.Rows[0]["pay"].ToString();
                states.SelectedValue = dt.Rows[0]["states"].ToString();
            }
        }
    }
}
