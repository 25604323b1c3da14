using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ShopTests.Web
{
    /// <summary>
    /// The payment callbacks with the payment stand-ins as they answer by themselves: nothing is paid.
    /// (Only code in the site's own process can make them answer paid, so that path is not run from here.)
    /// </summary>
    public class PaymentTests
    {
        private static (int user, string orderNo) UnpaidOrder()
        {
            var user = Browser.NewMember("m" + Guid.NewGuid().ToString("N")[..12], "x");
            var no = "PM_" + Guid.NewGuid().ToString("N")[..12];
            Browser.Scalar("web", $"insert into tb_order(orderNo,orderUser,orderTotal,presentedIntegra) values('{no}',{user},25,10)");
            return (user, no);
        }

        private static object PayStatus(string no) => Browser.Scalar("web", $"select payStatus from tb_order where orderNo='{no}'");

        /// <summary>Alipay's MD5 signature: the non-empty fields but sign and sign_type, by name, joined, with the key.</summary>
        private static string AlipaySign(IDictionary<string, string> fields)
        {
            var key = XDocument.Load(Browser.WebRootPath("web.config")).Descendants("add")
                .FirstOrDefault(a => (string)a.Attribute("key") == "AlipayKey")?.Attribute("value")?.Value ?? "";
            var text = string.Join("&", fields.Where(f => f.Key != "sign" && f.Key != "sign_type" && f.Value != "")
                .OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value));
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text + key))).ToLowerInvariant();
        }

        private static Dictionary<string, string> Notify(string no) => new()
        {
            ["notify_id"] = Guid.NewGuid().ToString("N"), ["out_trade_no"] = no, ["trade_no"] = "2026" + no, ["total_fee"] = "25.00",
            ["subject"] = "订单" + no, ["body"] = "订单" + no, ["buyer_email"] = "buyer@example.com", ["trade_status"] = "TRADE_SUCCESS", ["sign_type"] = "MD5"
        };

        [Fact]
        public async Task AlipayNotifyLeavesTheOrderUnpaidWhenTheGatewayDoesNotConfirm()
        {
            var (_, no) = UnpaidOrder();
            var fields = Notify(no);
            fields["sign"] = AlipaySign(fields);
            Assert.Equal("fail", await new Browser().PostFields(Browser.Web + "/alipay/notify_url.aspx", fields));
            Assert.Equal(0, Convert.ToInt32(PayStatus(no)));
        }

        [Fact]
        public async Task AlipayNotifySignsTheFieldsAndRefusesAWrongSign()
        {
            var (_, no) = UnpaidOrder();
            var fields = Notify(no);
            fields["sign"] = "0123456789abcdef0123456789abcdef";
            Assert.Equal("fail", await new Browser().PostFields(Browser.Web + "/alipay/notify_url.aspx", fields));
            Assert.Equal(0, Convert.ToInt32(PayStatus(no)));
            // The notify logs the sign it got and the one it computed itself from the fields and the key.
            var log = Directory.GetFiles(Browser.WebRootPath("alipay/log"), "*.txt", SearchOption.AllDirectories)
                .Select(File.ReadAllText).Single(t => t.Contains("out_trade_no=" + no + "&"));
            var m = Regex.Match(log, "sign=(\\w+)&mysign=(\\w+)");
            Assert.Equal(fields["sign"], m.Groups[1].Value);
            Assert.Equal(AlipaySign(fields), m.Groups[2].Value);
        }

        [Fact]
        public async Task PayPalReturnLeavesTheOrderUnpaidAndSaysSo()
        {
            var (_, no) = UnpaidOrder();
            var b = new Browser();
            await b.Get($"{Browser.Web}/paypal/DoExpressCheckoutByPaypal.aspx?token=EC-{no}&PayerID=P1&OrderID={no}&pt=1&amount=25&currency=USD&paymentType=Sale");
            Assert.Contains("/paypal/APIError.aspx", b.Url);
            Assert.Contains("Failure", b.Html);
            Assert.Equal(0, Convert.ToInt32(PayStatus(no)));
        }
    }
}
