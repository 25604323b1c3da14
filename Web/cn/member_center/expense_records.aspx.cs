/*
 * Shows the signed-in user's expense records in a repeater. Visitors without a session user are
 * sent to the login page first, and the list is bound only on the first request.
 */
using System;
using System.Web;

namespace Web.cn.member_center
{
    public partial class expense_records : System.Web.UI.Page
    {
        protected BLL.ExpenseRecordsManager erm = new BLL.ExpenseRecordsManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Replace swaps every "aspx" for "html", so /cn/member_center/expense_records.aspx
            // comes back as the return address /cn/member_center/expense_records.html.
            // Response.Redirect ends the response, so binding never runs for anonymous visitors.
            if (HttpContext.Current.Session["user"] == null)
                Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            if (!IsPostBack)
                rptExpenseRecordsBind();
        }

        //消费记录绑定
        private void rptExpenseRecordsBind()
        {
            try
            {
                if (Session["user"] != null)
                {
                    // The user's records are bound through the DataTable's default view. Any
                    // exception leaves the repeater unbound, and the page renders without rows.
                    rptExpenseRecords.DataSource = erm.GetExpenseRecordsByUser((Session["user"] as Models.User).Id).DefaultView;
                    rptExpenseRecords.DataBind();
                }
            }
            catch
            {
            }
        }

    }
}
