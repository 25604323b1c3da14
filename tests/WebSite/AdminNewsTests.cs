using System.Text.RegularExpressions;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's /admin/title/ pages: articles with their body and products, article classes
    /// and online polls.</summary>
    public class AdminNewsTests
    {
        private const string Title = Admin + "title/";

        private static int NewsClass(string name, int parent = 0) =>
            Insert($"insert into DB_Newsclass(parentid,classname,classorder,visible,languages) values({parent},'{name}',0,1,1)");

        [Fact]
        public async Task ArticleIsSavedWithItsBodyThenFoundToggledEditedAndDeleted()
        {
            var u = Unique("na");
            var cls = NewsClass("类" + u);
            var b = await SignedIn();
            await b.Get(Title + "addnews.aspx");
            var form = new Dictionary<string, string> { ["typeid"] = cls.ToString(), ["newsname"] = "文" + u, ["visible"] = "on", ["ishot"] = "1", ["author"] = "编者", ["email"] = "e@example.com",
                ["keys"] = "键" + u, ["newsurl"] = "", ["newsfile"] = "", ["newsfileurl"] = "", ["newsorder"] = "3", ["updatetime"] = "2030/1/2 10:00:00" };
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("文章信息添加成功", b.Html);
            var nid = Regex.Match(ScriptTarget(b.Html), "addnews02\\.aspx\\?nid=(\\d+)").Groups[1].Value;
            Assert.Equal($"{cls} 文{u} 1 0 1 键{u} 3 2030-01-02 10:00:00", Sql($"select concat_ws(' ',typeid,newsname,visible+0,isnew+0,ishot,`keys`,newsorder,updatetime) from DB_News where newsid={nid}"));
            await b.Get(Title + $"addnews02.aspx?nid={nid}");
            await b.PostBack(Click("ImageButton1", new() { ["WE_NewsContent"] = "<p>正文's</p>" }));
            Assert.Equal("<p>正文's</p>", Sql($"select newscontent from DB_News where newsid={nid}"));

            await b.Get(Title + "news.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["typeid"] = cls.ToString(), ["keyword"] = u }));
            Assert.Contains($"href=\"/cn/news_01.aspx?tid={cls}&amp;nid={nid}\" target=\"_blank\">文{u}</a></td><td>类{u}</td><td><a href=news.aspx?action=yes1&amp;nid={nid}>", b.Html);
            await b.Get(Title + $"news.aspx?action=yes1&nid={nid}");
            await b.Get(Title + $"news.aspx?action=no2&nid={nid}");
            Assert.Equal("0 1", Sql($"select concat_ws(' ',visible+0,isnew+0) from DB_News where newsid={nid}"));

            await b.Get(Title + $"addnews.aspx?nid={nid}");
            Assert.Contains("value=\"1\" checked=\"checked\"", Regex.Match(b.Html, "<span id=\"ishot\">.*?</span>").Value);
            form["newsname"] = "改" + u;
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("文章信息修改成功", b.Html);
            Assert.Equal($"改{u} 1", Sql($"select concat_ws(' ',newsname,ishot) from DB_News where newsid={nid}"));

            await b.Get(Title + "news.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["typeid"] = "0", ["keyword"] = "改" + u }));
            await b.PostBack(Click("ImageButton2", new() { [InRow(b.Html, "改" + u, "CheckBox1")] = "on" }));
            Assert.Contains("删除成功", b.Html);
            Assert.Equal("0", Sql($"select count(*) from DB_News where newsid={nid}"));
        }

        [Fact]
        public async Task ClassesAreReorderedHiddenAndDeletedWithTheirSubclassesAndArticles()
        {
            var u = Unique("nc");
            var parent = NewsClass("父" + u);
            var child = NewsClass("子" + u, parent);
            Sql($"update DB_Newsclass set Amount=1 where classid={parent}");
            var article = Insert($"insert into DB_News(typeid,newsname,languages) values({child},'文{u}',1)");
            var b = await SignedIn();
            Assert.Contains($"name='order_{child}'", await b.Get(Title + "addnewsclass.aspx"));
            var remove = $"<a href='newsclass.aspx\\?action=del&amp;cid={child}&amp;token=(\\w+)' onclick=\"return confirm\\('确定移除吗？'\\);\">移除</a>";
            var token = Regex.Match(b.Html, remove).Groups[1].Value;
            Assert.NotEmpty(token);
            await b.Get(Title + "newsclass.aspx");
            Assert.Contains($"<a href='addnewsclass.aspx?cid={parent}'>编辑</a>", b.Html);
            Assert.Contains($"<a href='addnewsclass.aspx?cid={child}&lan=cn'>子{u}</a>", b.Html);
            Assert.Equal(token, Regex.Match(b.Html, remove).Groups[1].Value);
            await b.PostBack(Click("ImageButton1", new() { ["chk"] = $"{parent},{child}", [$"order_{parent}"] = "5", [$"order_{child}"] = "7" }));
            Assert.Equal("5 7", Sql($"select group_concat(classorder order by classid separator ' ') from DB_Newsclass where classid in ({parent},{child})"));
            await b.Get(Title + $"newsclass.aspx?action=yess&cid={child}");
            Assert.Equal("0", Sql($"select visible+0 from DB_Newsclass where classid={child}"));
            await (await SignedIn(Administrator("栏目添加"), "pw")).Get(Title + $"addnewsclass.aspx?action=del&cid={parent}");
            Assert.Equal("2", Sql($"select count(*) from DB_Newsclass where classid in ({parent},{child})"));
            await b.Get(Title + $"newsclass.aspx?action=del&cid={parent}");
            Assert.Equal("2 1", Sql($"select concat_ws(' ',(select count(*) from DB_Newsclass where classid in ({parent},{child})),(select count(*) from DB_News where newsid={article}))"));
            await b.Get(Title + $"newsclass.aspx?action=del&cid={parent}&token={token}");
            Assert.Equal("0 0", Sql($"select concat_ws(' ',(select count(*) from DB_Newsclass where classid in ({parent},{child})),(select count(*) from DB_News where newsid={article}))"));
        }

        [Fact]
        public async Task ArticleIsLinkedToTheProductsPickedFromASearch()
        {
            var u = Unique("np");
            var pro = Product("品" + u, 10, 0);
            var nid = Insert($"insert into DB_News(typeid,newsname,languages) values(0,'文{u}',1)");
            var b = await SignedIn();
            await b.Get(Title + $"addnews03.aspx?nid={nid}");
            await b.PostBack(Click("ImageButton2", new() { ["typeid"] = "0", ["keyname"] = u }));
            Assert.Contains($"<option value=\"{pro}\">品{u}</option>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["lbLeft"] = pro.ToString() }, "btnToRight");
            await b.PostBack(Click("ImageButton1"));
            Assert.Equal("1", Sql($"select count(*) from DB_Pronew where newsid={nid} and proid={pro}"));
            Assert.Contains($"<option value=\"{pro}\">品{u}</option>", Regex.Match(await b.Get(Title + $"addnews03.aspx?nid={nid}"), "id=\"lbRight\">.*?</select>", RegexOptions.Singleline).Value);
            await b.PostBack(new Dictionary<string, string> { ["lbRight"] = pro.ToString() }, "btnToLeft");
            await b.PostBack(Click("ImageButton1"));
            Assert.Equal("0", Sql($"select count(*) from DB_Pronew where newsid={nid}"));

            var (one, two) = (Product("一" + u, 10, 0), Product("二" + u, 10, 0));
            await b.Get(Title + $"addnews03.aspx?nid={nid}");
            await b.PostBack(Click("ImageButton2", new() { ["typeid"] = "0", ["keyname"] = u }));
            await b.PostBackWithFiles(new[] { ("typeid", "0"), ("lbLeft", one.ToString()), ("lbLeft", two.ToString()) }, Array.Empty<(string, string, byte[])>(), "btnToRight");
            await b.PostBack(Click("ImageButton1"));
            Assert.Equal($"{one},{two}", Sql($"select group_concat(proid order by proid) from DB_Pronew where newsid={nid}"));
            await b.Get(Title + $"news.aspx?action=del&nid={nid}");
            Assert.Equal("0", Sql($"select count(*) from DB_Pronew where newsid={nid}"));
        }

        [Fact]
        public async Task VoteListsThePollsWithLinksToEditAndAddThem()
        {
            var u = Unique("vl");
            var vid = Insert($"insert into DB_Vote(vote,time1,time2,isselect) values('问{u}','2030-01-01','2030-01-31',1)");
            var b = await SignedIn();
            Assert.Contains("href=\"title/vote.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Title + "vote.aspx");
            Assert.Contains($"<a href=\"vote_add.aspx?vid={vid}\">问{u}</a></td><td>2030/1/1 0:00:00</td><td>2030/1/31 0:00:00</td><td>是</td>", b.Html);
            Assert.Contains("<a href=\"vote_add.aspx\">", b.Html);
        }

        [Fact]
        public async Task PollIsAddedAndEdited()
        {
            var u = Unique("nv");
            var b = await SignedIn();
            await b.Get(Title + "vote_add.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["vote"] = "问" + u, ["time1"] = "2030-01-01", ["time2"] = "2030-01-31", ["isselect"] = "on" }));
            Assert.Contains("在线调查添加成功", b.Html);
            var vid = Sql($"select voteid from DB_Vote where vote='问{u}'");
            await b.Get(Title + $"vote_add.aspx?vid={vid}");
            Assert.Contains("name=\"time2\" id=\"time2\" type=\"text\" value=\"2030/1/31 0:00:00\"", b.Html);
            await b.PostBack(Click("ImageButton1", new() { ["vote"] = "改" + u, ["time1"] = "2030-01-01", ["time2"] = "2030-02-28" }));
            Assert.Contains("在线调查修改成功", b.Html);
            Assert.Equal($"改{u} 2030-02-28 00:00:00 0", Sql($"select concat_ws(' ',vote,time2,isselect+0) from DB_Vote where voteid={vid}"));
        }
    }
}
