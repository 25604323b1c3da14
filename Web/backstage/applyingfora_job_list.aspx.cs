using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Old_App_Code;

namespace Web.backstage
{
    /// <summary>
    /// 一个招聘职位的应聘列表
    /// </summary>
    public partial class applyingfora_job_list : System.Web.UI.Page
    {
        protected BLL.ApplyingforaJobManager ajm = new BLL.ApplyingforaJobManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();

        protected int pageIndex = 1;//当前页
        protected int pageSize = 20;//每页显示记录
        protected int total = 0;//总数
        protected int rid = 0;//招聘职位编号

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!this.IsPostBack)
                ApplyingforaJobBind();
        }

        private void ApplyingforaJobBind()
        {
            try
            {
                rid = Convert.ToInt32(Request.QueryString["rid"]);
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);

                pl.TblName = "tb_applyingforaJob";
                pl.StrGetFields = "id,[name],age,sex,telphone,email,convert(nvarchar(16),createTime,121) as createTime";
                pl.FldName = "id";
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = 1;
                pl.StrWhere = "recruitment=" + rid;
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dt, total);
                rptApplyingforaJob.DataSource = dt.DefaultView;
                rptApplyingforaJob.DataBind();
            }
            catch { }
        }

        protected void rptApplyingforaJob_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            if (e.CommandName == "del")
            {
                if (ajm.DeleteApplyingforaJob(Convert.ToInt32(e.CommandArgument)))
                    Response.Redirect(url);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + url + "';</script>");
            }
        }
    }
}
