// Stand-in for the PayPal SDK for .NET (paypal_base.dll, namespace com.paypal.sdk.util), written from
// this project's callers: NVPCodec holds the name/value pairs of an NVP request or answer.
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace com.paypal.sdk.util
{
    /// <summary>
    /// Name/value pairs, encoded as "NAME=value&amp;NAME2=value2" with URL-encoded values.
    /// </summary>
    public class NVPCodec : NameValueCollection
    {
        /// <summary>
        /// Encodes the pairs into an NVP string.
        /// </summary>
        public string Encode()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string name in AllKeys)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(HttpUtility.UrlEncode(name)).Append('=').Append(HttpUtility.UrlEncode(this[name]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds the pairs of an NVP string.
        /// </summary>
        public void Decode(string nvpstring)
        {
            Clear();
            foreach (string pair in (nvpstring ?? "").Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int eq = pair.IndexOf('=');
                string name = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                this[name] = eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1));
            }
        }
    }
}
