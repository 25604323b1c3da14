using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebSite.admin.member
{
    /// <summary>
    /// 会员账户记录（DB_Accountuser）列表：添加、修改转到 member_account_add.aspx
    /// </summary>
    public class member_account : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }

        private void Bind()
        {
            string sql = "select a.auserid,m.memberlogin,m.email,a.price1,p.payname,a.atype,a.states,a.updatetime,a.username from DB_Accountuser a left join DB_Member m on m.memberid=a.memberid left join DB_Pay p on p.payid=a.pay order by a.auserid desc";
            GridView1.DataSource = SQLAccess.GreatDs(sql);
            GridView1.DataBind();
        }
    }
}
