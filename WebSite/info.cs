using System;
using System.Data;

namespace WebSite
{
    /// <summary>
    /// 商店设置（DB_Shopconfig 第 1 行）、当前语言和模板；WebSite.admin.info 与 Maticsoft.Common.info 由此派生
    /// </summary>
    public class info
    {
        /// <summary>
        /// 商店设置中 key 列的值
        /// </summary>
        public static string info1(string s, string key)
        {
            DataTable dt = SQLAccess.GreatDs("select * from DB_Shopconfig where shopid=1").Tables[0];
            if (dt.Rows.Count == 0 || !dt.Columns.Contains(key))
                return "";
            return dt.Rows[0][key].ToString();
        }

        /// <summary>
        /// 当前语言的编号：默认语言（DB_Language.istrue=1），没有时为 1
        /// </summary>
        public static string languages(string s)
        {
            DataTable dt = SQLAccess.GreatDs("select top 1 languageid from DB_Language where istrue=1 order by languageid").Tables[0];
            return dt.Rows.Count == 0 ? "1" : dt.Rows[0]["languageid"].ToString();
        }

        /// <summary>
        /// 当前模板的编号（DB_Model.visible=1，模板页所选，Flash 设置页所示），没有时为 1
        /// </summary>
        public static string model(string s)
        {
            DataTable dt = SQLAccess.GreatDs("select top 1 modelid from DB_Model where visible=1 order by modelid").Tables[0];
            return dt.Rows.Count == 0 ? "1" : dt.Rows[0]["modelid"].ToString();
        }
    }
}
