using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WebSite.admin.title
{
    /// <summary>
    /// 在线调查列表：添加、修改转到 vote_add.aspx
    /// </summary>
    public class vote : BaseAdmin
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
            GridView1.DataSource = SQLAccess.GreatDs("select voteid,vote,time1,time2,isselect from DB_Vote order by voteid desc");
            GridView1.DataBind();
        }
    }
}
