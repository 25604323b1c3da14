/*
 * Lets the admin choose which top-level categories of the session's language version appear in
 * four navigation groups, told apart by navigation type 0 to 3. Each of the four Bind methods
 * returns checkbox HTML, one box per top-level category, and checks the boxes already stored for
 * its type. btnSubmit_Click syncs each group with the posted boxes: it deletes stored rows whose
 * box was unchecked and adds checked categories not yet stored. Limits for the groups are read
 * from appSettings and, for modules, from home.xml on first load. Page_Load checks the login
 * session before any of this.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Xml;
using BLL;
using Models;

namespace Web.backstage
{
    public partial class navigation_category_set : System.Web.UI.Page
    {
        #region 声明部分

        protected CategoryManager cm = new CategoryManager();
        protected NavigationCategoryManager ncm = new NavigationCategoryManager();
        /// <summary>
        /// A missing appSettings key yields 0, because Convert.ToInt32 of a null string returns 0.
        /// A non-numeric value throws while the page object is being constructed.
        /// </summary>
        protected int menuCategoryMaxCount = Convert.ToInt32(ConfigurationManager.AppSettings["MenuCategoryMaxCount"]);      //导航菜单栏目的最大数目
        protected int newsCategoryMaxCount = Convert.ToInt32(ConfigurationManager.AppSettings["NewsCategoryMaxCount"]);      //新闻信息栏目的最大数目
        protected int promotionCategoryMaxCount = Convert.ToInt32(ConfigurationManager.AppSettings["PromotionCategoryMaxCount"]);      //促销园地栏目的最大数目
        /// <summary>
        /// Set from home.xml only on first load, so it stays 0 on postbacks.
        /// </summary>
        protected int moduleCategoryMaxCount = 0;         //调用模块的最大数目

        #endregion

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed. Without them the top frame goes to login.html and
            // Response.End stops the request.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");     //如果非正常登录
                Response.End();
            }
            if (!IsPostBack)
            {
                // The module limit is the count attribute of home_ad/category_ad in
                // /cn/xml/home.xml. This path is fixed and does not follow the session language
                // version, and a missing file or element throws outside any try.
                XmlDocument xd = new XmlDocument();
                xd.Load(Server.MapPath("/cn/xml/home.xml"));
                moduleCategoryMaxCount = Convert.ToInt32(((XmlElement)xd.SelectSingleNode("home_ad/category_ad")).GetAttribute("count"));     //栏目广告个数
            }
        }

        //导航菜单
        protected StringBuilder MenuCategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtCategory = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", Session["language_version"].ToString(), -1);       //获取所有一级栏目
                DataTable dt = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(0, Session["language_version"].ToString());
                ArrayList al = new ArrayList();
                // Stored ids are collected as ints so they compare equal to the int produced from
                // each categoryIdentity below. For example, stored 5 and 9 leave only those two
                // boxes checked.
                foreach (DataRow dr in dt.Rows)
                {
                    al.Add(Convert.ToInt32(dr["category"]));
                }
                foreach (DataRow dr in dtCategory.Rows)
                {
                    // Every box shares the name menuCategory, so the browser posts all checked
                    // values as one comma-joined field that btnSubmit_Click reads.
                    if (al.Contains(Convert.ToInt32(dr["categoryIdentity"])))
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"menuCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" checked=\"checked\" />" + dr["categoryName"] + "");        //cb为输入域的ID属性的前两位
                    else
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"menuCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" />" + dr["categoryName"] + "");
                }
            }
            catch { }
            // The catch is empty, so a failure mid-loop returns whatever HTML was built so far.
            return sb;
        }

        //新闻信息
        protected StringBuilder NewsCategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtCategory = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", Session["language_version"].ToString(), -1);       //获取所有一级栏目
                // Works like MenuCategoryBind, but reads navigation type 1 and names the boxes
                // newsCategory to match the submit handler.
                DataTable dt = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(1, Session["language_version"].ToString());
                ArrayList al = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    al.Add(Convert.ToInt32(dr["category"]));
                }
                foreach (DataRow dr in dtCategory.Rows)
                {
                    if (al.Contains(Convert.ToInt32(dr["categoryIdentity"])))
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"newsCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" checked=\"checked\" />" + dr["categoryName"] + "");        //cb为输入域的ID属性的前两位
                    else
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"newsCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" />" + dr["categoryName"] + "");
                }
            }
            catch { }
            return sb;
        }

        //促销园地
        protected StringBuilder PromotionCategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtCategory = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", Session["language_version"].ToString(), -1);       //获取所有一级栏目
                // Works like MenuCategoryBind, but reads navigation type 2 and names the boxes
                // promotionCategory.
                DataTable dt = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(2, Session["language_version"].ToString());
                ArrayList al = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    al.Add(Convert.ToInt32(dr["category"]));
                }
                foreach (DataRow dr in dtCategory.Rows)
                {
                    if (al.Contains(Convert.ToInt32(dr["categoryIdentity"])))
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"promotionCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" checked=\"checked\" />" + dr["categoryName"] + "");        //cb为输入域的ID属性的前两位
                    else
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"promotionCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" />" + dr["categoryName"] + "");
                }
            }
            catch { }
            return sb;
        }

        //调用模块
        protected StringBuilder ModuleCategoryBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                DataTable dtCategory = cm.GetCategoryByParentIdAndLanguageVersionAndIsShow("00000000-0000-0000-0000-000000000000", Session["language_version"].ToString(), -1);       //获取所有一级栏目
                // Works like MenuCategoryBind, but reads navigation type 3 and names the boxes
                // moduleCategory.
                DataTable dt = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(3, Session["language_version"].ToString());
                ArrayList al = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    al.Add(Convert.ToInt32(dr["category"]));
                }
                foreach (DataRow dr in dtCategory.Rows)
                {
                    if (al.Contains(Convert.ToInt32(dr["categoryIdentity"])))
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"moduleCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" checked=\"checked\" />" + dr["categoryName"] + "");        //cb为输入域的ID属性的前两位
                    else
                        sb.AppendLine("<input id=\"cb" + dr["categoryIdentity"] + "\" name=\"moduleCategory\" value=\"" + dr["categoryIdentity"] + "\" type=\"checkbox\" />" + dr["categoryName"] + "");
                }
            }
            catch { }
            return sb;
        }

        #endregion

        #region 按钮事件

        //导航菜单
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The four groups run in sequence inside one try. An exception in any group skips the
            // groups after it, keeps the changes already made and shows the failure alert instead.
            try
            {
                ArrayList al;
                ArrayList alExit;
                //菜单栏目添加和修改
                if (Request.Form["menuCategory"] != null)
                {
                    string menuCategory = Request.Form["menuCategory"];
                    // Posted values stay strings, so the removal test compares them with
                    // category.ToString(). For example, posting "3,7" when 3 and 5 are stored
                    // deletes the row for 5, keeps 3 and adds 7.
                    al =ArrayList.Adapter(menuCategory.Split(','));														//获取复选框中的值

                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(0, Session["language_version"].ToString());
                    alExit = new ArrayList();
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        // alExit collects the stored ids as ints for the add check below, while
                        // deletion is decided against the posted strings on the same pass.
                        alExit.Add(Convert.ToInt32(dr["category"]));
                        if (!al.Contains(dr["category"].ToString()))
                            ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                    // Only checked categories that are not already stored are inserted, so
                    // resubmitting an unchanged selection writes nothing.
                    foreach (string strCategory in al)
                    {
                        NavigationCategory nc = new NavigationCategory();
                        nc.Category = Convert.ToInt32(strCategory);
                        nc.NavigationType = 0;
                        nc.LanguageVersion = Session["language_version"].ToString();
                        if (!alExit.Contains(nc.Category))
                            ncm.AddNavigationCategory(nc);
                    }
                }
                else
                {
                    // A group with no box checked is absent from the post entirely, so every
                    // stored row of type 0 is deleted.
                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(0, Session["language_version"].ToString());
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                }
                //新闻信息栏目添加和修改
                if (Request.Form["newsCategory"] != null)
                {
                    string newsCategory = Request.Form["newsCategory"];
                    // Same sync as the menu group, applied to navigation type 1 with the
                    // newsCategory field.
                    al = ArrayList.Adapter(newsCategory.Split(','));														//获取复选框中的值

                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(1, Session["language_version"].ToString());
                    alExit = new ArrayList();
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        alExit.Add(Convert.ToInt32(dr["category"]));
                        if(!al.Contains(dr["category"].ToString()))
                            ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                    foreach (string strCategory in al)
                    {
                        NavigationCategory nc = new NavigationCategory();
                        nc.Category = Convert.ToInt32(strCategory);
                        nc.NavigationType = 1;
                        nc.LanguageVersion = Session["language_version"].ToString();
                        if(!alExit.Contains(nc.Category))
                            ncm.AddNavigationCategory(nc);
                    }
                }
                else
                {
                    // No news box was checked, so every stored type 1 row is removed.
                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(1, Session["language_version"].ToString());
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                }
                //促销园地栏目添加和修改
                if (Request.Form["promotionCategory"] != null)
                {
                    string promotionCategory = Request.Form["promotionCategory"];
                    // Same sync applied to navigation type 2 with the promotionCategory field.
                    al = ArrayList.Adapter(promotionCategory.Split(','));														//获取复选框中的值

                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(2, Session["language_version"].ToString());
                    alExit = new ArrayList();
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        alExit.Add(Convert.ToInt32(dr["category"]));
                        if (!al.Contains(dr["category"].ToString()))
                            ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                    foreach (string strCategory in al)
                    {
                        NavigationCategory nc = new NavigationCategory();
                        nc.Category = Convert.ToInt32(strCategory);
                        nc.NavigationType = 2;
                        nc.LanguageVersion = Session["language_version"].ToString();
                        if(!alExit.Contains(nc.Category))
						    ncm.AddNavigationCategory(nc);
                    }
                }
                else
                {
                    // No promotion box was checked, so every stored type 2 row is removed.
                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(2, Session["language_version"].ToString());
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                }
                //栏目广告栏目添加和修改
                if (Request.Form["moduleCategory"] != null)
                {
                    string moduleCategory = Request.Form["moduleCategory"];
                    // Same sync applied to navigation type 3 with the moduleCategory field.
                    al = ArrayList.Adapter(moduleCategory.Split(','));														//获取复选框中的值

                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(3, Session["language_version"].ToString());
                    alExit = new ArrayList();
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        alExit.Add(Convert.ToInt32(dr["category"]));
                        if(!al.Contains(dr["category"].ToString()))
                            ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                    foreach (string strCategory in al)
                    {
                        NavigationCategory nc = new NavigationCategory();
                        nc.Category = Convert.ToInt32(strCategory);
                        nc.NavigationType = 3;
                        nc.LanguageVersion = Session["language_version"].ToString();
                        if (!alExit.Contains(nc.Category))
						    ncm.AddNavigationCategory(nc);
                    }
                }
                else
                {
                    // No module box was checked, so every stored type 3 row is removed.
                    DataTable dtNavCategory = ncm.GetNavigationCategoryByNavigationTypeAndLanguageVersion(3, Session["language_version"].ToString());
                    foreach (DataRow dr in dtNavCategory.Rows)
                    {
                        ncm.DeleteNavigationCategory(Convert.ToInt32(dr["id"]));
                    }
                }

                // After all four groups succeed, an alert confirms the update and the page reloads
                // so the checkboxes show the stored state.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"navigation_category_set.aspx\";</script>");
            }
            catch
            {
                // Groups processed before the failure keep their changes; the reload shows what
                // was actually stored.
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");location.href=\"navigation_category_set.aspx\";</script>");
            }
        }

        #endregion
    }
}
