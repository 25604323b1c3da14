using System.Text.RegularExpressions;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card site's /admin/shop/ pages: topics, topic products, wholesale prices and the empty stubs.</summary>
    public class AdminShopTests
    {
        private const string Shop = Browser.WebSite + "/admin/shop/";

        private static object Sql(string sql) => Browser.Scalar("website", sql);

        private static long NewTopic(string name, int order, int location, int visible = 1, int isnew = 0) =>
            Convert.ToInt64(Sql($"insert into DB_Topic (topic,topicorder,visible,isnew,location,languages,topicpage) values ('{name}',{order},{visible},{isnew},{location},1,'10'); select last_insert_id()"));

        /// <summary>The name of the input with the given ID in the grid row that shows the text.</summary>
        private static string RowInput(string html, string rowText, string id)
        {
            foreach (Match tr in Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(rowText)) return Regex.Match(tr.Value, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
            return null;
        }

        private static Dictionary<string, string> Image(string button, Dictionary<string, string> fields = null)
        {
            fields ??= new Dictionary<string, string>();
            fields[button + ".x"] = "1";
            fields[button + ".y"] = "1";
            return fields;
        }

        [Theory]
        [InlineData("card")]
        [InlineData("card_add")]
        [InlineData("group_buy")]
        [InlineData("group_buy_add")]
        [InlineData("pack")]
        [InlineData("pack_add")]
        [InlineData("auction")]
        [InlineData("bonus_add")]
        [InlineData("bonus_fa")]
        [InlineData("favourable")]
        public async Task AnEmptyPageOpens(string page)
        {
            var b = new Browser();
            await b.WebSiteAdminLogin();
            Assert.Contains("</html>", await b.Get(Shop + page + ".aspx"));
        }

        [Fact]
        public async Task TopicListPagesUpdatesOrderTogglesAndDeletes()
        {
            string tag = "tl" + Guid.NewGuid().ToString("N")[..8];
            var ids = Enumerable.Range(0, 11).Select(i => NewTopic($"{tag}-{i}", 2000000000 + i, 0)).ToArray();
            var b = new Browser();
            await b.WebSiteAdminLogin();
            Assert.Contains("href=\"shop/topic.aspx\"", await b.Get(Browser.WebSite + "/admin/left.aspx"));
            await b.Get(Shop + "topic.aspx");
            Assert.DoesNotContain($"{tag}-10<", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "btnLast" });
            Assert.Contains($"{tag}-10<", b.Html);

            var f = Image("ImageButton1", new() { [RowInput(b.Html, $"{tag}-10<", "CheckBox1")] = "on", [RowInput(b.Html, $"{tag}-10<", "TextBox1")] = "7" });
            await b.PostBack(f);
            Assert.Equal(7, Convert.ToInt32(Sql($"select topicorder from DB_Topic where topicid={ids[10]}")));

            await b.Get(Shop + "topic.aspx");
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "btnLast" });
            await b.PostBack(Image("ImageButton2", new() { [RowInput(b.Html, $"{tag}-9<", "CheckBox1")] = "on" }));
            Assert.Equal(0L, Convert.ToInt64(Sql($"select count(*) from DB_Topic where topicid={ids[9]}")));

            await b.Get(Shop + $"topic.aspx?action=yes1&tid={ids[8]}");
            Assert.False(Convert.ToBoolean(Sql($"select visible from DB_Topic where topicid={ids[8]}")));
            await b.Get(Shop + $"topic.aspx?action=del&tid={ids[7]}");
            Assert.Equal(0L, Convert.ToInt64(Sql($"select count(*) from DB_Topic where topicid={ids[7]}")));
            Sql($"delete from DB_Topic where topic like '{tag}-%'");
        }

        [Fact]
        public async Task TopicsListShowsBothPlacesTogglesAndDeletesTheTicked()
        {
            string tag = "ts" + Guid.NewGuid().ToString("N")[..8];
            long a = NewTopic(tag + "-a", -5, 0), c = NewTopic(tag + "-c", -5, 1);
            var b = new Browser();
            await b.WebSiteAdminLogin();
            await b.Get(Shop + "topics.aspx");
            Assert.Contains(tag + "-a<", b.Html);
            Assert.Contains(tag + "-c<", b.Html);
            Assert.Contains($"topics.aspx?action=no2&amp;tid={c}", b.Html);

            await b.Get(Shop + $"topics.aspx?action=no2&tid={c}");
            Assert.True(Convert.ToBoolean(Sql($"select isnew from DB_Topic where topicid={c}")));
            await b.Get(Shop + "topics.aspx");
            await b.PostBack(Image("ImageButton2", new() { [RowInput(b.Html, tag + "-a<", "CheckBox1")] = "on" }));
            Assert.Equal(0L, Convert.ToInt64(Sql($"select count(*) from DB_Topic where topicid={a}")));
            Assert.Equal(1L, Convert.ToInt64(Sql($"select count(*) from DB_Topic where topicid={c}")));
            Sql($"delete from DB_Topic where topic like '{tag}-%'");
        }
    }
}
