using System.Text.RegularExpressions;

namespace ShopTests.WebSite
{
    /// <summary>What the gift-card admin's order, member and news tests share: a signed-in browser, SQL, an
    /// image button's click and the controls of one grid row.</summary>
    internal static class AdminForms
    {
        public const string Admin = Browser.WebSite + "/admin/";

        public static string Sql(string sql) => Convert.ToString(Browser.Scalar("website", sql));

        public static async Task<Browser> SignedIn(string user = "admin", string password = "admin")
        {
            var b = new Browser();
            await b.WebSiteAdminLogin(user, password);
            return b;
        }

        /// <summary>The fields of a post that presses an image button (a click posts its x and y).</summary>
        public static Dictionary<string, string> Click(string button, Dictionary<string, string> fields = null)
        {
            fields ??= new Dictionary<string, string>();
            fields[button + ".x"] = "1";
            fields[button + ".y"] = "1";
            return fields;
        }

        /// <summary>The name (or postback target) of the control with the given ID in the grid row that shows the text.</summary>
        public static string InRow(string html, string rowText, string id)
        {
            foreach (Match tr in Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(rowText)) return Regex.Match(tr.Value, "(\\w+\\$ctl\\d+\\$" + id + ")\\b").Groups[1].Value;
            return null;
        }

        /// <summary>An administrator holding only the given rights (tbRule names); returns its login name, password "pw".</summary>
        public static string Administrator(params string[] rules)
        {
            var name = GiftStore.Unique("adm");
            var id = GiftStore.Insert($"insert into DB_Adminlogin(AdminUser,AdminPwd) values('{name}','{Convert.ToHexString(System.Security.Cryptography.MD5.HashData("pw"u8.ToArray()))}')");
            foreach (var rule in rules)
                Sql($"insert into tbUserRuleRef(AdminId,RuleId) select {id},ruleID from tbRule where Name='{rule}'");
            return name;
        }
    }
}
