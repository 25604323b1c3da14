using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Old_App_Code;

namespace Web.backstage
{
    /// <summary>
    /// 订单列表
    /// </summary>
    public partial class order_list : System.Web.UI.Page
    {
        protected BLL.OrderManager om = new BLL.OrderManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();

        protected int pageIndex = 1;//当前页
        protected int pageSize = 20;//每页显示记录
        protected int total = 0;//总数

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!this.IsPostBack)
                OrderBind();
        }

        private void OrderBind()
        {
            try
            {
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);

                //表名
                pl.TblName = "tb_order";
                //查询字段
                pl.StrGetFields = "id,orderNo,consignee,orderTotal,payStatus,deliveryStatus,orderStatus,convert(nvarchar(16),createTime,121) as createTime";
                //排序字段
                pl.FldName = "id";
                //每页记录
                pl.PageSize = pageSize;
                //当前页
                pl.PageIndex = pageIndex;
                //总数
                pl.DoCount = 1;
                //排序类型 1 降序
                pl.OrderType = 1;
                pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dt, total);
                rptOrder.DataSource = dt.DefaultView;
                rptOrder.DataBind();
            }
            catch { }
        }

        /// <summary>
        /// 导出至Excel
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = om.GetExportOrderByTerm("tb_order.languageVersion='" + Session["language_version"].ToString() + "'");
                ExcelHelper.ExportDataTableToExcel(dt, DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".xls", "订单列表");
            }
            catch { }
        }
    }
}
