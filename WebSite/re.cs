using System;
using System.Data;
using System.Web;

namespace WebSite
{
    /// <summary>
    /// 公共方法：SQL 文本、分类树、Cookie；WebSite.admin.inc.re 由此派生
    /// </summary>
    public class re : Gift.BLL.re
    {
        /// <summary>
        /// 用于拼入 SQL 文本：单引号成对，null 为空串
        /// </summary>
        public static string replace(string str)
        {
            return str == null ? "" : str.Replace("'", "''");
        }

        /// <summary>
        /// 商品分类 classid 及其全部下级的编号，各以逗号接在 str 之后
        /// </summary>
        public static string returntype(string str, string classid, string languages)
        {
            return str + Tree("DB_Productclass", classid, " and languages=" + Number(languages));
        }

        /// <summary>
        /// 文章分类 classid 及其全部下级的编号，各以逗号接在 str 之后
        /// </summary>
        public static string returnnewstype(string str, string classid, string languages)
        {
            return str + Tree("DB_Newsclass", classid, " and languages=" + Number(languages));
        }

        /// <summary>
        /// 导航栏目 classid 及其全部下级的编号，各以逗号接在 str 之后
        /// </summary>
        public static string returnclass(string str, string classid)
        {
            return str + Tree("DB_Class", classid, "");
        }

        /// <summary>
        /// 商品分类的名称
        /// </summary>
        public static string webinfo(string str, string typeid, string languages)
        {
            DataTable dt = SQLAccess.GreatDs("select classname from DB_Productclass where classid=" + Number(typeid)).Tables[0];
            return dt.Rows.Count == 0 ? "" : dt.Rows[0]["classname"].ToString();
        }

        /// <summary>
        /// 商品分类所属的顶级分类的编号
        /// </summary>
        public static string webinfo2(string str, string typeid, string languages)
        {
            string id = Number(typeid);
            for (int i = 0; i < 20; i++)
            {
                DataTable dt = SQLAccess.GreatDs("select parentid from DB_Productclass where classid=" + id).Tables[0];
                if (dt.Rows.Count == 0 || dt.Rows[0]["parentid"].ToString() == "0" || dt.Rows[0]["parentid"].ToString() == "")
                    break;
                id = dt.Rows[0]["parentid"].ToString();
            }
            return id;
        }

        public static string ReadCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : cookie.Value;
        }

        public static void WriteCookie(string name, string value, int days)
        {
            HttpCookie cookie = new HttpCookie(name, value);
            cookie.Expires = DateTime.Now.AddDays(days);
            HttpContext.Current.Response.Cookies.Add(cookie);
            // .NET also shows a cookie added to the response in Request.Cookies (ReadCookie right after); Mono does not
            HttpContext.Current.Request.Cookies.Set(cookie);
        }

        private static string Tree(string table, string classid, string where)
        {
            string ids = "";
            string level = Number(classid);
            for (int i = 0; i < 20 && level != ""; i++)
            {
                ids += "," + level;
                string next = "";
                foreach (DataRow dr in SQLAccess.GreatDs("select classid from " + table + " where parentid in (" + level + ")" + where).Tables[0].Rows)
                    next += (next == "" ? "" : ",") + dr["classid"].ToString();
                level = next;
            }
            return ids;
        }

        private static string Number(string s)
        {
            int n;
            return int.TryParse(s, out n) ? n.ToString() : "0";
        }
    }
}
