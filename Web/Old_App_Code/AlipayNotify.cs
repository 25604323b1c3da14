using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 支付宝通知处理：按通知参数与安全校验码计算签名，并向支付宝核实通知
    /// </summary>
    public class AlipayNotify
    {
        /// <summary>
        /// 向支付宝网关核实notify_id的替身：本项目不连接支付宝，默认一律答"false"（未验证）。
        /// 只有同一进程内的测试代码可以设置它（传入notify_id，返回网关应答）；没有任何配置或密钥能让它答"true"。
        /// </summary>
        public static Func<string, string> GatewayCheck { get; set; }

        private string preSignStr = "";
        private string mysign = "";
        private string responseTxt = "false";

        /// <summary>
        /// 构造函数：计算签名并核实通知
        /// </summary>
        /// <param name="inputPara">通知返回的参数</param>
        /// <param name="notify_id">通知验证ID</param>
        /// <param name="partner">合作身份者ID</param>
        /// <param name="key">交易安全校验码</param>
        /// <param name="input_charset">编码格式</param>
        /// <param name="sign_type">签名方式（仅支持MD5）</param>
        /// <param name="transport">访问模式</param>
        public AlipayNotify(SortedDictionary<string, string> inputPara, string notify_id, string partner, string key, string input_charset, string sign_type, string transport)
        {
            preSignStr = CreateLinkString(FilterPara(inputPara));
            mysign = BuildMysign(preSignStr, key, input_charset);

            Func<string, string> check = GatewayCheck;
            if (check != null && !string.IsNullOrEmpty(notify_id))
                responseTxt = check(notify_id);
        }

        /// <summary>
        /// 支付宝网关核实通知的应答（"true"为已验证）
        /// </summary>
        public string ResponseTxt
        {
            get { return responseTxt; }
        }

        /// <summary>
        /// 本地生成的签名结果
        /// </summary>
        public string Mysign
        {
            get { return mysign; }
        }

        /// <summary>
        /// 待签名的参数字符串
        /// </summary>
        public string PreSignStr
        {
            get { return preSignStr; }
        }

        #region 签名
        /// <summary>
        /// 除去参数中的空值和签名参数（sign、sign_type），并按参数名的字符顺序排序
        /// </summary>
        private static SortedDictionary<string, string> FilterPara(SortedDictionary<string, string> inputPara)
        {
            SortedDictionary<string, string> para = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> temp in inputPara)
            {
                if (temp.Key == null || temp.Key.ToLower() == "sign" || temp.Key.ToLower() == "sign_type" || string.IsNullOrEmpty(temp.Value))
                    continue;
                para.Add(temp.Key, temp.Value);
            }
            return para;
        }

        /// <summary>
        /// 把参数拼接成“参数=参数值&amp;参数=参数值”的字符串
        /// </summary>
        private static string CreateLinkString(SortedDictionary<string, string> para)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in para)
            {
                if (prestr.Length > 0)
                    prestr.Append("&");
                prestr.Append(temp.Key + "=" + temp.Value);
            }
            return prestr.ToString();
        }

        /// <summary>
        /// MD5签名：待签名字符串加安全校验码，32位小写
        /// </summary>
        private static string BuildMysign(string prestr, string key, string input_charset)
        {
            StringBuilder sb = new StringBuilder(32);
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.GetEncoding(input_charset).GetBytes(prestr + key)))
                    sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
        #endregion
    }
}
