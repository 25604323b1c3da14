using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's /admin/system/ pages: the navigation items, the shop settings, the captcha
    /// settings, the bulletin and the zone types. Settings shared with other tests are put back as they were.</summary>
    public class AdminSystemTests
    {
        private const string System = Admin + "system/";

        private static int Nav(string name, int parent = 0, string pcs = "其它", int amount = 0) =>
            Insert($"insert into DB_Class(parentid,classname,classorder,visible,`system`,classpcs,ishead,languages,Amount) values({parent},'{name}',0,1,0,'{pcs}',0,1,{amount})");

        [Fact]
        public async Task NavigatoraEditAddsAnItemUnderItsParentCountsItsChildrenAndMovesIt()
        {
            var u = Unique("nv");
            int p = Nav("甲" + u), q = Nav("乙" + u);
            var b = await SignedIn();
            await b.Get(System + "navigatora_edit.aspx");
            await b.Submit("ImageButton1.x", new() { ["typeid"] = p.ToString(), ["classname"] = "子" + u, ["classorder"] = "3", ["classlink"] = "/cn/x.aspx", ["WE_NewsContent"] = "内容<b>" + u + "</b>" });
            Assert.Equal("navigatora.aspx", ScriptTarget(b.Html));
            var c = Scalar($"select classid from DB_Class where classname='子{u}'");
            Assert.Equal($"{p}|3|1|/cn/x.aspx|内容<b>{u}</b>|其它|1", Scalar($"select concat_ws('|',parentid,classorder,visible,classlink,classcontent,classpcs,languages) from DB_Class where classid={c}"));
            Assert.Equal("1", Scalar($"select Amount from DB_Class where classid={p}"));

            await b.Get(System + "navigatora_edit.aspx?cid=" + c + "&lan=en");
            Assert.Equal("子" + u, b.FormValues()["classname"]);
            Assert.Equal("en", b.FormValues()["lan"]);
            await b.Submit("ImageButton1.x", new() { ["typeid"] = q.ToString(), ["classname"] = "孩" + u, ["classpcs"] = "底部", ["CheckBox1"] = null });
            Assert.Equal($"{q}|孩{u}|0|底部", Scalar($"select concat_ws('|',parentid,classname,visible,classpcs) from DB_Class where classid={c}"));
            Assert.Equal("0|1", Scalar($"select group_concat(Amount order by classid separator '|') from DB_Class where classid in ({p},{q})"));
            await b.Get(System + "navigatora_edit.aspx?cid=" + c);
            await b.Submit("ImageButton1.x", new() { ["typeid"] = "0" });
            Assert.Equal("0|0", Scalar($"select group_concat(Amount order by classid separator '|') from DB_Class where classid in ({p},{q})"));
            Sql($"delete from DB_Class where classid in ({p},{q},{c})");
        }

        [Fact]
        public async Task NavigatoraListsTheOtherItemsOrdersHidesAndRemovesAnItemWithItsChildren()
        {
            var u = Unique("na");
            int p = Nav("父" + u, amount: 1), c = Nav("子" + u, p), top = Nav("顶" + u, pcs: "顶部");
            var b = await SignedIn();
            await b.Get(System + "navigatora.aspx");
            Assert.Contains("子" + u, b.Html);
            Assert.DoesNotContain("顶" + u, b.Html);
            await b.Submit("ImageButton1.x", new() { ["chk"] = $"{p},{c}", [$"order_{p}"] = "7", [$"order_{c}"] = "8" });
            Assert.Equal("7|8", Scalar($"select group_concat(classorder order by classid separator '|') from DB_Class where classid in ({p},{c})"));
            await b.Get(System + $"navigatora.aspx?action=yess&cid={p}");
            Assert.Equal("0", Scalar($"select visible+0 from DB_Class where classid={p}"));
            await b.Get(System + $"navigatora.aspx?action=del&cid={p}");
            Assert.Equal("1", Scalar($"select count(*) from DB_Class where classid in ({p},{c},{top})"));
            Sql($"delete from DB_Class where classid={top}");
        }

        [Fact]
        public async Task NavigatorListsTheHeaderAndFooterItemsAndEditsThemOnTheItemPage()
        {
            var u = Unique("nh");
            int h = Nav("头" + u, pcs: "顶部"), other = Nav("它" + u);
            Sql($"update DB_Class set visible=0 where classid={h}");
            var b = await SignedIn();
            await b.Get(System + "navigator.aspx");
            Assert.Contains("头" + u, b.Html);
            Assert.DoesNotContain("它" + u, b.Html);
            await b.Get(System + $"navigatora_edit.aspx?cid={h}");
            Assert.Equal("顶部", b.FormValues()["classpcs"]);
            await b.Get(System + $"navigator.aspx?action=noo&cid={h}");
            Assert.Equal("1", Scalar($"select visible+0 from DB_Class where classid={h}"));
            await b.Get(System + $"navigator.aspx?action=del&cid={h}");
            Assert.Equal("0", Scalar($"select count(*) from DB_Class where classid={h}"));
            Sql($"delete from DB_Class where classid={other}");
        }

        /// <summary>Runs a settings test and puts the row's columns back as they were.</summary>
        private static async Task Restoring(string table, string key, string columns, Func<Task> test)
        {
            var cols = columns.Split(',');
            var was = cols.Select(c => Scalar($"select ifnull(quote({c}),'NULL') from {table} where {key}")).ToArray();
            try { await test(); }
            finally { Sql($"update {table} set {string.Join(",", cols.Select((c, i) => c + "=" + was[i]))} where {key}"); }
        }

        [Fact]
        public Task ShopConfig02SavesTheBasicSettingsAndShowsThemAgain() =>
            Restoring("DB_Shopconfig", "shopid=1", "shopicp1,cardhead,shopisflower,shopmessage,istotalpic,shophou", async () =>
            {
                var b = await SignedIn();
                await b.Get(System + "shop_config02.aspx");
                await b.Submit("ImageButton1.x", new() { ["shopicp1"] = "京ICP备1号", ["cardhead"] = "GC", ["shopisflower"] = "2", ["shopmessage"] = "客服'热线", ["istotalpic"] = "on" });
                Assert.Equal("京ICP备1号|GC|2|客服'热线|1", Scalar("select concat_ws('|',shopicp1,cardhead,shopisflower,shopmessage,istotalpic) from DB_Shopconfig where shopid=1"));
                await b.Get(System + "shop_config02.aspx");
                var form = b.FormValues();
                Assert.Equal(("GC", "2", "on"), (form["cardhead"], form["shopisflower"], form["istotalpic"]));
            });

        [Fact]
        public Task ShopConfig03SavesTheDisplayNumbers() =>
            Restoring("DB_Shopconfig", "shopid=1", "shopwidth,shopheight1,homeshowpnum5,shoppage", async () =>
            {
                var b = await SignedIn();
                await b.Get(System + "shop_config03.aspx");
                Assert.Equal(Scalar("select shoppage from DB_Shopconfig where shopid=1"), b.FormValues()["shoppage"]);
                await b.Submit("ImageButton1.x", new() { ["shopwidth"] = "131", ["shopheight1"] = "302", ["homeshowpnum5"] = "21", ["shoppage"] = "15" });
                Assert.Equal("131|302|21|15", Scalar("select concat_ws('|',shopwidth,shopheight1,homeshowpnum5,shoppage) from DB_Shopconfig where shopid=1"));
            });

        [Fact]
        public Task CaptchaManageSavesWhereTheCaptchaIsAskedAndItsSize() =>
            Restoring("DB_Shopvode", "vodeid=1", "vodewidth,vodeheight,vodename1,vodename2,vodename3,vodename4,isvode", async () =>
            {
                var b = await SignedIn();
                await b.Get(System + "captcha_manage.aspx");
                await b.Submit("ImageButton1.x", new() { ["vodename1"] = "on", ["vodename2"] = null, ["vodename3"] = "on", ["isvode"] = "0", ["vodewidth"] = "101", ["vodeheight"] = "41" });
                Assert.Equal("1|0|1|0|101|41", Scalar("select concat_ws('|',vodename1,vodename2,vodename3,isvode,vodewidth,vodeheight) from DB_Shopvode where vodeid=1"));
                await b.Get(System + "captcha_manage.aspx");
                Assert.False(b.FormValues().ContainsKey("vodename2"));
            });

        [Fact]
        public async Task BulletinIsAddedWhenThereIsNoneThenUpdatedAndShownAgain()
        {
            var was = Scalar("select group_concat(quote(Bulletin)) from tbBulletin");
            try
            {
                Sql("delete from tbBulletin");
                var b = await SignedIn();
                await b.Get(System + "Bulletin.aspx");
                await b.Submit("ibtnSave.x", new() { ["txtBody"] = " 新年好 " });
                Assert.Contains("保存成功", b.Html);
                await b.Submit("ibtnSave.x", new() { ["txtBody"] = "春节<b>放假</b>" });
                Assert.Equal("1|春节<b>放假</b>", Scalar("select concat(count(*),'|',max(Bulletin)) from tbBulletin"));
                await b.Get(System + "Bulletin.aspx");
                Assert.Equal("春节<b>放假</b>", b.FormValues()["txtBody"]);
            }
            finally
            {
                Sql("delete from tbBulletin");
                if (was != "") Sql($"insert into tbBulletin(Bulletin) values ({was.Replace("','", "'),('")})");
            }
        }

        [Fact]
        public async Task ProfessionAreaTypeIsAddedAndDeletedOnlyWhenNoCardTypeUsesIt()
        {
            var u = Unique("zt");
            var b = await SignedIn();
            await b.Get(System + "ProfessionAreaType.aspx");
            await b.Submit("ibtnAdd.x", new() { ["txtArea"] = "专区" + u });
            Assert.Contains("添加成功", b.Html);
            var id = Scalar($"select Id from tbProfessionAreaType where Name='专区{u}'");
            var type = Insert($"insert into tbCardType(Name,ProfessionAreaTypeId) values('类{u}',{id})");
            await b.Get(System + $"ProfessionAreaType.aspx?action=del&id={id}");
            Assert.Contains("专区已被使用", b.Html);
            Sql($"delete from tbCardType where Id={type}");
            await b.Get(System + $"ProfessionAreaType.aspx?action=del&id={id}");
            Assert.Equal("0", Scalar($"select count(*) from tbProfessionAreaType where Id={id}"));
        }
    }
}
