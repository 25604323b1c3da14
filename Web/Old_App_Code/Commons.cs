/*
 * Provides file-system helpers. DelOrderImg deletes three image files given as site-relative
 * paths. FolderCopy copies a directory tree into a target folder and creates the target first. It
 * hands entries whose name equals an item in its fixed list to DirectoryCopy and recurses into
 * itself for every other subfolder. DirectoryCopy copies a tree without creating its own target
 * folder, so its callers create that folder before each call.
 */
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace Web.Old_App_Code
{
    /// <summary>
    /// Commons 的摘要说明
    /// </summary>
    public class Commons
    {
        /// <summary>
        /// 删除订单图片
        /// </summary>
        /// <param name="bigImg"></param>
        /// <param name="smallImg"></param>
        /// <param name="thumbImg"></param>
        public void DelOrderImg(string bigImg, string smallImg, string thumbImg)
        {
            // All three deletions share one try block. A failure on one path, such as the mapping
            // step rejecting it, silently skips the deletions that follow.
            try
            {
                File.Delete(HttpContext.Current.Server.MapPath(bigImg));
                File.Delete(HttpContext.Current.Server.MapPath(smallImg));
                File.Delete(HttpContext.Current.Server.MapPath(thumbImg));
            }
            catch
            { }
        }

        /// <summary>
        /// 文件夹拷贝
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        public void FolderCopy(string sourcePath,string targetPath)
        {
            // Entry names compared against this list use forward slashes, and a match is exact and
            // case-sensitive.
            string[] filesName=new string[]{"zh-cn/file_root","zh-cn/images","zh-cn/js","zh-cn/media","zh-cn/admin/css","zh-cn/admin/images","zh-cn/admin/js","zh-cn/admin/user_upload_file_root","zh-cn/admin/video_skins"};
            try
            {
                if (Directory.Exists(sourcePath))
                {
                    // The target is created up front, and CreateDirectory does nothing if the
                    // folder already exists. The File.Copy calls below rely on it.
                    Directory.CreateDirectory(targetPath);
                    DirectoryInfo dir_info = new DirectoryInfo(sourcePath);
                    FileSystemInfo[] list = dir_info.GetFileSystemInfos();
                    foreach (FileSystemInfo file in list)
                    {
                        string name = file.Name;
                        // Find returns null when there is no match, so a non-empty result means
                        // the entry's name equals a listed item.
                        if (!string.IsNullOrEmpty(filesName.ToList().Find(p => p == name)))
                        {
                            if (!Directory.Exists(targetPath + "/" + name))
                                Directory.CreateDirectory(targetPath + "/" + name);
                            DirectoryCopy(file.FullName, targetPath + "/" + name);
                        }
                        else
                        {
                            if(file is FileInfo)
                            {
                                // Passing true overwrites files that already exist in the target.
                                File.Copy((file as FileInfo).FullName, targetPath + "/" + name, true);
                            }
                            else
                            {
                                if (!Directory.Exists(targetPath + "/" + name))
                                    Directory.CreateDirectory(targetPath + "/" + name);
                                // Recursion re-enters FolderCopy, so the name list is checked
                                // again at every depth, not only at the top level.
                                FolderCopy(file.FullName, targetPath + "/" + name);
                            }
                        }
                    }
                }
            }
            catch
            { throw; }
        }

        /// <summary>
        /// 文件夹拷贝
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        public void DirectoryCopy(string sourcePath, string targetPath)
        {
            try
            {
                if (Directory.Exists(sourcePath))
                {
                    DirectoryInfo dir_info = new DirectoryInfo(sourcePath);
                    FileSystemInfo[] list = dir_info.GetFileSystemInfos();
                    foreach (FileSystemInfo file in list)
                    {
                        string name = file.Name;
                        if (file is FileInfo)
                        {
                            // Unlike FolderCopy, this method never creates targetPath itself, so
                            // the copy fails if the caller has not created that folder first.
                            File.Copy((file as FileInfo).FullName, targetPath + "/" + name, true);

                        }
                        else
                        {
                            // The subfolder is created before recursing because the recursive call
                            // copies files straight into it.
                            if (!Directory.Exists(targetPath + "/" + name))
                                Directory.CreateDirectory(targetPath + "/" + name);
                            DirectoryCopy(file.FullName, targetPath + "/" + name);
                        }
                    }
                }
            }
            catch
            { throw; }
        }
    }
}
