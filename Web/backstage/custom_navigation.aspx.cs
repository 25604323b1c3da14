/*
 * Adds or edits a custom navigation entry in the backstage area. Page_Load redirects to login.html
 * when there is no "admin_user" session. On first load with "ot=ed" and an "id", it fills the
 * title, URL and sort order boxes through CustomNavigationBind. GetTitle applies the same test to
 * choose the heading. btnSubmit_Click copies the boxes and the session's language version into the
 * shared CustomNavigation instance before calling ModifyCustomNavigation or AddCustomNavigation.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Models;
using BLL;

namespace Web.backstage
{
    /// <summary>
    /// 自定义导航
    /// </summary>
    public partial class custom_navigation : System.Web.UI.Page
    {
        // 实例化一个CustomNavigation的Manager
        protected CustomNavigationManager cnm = new CustomNavigationManager();
        // 实例化一个CustomNavigation的Models
        protected CustomNavigation cn = new CustomNavigation();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // 判断是否已经登录
            if (System.Web.HttpContext.Current.Session["admin_user"] == null)
            {
                // Top-level navigation replaces any enclosing frameset, and Response.End stops the
                // rest of the page from running.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }

            // Values are loaded only on the first request so that a postback keeps the edited
            // text.
            if (!IsPostBack)
            {
                // 判断跳转来的页面是否包含修改标识
                if (Request.QueryString["ot"] != null)
                {
                    // 判断是否属于编辑状态
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        CustomNavigationBind();
                }
            }
        }

        /// <summary>
        /// 获取标题
        /// </summary>
        /// <returns>StringBuilder</returns>
        public StringBuilder GetTitle()
        {
            // Returns an empty builder when "ot" is missing; any other "ot" without the edit pair
            // gives the add heading.
            StringBuilder title = new StringBuilder();
            try
            {
                // 判断跳转来的页面是否包含修改标识
                if (Request.QueryString["ot"] != null)
                {
                    // 判断是否属于编辑状态
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        title.Append("编辑导航");
                    else
                        title.Append("添加导航");
                }
            }
            catch
            {

            }
            return title;
        }

        /// <summary>
        /// 绑定菜单
        /// </summary>
        private void CustomNavigationBind()
        {
            // 当页面是编辑状态时绑定记录
            try
            {
                // 通过ID获取记录集
                DataTable dt = cnm.GetCustomNavigationById(Convert.ToInt32(Request.QueryString["id"]));

                // 判断记录数
                if (dt.Rows.Count > 0)
                {
                    // Only the first matching row fills the boxes. An id with no record leaves
                    // them empty, and a non-numeric id throws and is swallowed by the catch.
                    DataRow dr = dt.Rows[0];
                    txtTitle.Value = dr["title"].ToString();
                    txtUrl.Value = dr["url"].ToString();
                    txtSortOrder.Value =dr["sortOrder"].ToString();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 表单提交  添加/修改菜单
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // 获取当前URL
            string URL =HttpContext.Current.Request.Url.PathAndQuery;

            // Every failure inside, including parse errors, ends in the catch, which shows the
            // update or add failure alert according to the same edit test.
            try
            {
                // 为实例赋值
                cn.Title = txtTitle.Value;
                cn.Url = txtUrl.Value;
                // The sort order must be integer text: "5" becomes 5, while an empty or
                // non-numeric box throws FormatException and the save is reported as failed.
                cn.SortOrder = Convert.ToInt32(txtSortOrder.Value);
                // Page_Load does not check "language_version", so if that session value is
                // missing, ToString throws here and the save is reported as failed.
                cn.LanguageVersion = Session["language_version"].ToString();
       
                // 判断是否属于编辑状态
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    // 执行编辑
                    cn.Id = Convert.ToInt32(Request.QueryString["id"]);
                    // On success the alert is followed by navigation to
                    // custom_navigation_list.aspx; on failure the user stays on the form.
                    if (cnm.ModifyCustomNavigation(cn))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"custom_navigation_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else
                {
                    // 执行添加
                    if (cnm.AddCustomNavigation(cn))
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"custom_navigation_list.aspx\";</script>");
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                }
            }
            catch
            {
                // 判断是否属于编辑状态
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    // 脚本提示更新失败
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                else
                    // 脚本提示添加失败
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
            }
        }
    }
}
