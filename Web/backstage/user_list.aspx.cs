using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Models;
using System.IO;
using System.Text.RegularExpressions;
using Web.Old_App_Code;

namespace Web.backstage
{
    public partial class user_list : System.Web.UI.Page
    {
        protected UserManager um = new UserManager();
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        protected string order = "id"; //排序
        protected int ot = 1; //1为降序,2为升序

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sT", "<script type=\"text/javascript\">selectIsExitItem(\"selectUser\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                btnDelete.Attributes.Add("disabled", "disabled");
                UserBind();
            }
        }

        /// <summary>
        /// 判断是否为合法的字段名
        /// </summary>
        private static bool IsFieldName(string name)
        {
            return name != null && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_.]*$");
        }

        /// <summary>
        /// 绑定用户列表
        /// </summary>
        private void UserBind()
        {
            try
            {
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                if (Request.QueryString["or"] != null && IsFieldName(Request.QueryString["or"]))
                    order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);

                pl.TblName = "view_user";
                pl.StrGetFields = "id,userRank,rankName,userName,email,convert(varchar(10),registerTime,121) as registerTime,state";
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = ot;

                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsFieldName(Request.QueryString["t"]))
                {
                    kw = Request.QueryString["kw"];
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else
                    pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                DataTable dtCount = plm.GetPageList(pl);
                total = Convert.ToInt32(dtCount.Rows[0]["Total"]);

                pl.DoCount = 0;
                DataTable dtPaget = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dtPaget, total);
                if (dtPaget.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptUser.DataSource = dtPaget.DefaultView;
                rptUser.DataBind();
            }
            catch
            {
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string serials = Request.Form["Item"];
            if (serials.Contains(","))
            {
                string[] array = serials.Split(',');
                foreach (string s in array)
                {
                    um.DeleteUser(Convert.ToInt32(s));
                }
            }
            else
                um.DeleteUser(Convert.ToInt32(serials));
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);

        }

        /// <summary>
        /// 事件响应
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void rptUser_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
           
            int id = Convert.ToInt32(e.CommandArgument);

            switch (e.CommandName)
            {
                case "del":
                    if (um.DeleteUser(id))
                        Response.Redirect(url);
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
                    break;
                default:
                    break;
            }
        }
        #region // ViewState 的压缩与解压
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            LosFormatter lf = new LosFormatter(true, ViewStateCompression.MacKey);
            System.IO.StringWriter writer = new System.IO.StringWriter();
            lf.Serialize(writer, pViewState);
            string vsString = writer.ToString();
            byte[] pBytes = System.Convert.FromBase64String(vsString);
            pBytes = ViewStateCompression.Compress(pBytes);
            vsString = System.Convert.ToBase64String(pBytes);
            this.ClientScript.RegisterHiddenField("__MSPVSTATE", vsString);
        }
        protected override object LoadPageStateFromPersistenceMedium()
        {
            string vsString = Request.Form.Get("__MSPVSTATE");
            byte[] pBytes = System.Convert.FromBase64String(vsString);
            pBytes = ViewStateCompression.DeCompress(pBytes);
            string stateString = System.Convert.ToBase64String(pBytes);
            LosFormatter lf = new LosFormatter(true, ViewStateCompression.MacKey);
            return lf.Deserialize(stateString);
        }
        #endregion
    }
}
