using System;
using com.paypal.sdk.services;

namespace Web.Old_App_Code
{
    /// <summary>
    /// PayPal接口
    /// </summary>
    public class PayPalAPI
    {
        /// <summary>
        /// 初始化PayPal NVP接口调用对象
        /// </summary>
        /// <returns>NVP接口调用对象</returns>
        public static NVPCallerServices PayPalAPIInitialize()
        {
            return new NVPCallerServices();
        }
    }
}
