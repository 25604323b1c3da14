using System;
using System.IO;
using System.Text;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 支付宝接口公用函数
    /// </summary>
    public class AlipayFunction
    {
        /// <summary>
        /// 写日志（文件夹不存在时创建；写日志失败不影响通知处理）
        /// </summary>
        /// <param name="sPath">日志文件物理路径</param>
        /// <param name="sWord">日志内容</param>
        public static void log_result(string sPath, string sWord)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                File.WriteAllText(sPath, sWord, Encoding.UTF8);
            }
            catch
            { }
        }
    }
}
