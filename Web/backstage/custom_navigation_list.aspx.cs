using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Models;
using BLL;
using System.IO;
using Web.Old_App_Code;


namespace Web.backstage
{
    public partial class custom_navigation_list : System.Web.UI.Page
    {
        protected CustomNavigationManager cnm = new CustomNavigationManager();
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();


        //分页参数
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected string order = "id";
        protected int ot = 1;

        private static readonly string[] sortFields = { "id", "title", "url", "sortOrder", "createTime" };
        private const string viewStateMacModifier = "custom_navigation_list";

        protected void Page_Load(object sender, EventArgs e)
        {

            if(HttpContext.Current.Session["admin_user"]==null || HttpContext.Current.Session["language_version"]==null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            if (!IsPostBack)
            {
                btnDelete.Attributes.Add("disabled", "disabled");
                CustomNavigationBind();
            }

        }

        private void CustomNavigationBind()
        {
            try{
                    if (Request.QueryString["p"] != null)
                        pageIndex = int.Parse(Request.QueryString["p"]);

                    if (Request.QueryString["ps"] != null)
                        pageSize = Convert.ToInt32(Request.QueryString["ps"]);

                    if (Request.QueryString["or"] != null && Array.Exists(sortFields, f => string.Equals(f, Request.QueryString["or"], StringComparison.OrdinalIgnoreCase)))
                        this.order = Request.QueryString["or"];

                    if (Request.QueryString["ot"] != null)
                        this.ot = Convert.ToInt32(Request.QueryString["ot"]);

            
            pl.TblName = "tb_customNavigation";
            pl.StrGetFields = "id,title,url,sortOrder,Convert(nvarchar(10),createTime,121) as createTime";
            pl.FldName = order;
            pl.PageSize = pageSize;
            pl.PageIndex = pageIndex;
            pl.DoCount = 1;
            pl.OrderType = ot;
            pl.StrWhere = "languageVersion='" + Session["language_version"].ToString().Replace("'", "''") + "'";
            total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
            pl.DoCount = 0;

            DataTable dt = plm.GetPageList(pl);

            PageListNo pln=new PageListNo();
            pln.DelPageSize(dt, total);

            if (dt.Rows.Count == 0)
                btnDelete.Visible = false;

            rptNavigation.DataSource = dt.DefaultView;
            rptNavigation.DataBind();

            }catch{}

        }


        protected void btnDelete_Click(object sender, EventArgs e)
        {

            string gid = Request.Form["Item"];

            if (gid.Contains(","))
            {
                string[] gidStr=gid.Split(',');

                foreach (string str in gidStr)
                {
                    cnm.DeleteCustomNavigation(Convert.ToInt32(str));
                }
            }
            else
            {
                cnm.DeleteCustomNavigation(Convert.ToInt32(gid));
            }

            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);

        }



        //绑定ItemCommand事件
        protected void rptNavigation_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string _url = HttpContext.Current.Request.Url.PathAndQuery;
            int id = Convert.ToInt32(e.CommandArgument);

            if (e.CommandName == "del")
            {
                if (cnm.DeleteCustomNavigation(id))
                    Response.Redirect(_url);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + _url + "';</script>");

            }

        }



        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            LosFormatter mFormatter = new LosFormatter(true, ViewStateCompression.MacKey);
            StringWriter mWriter = new StringWriter();

            mFormatter.Serialize(mWriter, pViewState);
            string mViewStateStr = mWriter.ToString();
            byte[] pViewStateByteArray = Convert.FromBase64String(mViewStateStr);
            pViewStateByteArray = ViewStateCompression.Compress(pViewStateByteArray);
            mViewStateStr = Convert.ToBase64String(pViewStateByteArray);
            ClientScript.RegisterHiddenField("__MSPVSTATE", mViewStateStr);
        }

        protected override object LoadPageStateFromPersistenceMedium()
        {
            string mViewState = Request.Form.Get("__MSPVSTATE");
            byte[] pViewStateByteArray = Convert.FromBase64String(mViewState);
            pViewStateByteArray = ViewStateCompression.DeCompress(pViewStateByteArray);
            LosFormatter mFormatter = new LosFormatter(true, ViewStateCompression.MacKey);
            object mViewState1 = mFormatter.Deserialize(Convert.ToBase64String(pViewStateByteArray));
            return mViewState1;
        }


    }
}
