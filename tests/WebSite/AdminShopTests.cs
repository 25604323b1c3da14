using System.Text.RegularExpressions;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card site's /admin/shop/ pages: topics, topic products, wholesale prices and the empty stubs.</summary>
    public class AdminShopTests
    {
        private const string Shop = Browser.WebSite + "/admin/shop/";

        private static object Sql(string sql) => Browser.Scalar("website", sql);

        private static long NewTopic(string name, int order, int location) =>
            Convert.ToInt64(Sql($"insert into DB_Topic (topic,topicorder,visible,isnew,location,languages,topicpage) values ('{name}',{order},1,0,{location},1,'10'); select last_insert_id()"));

        /// <summary>The name of the input with the given ID in the grid row that shows the text.</summary>
        private static string RowInput(string html, string rowText, string id)
        {
            foreach (Match tr in Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
                if (tr.Value.Contains(rowText)) return Regex.Match(tr.Value, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
            return null;
        }

        /// <summary>Goes to the grid's last page with its "尾页" link, when the list has more than one page.</summary>
        private static async Task LastPage(Browser b)
        {
            if (b.Html.Contains("id=\"btnLast\"")) await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "btnLast" });
        }

        /// <summary>A list's last page, where the rows listed last are.</summary>
        private static async Task<string> LastPageOf(Browser b, string page)
        {
            await b.Get(Shop + page);
            await LastPage(b);
            return b.Html;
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
        public async Task TopicAddUploadsItsPictureSavesWithFlashAndEdits()
        {
            string name = "ta" + Guid.NewGuid().ToString("N")[..8];
            var b = new Browser();
            await b.WebSiteAdminLogin();
            Assert.Contains("href=\"shop/topic_add.aspx\"", await b.Get(Browser.WebSite + "/admin/left.aspx"));
            await b.Get(Shop + "topic_add.aspx");
            await b.PostBackFiles(new Dictionary<string, string>(), "Button1", ("file1", "t.png", Browser.Png));
            string pic = Regex.Match(b.Html, "value=\"(/uploadfile/flash/[0-9]+\\.png)\"").Groups[1].Value;
            string file = Path.Combine(Browser.WebSiteRoot(), "uploadfile", "flash", Path.GetFileName(pic));
            Assert.Equal(Browser.Png, File.ReadAllBytes(file));

            await b.PostBack(Image("ImageButton1", new()
            {
                ["topic"] = name, ["topictitle"] = "标题", ["topicpage"] = "12", ["topicorder"] = "3", ["topicopen"] = "1",
                ["pic"] = pic, ["picurl"] = "/cn/topic.aspx", ["visible"] = "on", ["isflash"] = "on"
            }));
            Assert.Contains("专题信息添加成功", b.Html);
            long id = Convert.ToInt64(Sql($"select topicid from DB_Topic where topic='{name}'"));
            Assert.Equal("1|0|1|1|" + pic, Sql($"select concat_ws('|',topicopen,location,visible,isflash,pic) from DB_Topic where topicid={id}"));
            Assert.Equal($"/cn/topic.aspx?topic_id={id}", Sql($"select flashurl from DB_Flash where topicid={id}"));

            await b.Get(Shop + $"topic_add.aspx?tid={id}");
            Assert.Contains($"value=\"{name}\"", b.Html);
            Assert.Matches("value=\"1\" checked=\"checked\"", Regex.Match(b.Html, "<span id=\"topicopen\">.*?</span>").Value);
            await b.PostBack(Image("ImageButton1", new()
            {
                ["topic"] = name + "x", ["topictitle"] = "标题", ["topicpage"] = "12", ["topicorder"] = "-1", ["topicopen"] = "0", ["pic"] = pic, ["picurl"] = ""
            }));
            Assert.Equal("0|0|-1", Sql($"select concat_ws('|',topicopen,visible,topicorder) from DB_Topic where topic='{name}x'"));
            Assert.Contains(name + "x<", await b.Get(Shop + "topic.aspx"));
            Sql($"delete from DB_Flash where topicid={id}; delete from DB_Topic where topicid={id}");
            File.Delete(file);
        }

        [Fact]
        public async Task TopicsAddSavesATopicOfTheSecondPlaceAndEditsIt()
        {
            string name = "tb" + Guid.NewGuid().ToString("N")[..8];
            var b = new Browser();
            await b.WebSiteAdminLogin();
            await b.Get(Shop + "topics_add.aspx");
            await b.PostBack(Image("ImageButton1", new()
            {
                ["topic"] = name, ["topictitle"] = "t", ["topicpage"] = "8", ["topicorder"] = "2", ["topicopen"] = "0", ["pic"] = "", ["picurl"] = "", ["isnew"] = "on"
            }));
            long id = Convert.ToInt64(Sql($"select topicid from DB_Topic where topic='{name}'"));
            Assert.Equal("1|1|0|0", Sql($"select concat_ws('|',location,isnew,visible,isflash) from DB_Topic where topicid={id}"));
            Assert.Equal(0L, Convert.ToInt64(Sql($"select count(*) from DB_Flash where topicid={id}")));

            await b.Get(Shop + $"topics_add.aspx?tid={id}");
            Assert.Contains($"value=\"{name}\"", b.Html);
            await b.PostBack(Image("ImageButton1", new()
            {
                ["topic"] = name + "y", ["topictitle"] = "t", ["topicpage"] = "8", ["topicorder"] = "2", ["topicopen"] = "1", ["pic"] = "", ["picurl"] = "", ["visible"] = "on"
            }));
            Assert.Equal("1|0|1", Sql($"select concat_ws('|',topicopen,isnew,visible) from DB_Topic where topicid={id}"));
            Assert.Contains(name + "y<", await LastPageOf(b, "topics.aspx"));

            await b.Get(Shop + $"topics_add.aspx?tid={id}");
            await b.PostBack(Image("ImageButton1", new()
            {
                ["topic"] = name, ["topictitle"] = "t", ["topicpage"] = "8", ["topicorder"] = "2", ["topicopen"] = "0", ["pic"] = "", ["picurl"] = "", ["time1"] = "2030-01-01", ["time2"] = "2030-01-31"
            }));
            Assert.Equal("1|2030-01-01 00:00:00|2030-01-31 00:00:00", Sql($"select concat_ws('|',location,time1,time2) from DB_Topic where topicid={id}"));
            Sql($"delete from DB_Topic where topicid={id}");
        }

        [Fact]
        public async Task TopicProductsAreFoundByCategoryTreeAndBrandAddedSavedAndRemoved()
        {
            string tag = "tp" + Guid.NewGuid().ToString("N")[..8];
            long parent = Convert.ToInt64(Sql($"insert into DB_Productclass (parentid,classname,classorder) values (0,'{tag}-p',0); select last_insert_id()"));
            long child = Convert.ToInt64(Sql($"insert into DB_Productclass (parentid,classname,classorder) values ({parent},'{tag}-c',0); select last_insert_id()"));
            long brand1 = Convert.ToInt64(Sql($"insert into DB_Pinpai (pinpainame,visible) values ('{tag}-b1',1); select last_insert_id()"));
            long brand2 = Convert.ToInt64(Sql($"insert into DB_Pinpai (pinpainame,visible) values ('{tag}-b2',1); select last_insert_id()"));
            long p1 = Convert.ToInt64(Sql($"insert into DB_Shoppro (proname,typeid,propinpai,visible) values ('{tag}-g1',{child},{brand1},1); select last_insert_id()"));
            Sql($"insert into DB_Shoppro (proname,typeid,propinpai,visible) values ('{tag}-g2',{child},{brand2},1)");
            long tid = NewTopic(tag, 0, 0);
            var b = new Browser();
            await b.WebSiteAdminLogin();
            await b.Get(Shop + $"topic_add02.aspx?tid={tid}");
            Assert.Matches($"<option value=\"{parent}\">\\|--{tag}-p</option>\\s*<option value=\"{child}\">\\|-\\|--{tag}-c</option>", b.Html);

            await b.PostBack(Image("ImageButton2", new() { ["typeid"] = child.ToString(), ["propinpai"] = brand1.ToString(), ["keyname"] = tag }));
            string left = Regex.Match(b.Html, "<select[^>]*id=\"lbLeft\".*?</select>", RegexOptions.Singleline).Value;
            Assert.Contains($"<option value=\"{p1}\">{tag}-g1</option>", left);
            Assert.DoesNotContain(tag + "-g2", left);
            await b.PostBack(new Dictionary<string, string> { ["typeid"] = child.ToString(), ["propinpai"] = brand1.ToString(), ["lbLeft"] = p1.ToString() }, "btnToRight");
            await b.PostBack(Image("ImageButton1", new() { ["typeid"] = "0", ["propinpai"] = "0" }));
            Assert.Equal(p1, Convert.ToInt64(Sql($"select proid from DB_Topicpro where topicid={tid}")));

            await b.Get(Shop + $"topic_add02.aspx?tid={tid}");
            Assert.Contains($"<option value=\"{p1}\">{tag}-g1</option>", Regex.Match(b.Html, "<select[^>]*id=\"lbRight\".*?</select>", RegexOptions.Singleline).Value);
            await b.PostBack(new Dictionary<string, string> { ["lbRight"] = p1.ToString() }, "btnToLeft");
            Assert.Equal(0L, Convert.ToInt64(Sql($"select count(*) from DB_Topicpro where topicid={tid}")));
            Sql($"delete from DB_Topic where topicid={tid}; delete from DB_Shoppro where proname like '{tag}-%'; delete from DB_Pinpai where pinpainame like '{tag}-%'; delete from DB_Productclass where classname like '{tag}-%'");
        }

        [Fact]
        public async Task AddWholesaleFindsTheProductAndSavesItsRanksAndPriceTiers()
        {
            string tag = "wa" + Guid.NewGuid().ToString("N")[..8];
            long r1 = Convert.ToInt64(Sql($"insert into DB_Memberank (`rank`) values ('{tag}-r1'); select last_insert_id()"));
            long r2 = Convert.ToInt64(Sql($"insert into DB_Memberank (`rank`) values ('{tag}-r2'); select last_insert_id()"));
            long pro = Convert.ToInt64(Sql($"insert into DB_Shoppro (proname,visible) values ('{tag}-g',1); select last_insert_id()"));
            var b = new Browser();
            await b.WebSiteAdminLogin();
            await b.Get(Shop + "addwholesale.aspx");
            Assert.Contains($"value=\"{r2}\" />{tag}-r2", b.Html);
            await b.PostBack(Image("ImageButton2", new() { ["keyname"] = tag }));
            Assert.Contains($"<option value=\"{pro}\">{tag}-g</option>", b.Html);
            await b.PostBackWithFiles(new[] { ("proname", pro.ToString()), ("rankid", r1.ToString()), ("rankid", r2.ToString()), ("visible", "on"),
                ("text", "10"), ("text1", "9.50"), ("text", "100"), ("text1", "8"), ("text", ""), ("text1", ""), ("ImageButton1.x", "1"), ("ImageButton1.y", "1") }, [], "ImageButton1");
            long wid = Convert.ToInt64(Sql($"select wholesaleid from DB_Wholesale where proid={pro}"));
            Assert.Equal($"{r1},{r2}|1", Sql($"select concat_ws('|',rankid,visible) from DB_Wholesale where wholesaleid={wid}"));
            Assert.Equal("10:9.50,100:8.00", Sql($"select group_concat(nums,':',prices order by nums) from DB_sale where wholesaleid={wid} and proid={pro}"));

            await b.Get(Shop + $"addwholesale.aspx?wid={wid}");
            Assert.Contains($"<option value=\"{pro}\">{tag}-g</option>", b.Html);
            Assert.Contains("数量 100：价格 8.00", b.Html);
            Sql($"delete from DB_sale where wholesaleid={wid}; delete from DB_Wholesale where wholesaleid={wid}; delete from DB_Shoppro where proid={pro}; delete from DB_Memberank where `rank` like '{tag}-%'");
        }

        [Fact]
        public async Task WholesaleListShowsProductAndRankTogglesAndDeletes()
        {
            string tag = "wl" + Guid.NewGuid().ToString("N")[..8];
            long r = Convert.ToInt64(Sql($"insert into DB_Memberank (`rank`) values ('{tag}-r'); select last_insert_id()"));
            long pro = Convert.ToInt64(Sql($"insert into DB_Shoppro (proname,visible) values ('{tag}-g',1); select last_insert_id()"));
            long wid = Convert.ToInt64(Sql($"insert into DB_Wholesale (proid,rankid,visible) values ({pro},'{r}',1); select last_insert_id()"));
            Sql($"insert into DB_sale (wholesaleid,proid,nums,prices) values ({wid},{pro},5,1.5)");
            var b = new Browser();
            await b.WebSiteAdminLogin();
            string row = Regex.Match(await LastPageOf(b, "wholesale.aspx"), $"<tr[^>]*>(?:(?!</tr>).)*{tag}-g<.*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains($",{tag}-r<", row);
            Assert.Contains($"wholesale.aspx?action=yes1&amp;wid={wid}", row);
            long r2 = Convert.ToInt64(Sql($"insert into DB_Memberank (`rank`) values ('{tag}-s'); select last_insert_id()"));
            Sql($"update DB_Wholesale set rankid='{r},{r2}' where wholesaleid={wid}");
            Assert.Contains($",{tag}-r,{tag}-s<", await LastPageOf(b, "wholesale.aspx"));

            await b.Get(Shop + $"wholesale.aspx?action=yes1&wid={wid}");
            Assert.False(Convert.ToBoolean(Sql($"select visible from DB_Wholesale where wholesaleid={wid}")));
            await b.Get(Shop + $"wholesale.aspx?action=del&wid={wid}");
            Assert.Equal(0L, Convert.ToInt64(Sql($"select (select count(*) from DB_Wholesale where wholesaleid={wid}) + (select count(*) from DB_sale where wholesaleid={wid})")));
            Sql($"delete from DB_Shoppro where proid={pro}; delete from DB_Memberank where rankid in ({r},{r2})");
        }

        [Fact]
        public async Task AnAdministratorWithoutTheTopicRulesIsTurnedAwayFromTheTopicPages()
        {
            string user = "ar" + Guid.NewGuid().ToString("N")[..8];
            long admin = Convert.ToInt64(Sql($"insert into DB_Adminlogin (AdminUser,AdminPwd) values ('{user}',upper(md5('pw'))); select last_insert_id()"));
            Sql($"insert into tbUserRuleRef (AdminId,RuleId) values ({admin},17),({admin},18)");
            try
            {
                var b = new Browser();
                await b.WebSiteAdminLogin(user, "pw");
                string menu = await b.Get(Browser.WebSite + "/admin/left.aspx");
                Assert.Contains("href=\"shop/topic.aspx\"", menu);
                Assert.Contains("href=\"shop/topic_add.aspx\"", menu);
                foreach (var page in new[] { "topic.aspx", "topic_add.aspx" })
                {
                    await b.Get(Shop + page);
                    Assert.StartsWith("<script language=javascript>window.top.location.href='../login.aspx';</script>", b.Html);
                    Assert.DoesNotContain("<form", b.Html);
                }
            }
            finally
            {
                Sql($"delete from tbUserRuleRef where AdminId={admin}; delete from DB_Adminlogin where AdminId={admin}");
            }
        }

        [Fact]
        public async Task TopicIntroductionIsShownAndSaved()
        {
            long id = NewTopic("ti" + Guid.NewGuid().ToString("N")[..8], 0, 0);
            Sql($"update DB_Topic set content='旧的介绍' where topicid={id}");
            var b = new Browser();
            await b.WebSiteAdminLogin();
            Assert.Contains("旧的介绍</textarea>", await b.Get(Shop + $"topic_add03.aspx?tid={id}"));
            await b.PostBack(Image("ImageButton1", new() { ["WE_NewsContent"] = "<p>新的 '介绍'</p>" }));
            Assert.Contains("专题介绍修改成功", b.Html);
            Assert.Equal("<p>新的 '介绍'</p>", Sql($"select content from DB_Topic where topicid={id}"));
            Sql($"delete from DB_Topic where topicid={id}");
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
            await LastPage(b);
            Assert.Contains($"{tag}-10<", b.Html);

            var f = Image("ImageButton1", new() { [RowInput(b.Html, $"{tag}-10<", "CheckBox1")] = "on", [RowInput(b.Html, $"{tag}-10<", "TextBox1")] = "7" });
            await b.PostBack(f);
            Assert.Equal(7, Convert.ToInt32(Sql($"select topicorder from DB_Topic where topicid={ids[10]}")));

            await b.Get(Shop + "topic.aspx");
            await LastPage(b);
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
            await LastPage(b);
            Assert.Contains(tag + "-a<", b.Html);
            Assert.Contains(tag + "-c<", b.Html);
            Assert.Contains($"topics.aspx?action=no2&amp;tid={c}", b.Html);

            await b.Get(Shop + $"topics.aspx?action=no2&tid={c}");
            Assert.True(Convert.ToBoolean(Sql($"select isnew from DB_Topic where topicid={c}")));
            await b.Get(Shop + "topics.aspx");
            await LastPage(b);
            await b.PostBack(Image("ImageButton2", new() { [RowInput(b.Html, tag + "-a<", "CheckBox1")] = "on" }));
            Assert.Equal(0L, Convert.ToInt64(Sql($"select count(*) from DB_Topic where topicid={a}")));
            Assert.Equal(1L, Convert.ToInt64(Sql($"select count(*) from DB_Topic where topicid={c}")));
            Sql($"delete from DB_Topic where topic like '{tag}-%'");
        }
    }
}
