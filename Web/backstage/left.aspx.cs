/*
 * Builds the backstage side menu as HTML, and also offers a site-initialize button and a logout.
 * MenuBind walks the top-level menus and reads the logged-in admin's group. It then renders either
 * a fixed supplier menu or the submenus that group may see, and turns a hard-coded set of menu ids
 * into alert-only links. Page_Load and btnExit_Click share the admin_user and language_version
 * session keys, which drive the redirect to login.html.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BLL;
using Models;

namespace Web.backstage {
    public partial class left : System.Web.UI.Page {
        /// <summary>
        /// Menu and admin-group business objects, created with each page instance and used by
        /// MenuBind.
        /// </summary>
        protected MenuManager mm = new MenuManager();
        protected AdminGroupManager agm = new AdminGroupManager();//管理员组BLL

        protected void Page_Load(object sender, EventArgs e) {
            if (HttpContext.Current.Session["admin_user"] == null && HttpContext.Current.Session["language_version"] == null)
                ClientScript.RegisterStartupScript(this.GetType(), "sJs", "top.location=\"login.html\";", true);
        }

        /// <summary>
        /// 菜单绑定
        /// </summary>
        public StringBuilder MenuBind() {
            // The empty catch below swallows any error, so the caller gets whatever HTML was
            // appended before the failure, or nothing.
            StringBuilder sb = new StringBuilder();
            try {
                // Parent id 0 selects the top-level menus; each one can become an h1 heading plus
                // a content block.
                DataTable dt = mm.GetMenuByParentMenu(0);
                foreach (DataRow dr in dt.Rows) {
                    // The admin is read again for each top-level menu; if no admin is in the
                    // session, this throws and the catch ends the whole menu.
                    Admin admin = Session["admin_user"] as Admin;
                    DataTable agdt = agm.GetAdminGroupById(admin.GroupId);

                    // Child ids in this list are still listed, but as a javascript:void link that
                    // only shows an alert; this check runs before any other id test.
                    ArrayList lock_level = new ArrayList();//加锁菜单
                    lock_level.Add(13);
                    lock_level.Add(14);
                    lock_level.Add(15);
                    lock_level.Add(19);
                    lock_level.Add(22);
                    lock_level.Add(23);
                    lock_level.Add(24);
                    lock_level.Add(27);
                    lock_level.Add(28);
                    lock_level.Add(36);
                    lock_level.Add(39);
                    lock_level.Add(47);
                    lock_level.Add(50);
                    lock_level.Add(52);
                    // The isSupplier flag of the first group row picks the branch: 1 gives the
                    // fixed supplier menu, any other value the group-permission menu. If the group
                    // lookup returns no rows, Rows[0] throws and the menu stops there.
                    if (Convert.ToInt32(agdt.Rows[0]["isSupplier"]) == 1) {//供应商
                        // The supplier view has only top menus 1 and 3; any other top-level row
                        // adds nothing.
                        if (Convert.ToInt32(dr["id"]) == 1) {
                            DataTable dt1 = mm.GetMenuByParentMenu(Convert.ToInt32(dr["id"]));
                            sb.AppendLine("<h1 class=\"type\">");
                            sb.AppendLine("<a href=\"javascript:void(0)\">" + dr["menuName"].ToString() + "</a></h1>");
                            sb.AppendLine("<div class=\"content\">");
                            sb.AppendLine("<div>");
                            sb.AppendLine("<img src=\"images/menu_topline.gif\" width=\"182\" height=\"5\" /></div>");
                            sb.AppendLine("<ul class=\"MM\">");
                            // Under menu 1 a child shows only if it is locked or its id is 10;
                            // e.g. child 10 becomes a real link, child 13 an alert link, child 11
                            // nothing.
                            foreach (DataRow dr1 in dt1.Rows) {
                                if (lock_level.Contains(Convert.ToInt32(dr1["id"])))
                                    sb.AppendLine("<li><a href=\"javascript:void(0)\" onclick=\"alert('体验版此功能未开通！');\" target=\"main\">" + dr1["menuName"].ToString() + "</a></li>");
                                else {
                                    if (Convert.ToInt32(dr1["id"]) == 10)
                                        sb.AppendLine("<li><a href=\"" + dr1["menuUrl"].ToString() + "\" target=\"main\">" + dr1["menuName"].ToString() + "</a></li>");
                                }
                            }
                            sb.AppendLine("</ul>");
                            sb.AppendLine("</div>");
                        }
                        // As with menu 1, the heading is written before the children are checked,
                        // so it appears even if no child qualifies.
                        if (Convert.ToInt32(dr["id"]) == 3) {
                            DataTable dt1 = mm.GetMenuByParentMenu(Convert.ToInt32(dr["id"]));
                            sb.AppendLine("<h1 class=\"type\">");
                            sb.AppendLine("<a href=\"javascript:void(0)\">" + dr["menuName"].ToString() + "</a></h1>");
                            sb.AppendLine("<div class=\"content\">");
                            sb.AppendLine("<div>");
                            sb.AppendLine("<img src=\"images/menu_topline.gif\" width=\"182\" height=\"5\" /></div>");
                            sb.AppendLine("<ul class=\"MM\">");
                            foreach (DataRow dr1 in dt1.Rows) {
                                // The locked test wins, and 23 is in the list, so child 23 here
                                // renders as the alert link rather than through the id check
                                // below.
                                if (lock_level.Contains(Convert.ToInt32(dr1["id"])))
                                    sb.AppendLine("<li><a href=\"javascript:void(0)\" onclick=\"alert('体验版此功能未开通！');\" target=\"main\">" + dr1["menuName"].ToString() + "</a></li>");
                                else {
                                    if (Convert.ToInt32(dr1["id"]) == 23)
                                        sb.AppendLine("<li><a href=\"" + dr1["menuUrl"].ToString() + "\" target=\"main\">" + dr1["menuName"].ToString() + "</a></li>");
                                }
                            }
                            sb.AppendLine("</ul>");
                            sb.AppendLine("</div>");
                        }
                    }
                    else {
                        // Non-supplier children come already filtered by the admin's group.
                        DataTable dt1 = mm.GetMenuByAdminGroupAndParentMenu(admin.GroupId, Convert.ToInt32(dr["id"]));
                        // A top-level menu with no permitted children is left out entirely,
                        // heading included.
                        if (dt1.Rows.Count > 0) {
                            sb.AppendLine("<h1 class=\"type\">");
                            sb.AppendLine("<a href=\"javascript:void(0)\">" + dr["menuName"].ToString() + "</a></h1>");
                            sb.AppendLine("<div class=\"content\">");
                            sb.AppendLine("<div>");
                            sb.AppendLine("<img src=\"images/menu_topline.gif\" width=\"182\" height=\"5\" /></div>");
                            sb.AppendLine("<ul class=\"MM\">");
                            foreach (DataRow dr1 in dt1.Rows) {
                                if (lock_level.Contains(Convert.ToInt32(dr1["id"])))
                                    sb.AppendLine("<li><a href=\"javascript:void(0)\" onclick=\"alert('体验版此功能未开通！');\" target=\"main\">" + dr1["menuName"].ToString() + "</a></li>");
                                else
                                    sb.AppendLine("<li><a href=\"" + dr1["menuUrl"].ToString() + "\" target=\"main\">" + dr1["menuName"].ToString() + "</a></li>");
                            }
                            sb.AppendLine("</ul>");
                            sb.AppendLine("</div>");
                        }
                    }
                }
            } catch   {
            }
            return sb;
        }

        /// <summary>
        /// 初始化网站显示
        /// </summary>
        /// <returns></returns>
        protected StringBuilder initializeBind() {
            StringBuilder sb = new StringBuilder();
            try {
                if (Session["admin_user"] != null) {
                    // Only group id 1 sees the button; its onclick asks for confirmation, then
                    // sends the top window to initialize.ashx.
                    if ((Session["admin_user"] as Admin).GroupId == 1)//超级管理员
                        sb.AppendLine("<input id=\"btnInitialize\" type=\"button\" value=\"初始化网站\" class=\"formButton\" onclick=\"if(confirm('初始化网站将导致网站数据不可恢复，确定要继续吗？')){top.location='initialize.ashx';}\" />");
                }
            } catch   {
            }
            return sb;
        }

        /// <summary>
        /// Both keys are removed because Page_Load redirects only when both are null; the script
        /// then sends the top window to login.html.
        /// </summary>
        protected void btnExit_Click(object sender, EventArgs e) {
            Session.Remove("admin_user");
            Session.Remove("language_version");
            ClientScript.RegisterStartupScript(this.GetType(), "", "top.location=\"login.html\";", true);
        }
    }
}
