using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gift.DAL;

namespace WebSite.admin.company
{
    /// <summary>
    /// 经销商列表：编辑、删除转到 CompanyManager.aspx
    /// </summary>
    public class companyList : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GridView GridView1;

        readonly dalCompany theCompany = new dalCompany();

        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(Gift.Model.ENUM.ERule.Company_Look);
            if (!IsPostBack)
            {
                Bind();
            }
        }

        private void Bind()
        {
            GridView1.DataSource = theCompany.GetList("");
            GridView1.DataBind();
        }
    }
}
