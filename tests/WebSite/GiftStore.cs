using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace ShopTests.WebSite
{
    /// <summary>The rows the gift-card storefront tests shop with (written with SQL under unique names) and the
    /// sign-ins of a gift card and of a member, which read the captcha off the image as a person would.</summary>
    internal static class GiftStore
    {
        public const string Cn = Browser.WebSite + "/cn/";

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..10];

        /// <summary>A number that grows with time: as an order column it puts the newest rows first.</summary>
        public static int First() => -(int)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 100 % 1000000000);

        public static int Insert(string sql) => Convert.ToInt32(Browser.Scalar("website", sql + "; select last_insert_id()"));

        public static string Scalar(string sql) => Convert.ToString(Browser.Scalar("website", sql));

        public static int Category(string name, int parent = 0) =>
            Insert($"insert into DB_Productclass(parentid,classname,visible,languages) values({parent},'{name}',1,1)");

        /// <summary>A shown product in stock (10), market price = price + 10; set = more DB_Shoppro columns.</summary>
        public static int Product(string name, decimal price, int typeid, string set = "")
        {
            var id = Insert($"insert into DB_Shoppro set proname='{name}',procode='NO{name}',typeid={typeid},proprice1={price},proprice3={price + 10},proprice4=0,proscore1=0,proku1=10,visible=1,proisshow=1,languages=1");
            if (set != "") Scalar($"update DB_Shoppro set {set.TrimStart(',')} where proid={id}");
            return id;
        }

        /// <summary>A profession area with one card type in it; returns both ids.</summary>
        public static (int area, int type) CardType(string name)
        {
            var area = Insert($"insert into tbProfessionAreaType(Name) values('{name}区')");
            return (area, Insert($"insert into tbCardType(Name,ProfessionAreaTypeId) values('{name}卡',{area})"));
        }

        /// <summary>A gift card with a numeric code; the zone ends in zoneDays days, the gift mall in mallDays.</summary>
        public static (int id, string code, string password) Card(int type, decimal price, int states = 1, int zoneDays = 30, int mallDays = 60)
        {
            var code = Random.Shared.NextInt64(100000000000, 999999999999).ToString();
            var id = Insert($"insert into DB_Card(cardcode,cardpas,cardprice,cardtypeId,states,starttime,endtime,lasttime) values('{code}','p{code[..4]}',{price},{type},{states},curdate()-interval 1 day,curdate()+interval {zoneDays} day,curdate()+interval {mallDays} day)");
            return (id, code, "p" + code[..4]);
        }

        /// <summary>A member whose password is stored as the site stores it (MD5, upper-case hex).</summary>
        public static int Member(string login, string password) =>
            Insert($"insert into DB_Member(memberlogin,memberpwd,membername,email,phone,tel1,address,sex,flag) values('{login}','{Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(password)))}','名{login}','{login}@example.com','13912345678','0756-1','路{login}',1,0)");

        /// <summary>Where a page's script sends the browser (window.location.href='...').</summary>
        public static string ScriptTarget(string html) => Regex.Match(html, "location\\.href='([^']*)'").Groups[1].Value;

        public static async Task Captcha(Browser b, string page, Func<string, Dictionary<string, string>> fields, string button)
        {
            for (int i = 0; i < 6; i++)
            {
                await b.Get(Cn + page);
                await b.PostBack(fields(await b.ReadCaptcha(Browser.WebSite + "/checkcode.aspx")), button);
                if (!b.Html.Contains("验证码不正确")) return;
            }
        }

        /// <summary>Signs a gift card in to the profession area (ProfessionArea.aspx).</summary>
        public static Task CardLogin(Browser b, string code, string password) =>
            Captcha(b, "ProfessionArea.aspx?sid=2", c => new() { ["txtCardCode"] = code, ["txtPassword"] = password, ["txtValidate"] = c }, "txtSubmit");

        /// <summary>Signs a member in through login.aspx (its form posts to userinfo.aspx?action=login).</summary>
        public static Task MemberLogin(Browser b, string login, string password) =>
            Captcha(b, "login.aspx", c => new() { ["luser"] = login, ["lpas"] = password, ["lvalidate"] = c }, null);

        /// <summary>Puts pronum of a product in the cart from its page; returns the page's answer.</summary>
        public static async Task<string> AddToCart(Browser b, int product, int pronum, string content = "")
        {
            await b.Get(Cn + "products_details.aspx?pid=" + product);
            return await b.PostBack(new Dictionary<string, string> { ["pronum"] = pronum.ToString(), ["content"] = content, ["ImageButton1.x"] = "1", ["ImageButton1.y"] = "1" });
        }

        /// <summary>Checks out as the cart's form does (to account_pay.aspx), then submits the pay page's form to
        /// order.aspx; returns order.aspx's answer.</summary>
        public static async Task<string> Checkout(Browser b, string tempType, string carids, decimal total, string ordercode, string name = "张三")
        {
            await b.PostFields(Cn + "account_pay.aspx", new Dictionary<string, string>
            {
                ["TempType"] = tempType, ["ordercode"] = ordercode, ["carid"] = carids, ["totalprice"] = total.ToString(), ["totalscore"] = "0",
                ["cname"] = name, ["tel"] = "0756-2", ["phone"] = "13800000000", ["post"] = "519000", ["email"] = "a@example.com",
                ["address"] = "珠海路1号", ["content"] = "", ["chk1"] = "1", ["ship"] = "0", ["pay"] = "2"
            });
            return await b.PostBack(new Dictionary<string, string> { ["senddate"] = "2030-01-02" });
        }
    }
}
