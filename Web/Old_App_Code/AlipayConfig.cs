using System;
using System.Configuration;

namespace Web.Old_App_Code
{
    /// <summary>
    /// 支付宝接口配置（合作身份者ID与安全校验码取自web.config的appSettings：AlipayPartner、AlipayKey）
    /// </summary>
    public class AlipayConfig
    {
        /// <summary>
        /// 合作身份者ID
        /// </summary>
        public string Partner
        {
            get { return ConfigurationManager.AppSettings["AlipayPartner"] ?? ""; }
        }

        /// <summary>
        /// 交易安全校验码
        /// </summary>
        public string Key
        {
            get { return ConfigurationManager.AppSettings["AlipayKey"] ?? ""; }
        }

        /// <summary>
        /// 字符编码格式
        /// </summary>
        public string Input_charset
        {
            get { return "utf-8"; }
        }

        /// <summary>
        /// 签名方式
        /// </summary>
        public string Sign_type
        {
            get { return "MD5"; }
        }

        /// <summary>
        /// 访问模式
        /// </summary>
        public string Transport
        {
            get { return "https"; }
        }
    }
}
