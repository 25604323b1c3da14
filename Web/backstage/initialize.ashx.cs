/*
 * Resets the site, but only for a session whose admin_user is in group 1; anyone else is
 * redirected to login.html. It runs InitializeManager.Initialize and then empties eight upload
 * folders under /cn with the recursive DeleteFolder. Success and failure both end on index.html.
 */
using Models;
using BLL;
using System.Web;
using System.Web.Services;
using System.IO;

namespace Web.backstage
{
    /// <summary>
    /// 网站初始化处理页
    /// </summary>
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [WebService(Namespace = "http://tempuri.org/")]
    public class initialize : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// A new handler is built per request, since IsReusable is false, so each run gets its own
        /// manager.
        /// </summary>
        protected InitializeManager im = new InitializeManager();
        /// <summary>
        /// 处理页面响应
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            //只有超级管理员可以初始化网站
            if (context.Session["admin_user"] == null || (context.Session["admin_user"] as Admin).GroupId != 1)
                context.Response.Redirect("login.html");
            try
            {
                // Initialization runs before any folder is touched, so if it throws, no files are
                // deleted.
                im.Initialize();
                // MapPath turns each site-rooted path into the absolute disk path that
                // DeleteFolder expects.
                DeleteFolder(context.Server.MapPath("/cn/brand_logo"));
                DeleteFolder(context.Server.MapPath("/cn/frend_link_logo"));
                DeleteFolder(context.Server.MapPath("/cn/goods/big"));
                DeleteFolder(context.Server.MapPath("/cn/goods/small"));
                DeleteFolder(context.Server.MapPath("/cn/goods/thumb"));
                DeleteFolder(context.Server.MapPath("/cn/group_buy"));
                DeleteFolder(context.Server.MapPath("/cn/points_for"));
                DeleteFolder(context.Server.MapPath("/cn/specifications_value"));
                context.Response.Redirect("index.html");
            }
            catch
            {
                context.Response.Redirect("index.html");
            }
        }
        #region 删除文件
        /// <summary>
        /// 删除文件夹中的所有文件
        /// </summary>
        /// <param name="dir">文件夹的绝对路径</param>
        public void DeleteFolder(string dir)
        {
            // A missing folder is skipped silently, so initialization still proceeds when some
            // folders were never created.
            if (Directory.Exists(dir)) //如果存在这个文件夹则删除其中的文件
            {
                // Entries include both files and subfolders; subfolders are recursed into and
                // emptied but not removed, so the folder tree survives.
                foreach (string d in Directory.GetFileSystemEntries(dir))
                {
                    if (File.Exists(d))
                        File.Delete(d); //直接删除其中的文件  
                    else
                        DeleteFolder(d);
                }
            }
        }
        #endregion
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
