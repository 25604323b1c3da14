using System.Text.RegularExpressions;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's catalogue pages under /admin/product/: categories, brands, products and
    /// their sub-pages, accessories, batch and percentage prices, comments and attribute types.</summary>
    public class AdminProductTests
    {
        private const string Pages = Admin + "product/";

        /// <summary>A 1x1 GIF: the album, spec and attribute-type uploads take only jpg and gif.</summary>
        private static readonly byte[] Gif = Convert.FromHexString("47494638396101000100800000FFFFFF00000021F90401000000002C00000000010001000002024401003B");

        /// <summary>The site's file for a path under its web root; deleted when asked.</summary>
        private static string WebFile(string path, bool delete = false)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "WebSite", "www"))) dir = dir.Parent;
            var file = Path.Combine(dir.FullName, "WebSite", "www", path.Replace('\\', '/'));
            var exists = File.Exists(file);
            if (delete && exists) File.Delete(file);
            return exists ? file : null;
        }

        /// <summary>A member rank with the given discount (score3, %).</summary>
        private static int Rank(string name, int discount) => Insert($"insert into DB_Memberank(`rank`,score1,score2,score3) values('{name}',0,0,{discount})");

        /// <summary>The value of the input with the given name.</summary>
        private static string Value(string html, string name) =>
            Regex.Match(html, $"(?:value=\"([^\"]*)\"[^>]*name=\"{Regex.Escape(name)}\"|name=\"{Regex.Escape(name)}\"[^>]*value=\"([^\"]*)\")") is var m ? m.Groups[1].Value + m.Groups[2].Value : null;

        /// <summary>The options of a select (a ListBox too): value and text.</summary>
        private static List<(string Value, string Text)> Options(string html, string name) =>
            Regex.Match(html, $"<select[^>]*name=\"{name}\".*?</select>", RegexOptions.Singleline).Value is var select
                ? Regex.Matches(select, "<option[^>]*value=\"([^\"]*)\">([^<]*)<").Select(o => (o.Groups[1].Value, o.Groups[2].Value)).ToList() : null;

        private static async Task LastPage(Browser b)
        {
            if (b.Html.Contains("id=\"btnLast\"")) await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "btnLast" });
        }

        [Fact]
        public async Task CategoryAddSavesACategoryUnderItsParentAndMovesIt()
        {
            var u = Unique("ka");
            var parent = Category("父" + u);
            var b = await SignedIn();
            Assert.Contains("href=\"product/category_add.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Pages + "category_add.aspx");
            Assert.Contains($"<option value=\"{parent}\">|--父{u}</option>", b.Html);
            await b.PostBack(Click("ImageButton1", new() { ["typeidc"] = parent.ToString(), ["classname"] = "子" + u, ["classorder"] = "3", ["classkey"] = "键", ["CheckBox1"] = "on", ["WE_NewsContent"] = "<p>介绍</p>" }));
            Assert.Contains("产品类别添加成功", b.Html);
            var child = Sql($"select classid from DB_Productclass where classname='子{u}'");
            Assert.Equal($"{parent} 3 1 0 <p>介绍</p> 键", Sql($"select concat_ws(' ',parentid,classorder,visible,ishead,classcontent,classkey) from DB_Productclass where classid={child}"));
            Assert.Equal("1", Sql($"select Amount from DB_Productclass where classid={parent}"));

            await b.Get(Pages + "category_add.aspx?cid=" + child);
            Assert.Contains($"<option selected=\"selected\" value=\"{parent}\">", b.Html);
            Assert.Equal("子" + u, Value(b.Html, "classname"));
            await b.PostBack(Click("ImageButton1", new() { ["typeidc"] = "0", ["classname"] = "顶" + u, ["classorder"] = "4", ["WE_NewsContent"] = "" }));
            Assert.Contains("产品类别修改成功", b.Html);
            Assert.Equal("0 顶" + u + " 0", Sql($"select concat_ws(' ',parentid,classname,visible) from DB_Productclass where classid={child}"));
            Assert.Equal("0", Sql($"select Amount from DB_Productclass where classid={parent}"));
        }

        [Fact]
        public async Task CategoryListOrdersAndHidesCategoriesAndRemovesAWholeSubtree()
        {
            var u = Unique("kl");
            var top = Category("甲" + u);
            var child = Category("乙" + u, top);
            var grandchild = Category("丙" + u, child);
            var other = Category("丁" + u);
            Sql($"update DB_Productclass set Amount=1 where classid in ({top},{child})");
            var b = await SignedIn();
            await b.Get(Pages + "category.aspx");
            Assert.Matches(new Regex($"甲{u}.*\\|--<a[^>]*>乙{u}.*\\|--<a[^>]*>丙{u}", RegexOptions.Singleline), b.Html);
            await b.PostBack(Click("ImageButton1", new() { ["chk"] = $"{top},{other}", ["order_" + top] = "7", ["order_" + other] = "8" }));
            Assert.Contains("更新成功", b.Html);
            Assert.Equal("7 8", Sql($"select concat_ws(' ',(select classorder from DB_Productclass where classid={top}),(select classorder from DB_Productclass where classid={other}))"));

            await b.Get(Pages + $"category.aspx?action=yess&cid={child}");
            Assert.Equal("False", Sql($"select visible from DB_Productclass where classid={child}"));
            await b.Get(Pages + $"category.aspx?action=del&cid={top}");
            Assert.Equal("0", Sql($"select count(*) from DB_Productclass where classid in ({top},{child},{grandchild})"));
            Assert.Equal("1", Sql($"select count(*) from DB_Productclass where classid={other}"));
        }

        [Fact]
        public async Task BrandAddUploadsALogoSavesTheBrandAndEditsIt()
        {
            var u = Unique("ba");
            var b = await SignedIn();
            await b.Get(Pages + "brand_add.aspx");
            await b.PostBackFiles(new Dictionary<string, string>(), "Button1", ("file1", "logo.png", Browser.Png));
            var logo = Value(b.Html, "pinpailogo");
            Assert.Equal(Browser.Png, File.ReadAllBytes(WebFile("uploadfile/product/" + logo)));
            await b.PostBack(Click("ImageButton1", new() { ["pinpainame"] = "牌" + u, ["pinpaiurl"] = "http://example.com/", ["pinpailogo"] = logo, ["pinpaicontent"] = "介绍", ["pinpaiorder"] = "5", ["CheckBox1"] = "on" }));
            Assert.Contains("商品品牌添加成功", b.Html);
            var id = Sql($"select pinpaiid from DB_Pinpai where pinpainame='牌{u}'");
            Assert.Equal($"{logo} 5 1 0", Sql($"select concat_ws(' ',pinpailogo,pinpaiorder,visible,isnew) from DB_Pinpai where pinpaiid={id}"));

            await b.Get(Pages + "brand_add.aspx?pid=" + id);
            Assert.Equal("牌" + u, Value(b.Html, "pinpainame"));
            await b.PostBack(Click("ImageButton1", new() { ["pinpainame"] = "新" + u, ["pinpaiurl"] = "", ["pinpailogo"] = logo, ["pinpaicontent"] = "", ["pinpaiorder"] = "6", ["CheckBox2"] = "on" }));
            Assert.Contains("商品品牌修改成功", b.Html);
            Assert.Equal($"新{u} 6 0 1", Sql($"select concat_ws(' ',pinpainame,pinpaiorder,visible,isnew) from DB_Pinpai where pinpaiid={id}"));
            Assert.Equal("6", Value(await b.Get(Pages + "brand_add.aspx?pid=" + id), "pinpaiorder"));
            WebFile("uploadfile/product/" + logo, delete: true);
        }

        [Fact]
        public async Task BrandListOrdersHidesAndDeletesBrands()
        {
            var u = Unique("bl");
            var first = Insert($"insert into DB_Pinpai(pinpainame,pinpaiorder,visible,languages) values('一{u}',1,1,1)");
            var last = Insert($"insert into DB_Pinpai(pinpainame,pinpaiorder,visible,languages) values('二{u}',2,1,1)");
            var b = await SignedIn();
            Assert.Contains("href=\"product/brand.aspx\"", await b.Get(Admin + "left.aspx"));
            async Task LastPageOfBrands()
            {
                await b.Get(Pages + "brand.aspx");
                await LastPage(b);
            }
            await LastPageOfBrands();
            Assert.Contains($"<a href=\"brand_add.aspx?pid={last}\">二{u}</a>", b.Html);
            Assert.Contains($"brand.aspx?action=yes&amp;pinpaiid={last}", b.Html);
            await b.PostBack(Click("ImageButton2", new() { [InRow(b.Html, "二" + u, "CheckBox1")] = "on", [InRow(b.Html, "二" + u, "TextBox1")] = "9" }));
            Assert.Equal("9", Sql($"select pinpaiorder from DB_Pinpai where pinpaiid={last}"));

            await b.Get(Pages + $"brand.aspx?action=yes&pinpaiid={last}");
            Assert.Equal("False", Sql($"select visible from DB_Pinpai where pinpaiid={last}"));
            await LastPageOfBrands();
            Assert.Contains($"brand.aspx?action=no&amp;pinpaiid={last}", b.Html);
            await b.PostBack(Click("ImageButton1", new() { [InRow(b.Html, "二" + u, "CheckBox1")] = "on" }));
            await LastPageOfBrands();
            Assert.Contains($">一{u}</a>", b.Html);
            await b.Get(Pages + $"brand.aspx?action=del&pinpaiid={first}");
            Assert.Equal("0", Sql($"select count(*) from DB_Pinpai where pinpaiid in ({first},{last})"));
        }

        [Fact]
        public async Task GoodsAddUploadsAPictureWithItsThumbnailAndGivesEveryRankTheShopPrice()
        {
            var u = Unique("ga");
            var type = Category("类" + u);
            var b = await SignedIn();
            Assert.Contains("href=\"product/goods_add.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Pages + "goods_add.aspx");
            await b.PostBackFiles(new Dictionary<string, string> { ["CheckBox1"] = "on" }, "Button1", ("file1", "big.gif", Gif));
            var big = Value(b.Html, "bigpic");
            Assert.Equal("small" + big, Value(b.Html, "smallpic"));
            Assert.NotNull(WebFile("uploadfile/product/small" + big));
            var form = new Dictionary<string, string>
            {
                ["proname"] = "货" + u, ["procode"] = "", ["ddlProfessionAreaType"] = "0", ["typeid"] = type.ToString(), ["propinpai"] = "0", ["proprice1"] = "88",
                ["proscore1"] = "0", ["proscore2"] = "5", ["proprice4"] = "0", ["prodate1"] = "2026-01-01", ["prodate2"] = "2026-02-01", ["promsg"] = "说明", ["bigpic"] = big, ["smallpic"] = "small" + big
            };
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("产品信息添加成功", b.Html);
            var pid = ScriptTarget(b.Html).Split('=')[1];
            Assert.Equal($"货{u} {type} 88.00 5 {big} small{big} 1", Sql($"select concat_ws(' ',proname,typeid,proprice1,proscore2,propic1,propic2,visible) from DB_Shoppro where proid={pid}"));
            Assert.Equal(Sql("select count(*) from DB_Memberank"), Sql($"select count(*) from DB_Memberprice where productid={pid} and price=88"));

            await b.Get(Pages + "goods_add.aspx?pid=" + pid);
            Assert.Equal("货" + u, Value(b.Html, "proname"));
            foreach (var sub in new[] { "02", "03", "04", "05", "07", "08" }) Assert.Contains($"goods_add{sub}.aspx?pid={pid}", b.Html);
            form["proprice1"] = "99";
            form["procode"] = "C" + u;
            await b.PostBack(Click("ImageButton1", form));
            Assert.Contains("产品信息修改成功", b.Html);
            Assert.Equal("C" + u, Sql($"select procode from DB_Shoppro where proid={pid}"));
            Assert.Equal(Sql("select count(*) from DB_Memberank"), Sql($"select count(*) from DB_Memberprice where productid={pid} and price=99"));
            WebFile("uploadfile/product/" + big, delete: true);
            WebFile("uploadfile/product/small" + big, delete: true);
        }

        [Fact]
        public async Task GoodsAdd02SavesTheDescription()
        {
            var pid = Product(Unique("g2"), 10, 0);
            var b = await SignedIn();
            await b.Get(Pages + "goods_add02.aspx?pid=" + pid);
            await b.PostBack(Click("ImageButton1", new() { ["WE_NewsContent"] = "<p>详细'描述</p>" }));
            Assert.Contains("产品详细描述修改成功", b.Html);
            Assert.Contains("&lt;p&gt;详细", await b.Get(Pages + "goods_add02.aspx?pid=" + pid));
            Assert.Equal("<p>详细'描述</p>", Sql($"select procontent from DB_Shoppro where proid={pid}"));
        }

        [Fact]
        public async Task GoodsAdd03SavesStockAndFlagsAndStoresASpecPicture()
        {
            var pid = Product(Unique("g3"), 10, 0);
            var b = await SignedIn();
            await b.Get(Pages + "goods_add03.aspx?pid=" + pid);
            await b.PostBackWithFiles(new[] { ("proweight1", "1.5"), ("proweight2", ""), ("proku1", "30"), ("proku2", "3"), ("proisnew1", "on"), ("proisshow", "on"),
                ("prokey", "键"), ("promark", "注"), ("proorder", "4"), ("text", "红色"), ("text", ""), ("ImageButton1.x", "1"), ("ImageButton1.y", "1") },
                new[] { ("file_1", "red.gif", Gif), ("file_2", "", Array.Empty<byte>()) }, "ImageButton1");
            Assert.Contains("产品其它信息修改成功", b.Html);
            Assert.Equal("1.5 30 1 0 1 0 键 4", Sql($"select concat_ws(' ',proweight1,proku1,proisnew1,proisnew2,proisshow,proisp,prokey,proorder) from DB_Shoppro where proid={pid}"));
            var (spe, pic) = (Sql($"select speid from DB_Spe where proid={pid} and spename='红色'"), Sql($"select spepic from DB_Spe where proid={pid}"));
            Assert.StartsWith("PicBase\\pic003\\", pic);
            Assert.Equal(Gif, File.ReadAllBytes(WebFile("uploadfile/" + pic)));

            Assert.Contains($"name=\"content_{spe}\" value=\"红色\"", await b.Get(Pages + "goods_add03.aspx?pid=" + pid));
            await b.Get(Pages + $"goods_add03.aspx?pid={pid}&speid={spe}&action=del");
            Assert.Equal("0", Sql($"select count(*) from DB_Spe where proid={pid}"));
            WebFile("uploadfile/" + pic, delete: true);
        }

        [Fact]
        public async Task GoodsAdd04StoresAlbumPicturesWithTheirCaptions()
        {
            var pid = Product(Unique("g4"), 10, 0);
            var b = await SignedIn();
            await b.Get(Pages + "goods_add04.aspx?pid=" + pid);
            await b.PostBackWithFiles(new[] { ("text", "正面"), ("text", ""), ("ImageButton1.x", "1"), ("ImageButton1.y", "1") },
                new[] { ("file_1", "front.gif", Gif), ("file_2", "", Array.Empty<byte>()) }, "ImageButton1");
            Assert.Contains("商品相册更新成功", b.Html);
            var (id, url) = (Sql($"select picid from DB_Shoppic where proid={pid} and content='正面'"), Sql($"select picurl from DB_Shoppic where proid={pid}"));
            Assert.StartsWith("PicBase\\pic001\\", url);
            Assert.Equal(Gif, File.ReadAllBytes(WebFile("uploadfile/" + url)));

            await b.Get(Pages + "goods_add04.aspx?pid=" + pid);
            await b.PostBackWithFiles(new[] { ($"content_{id}", "背面"), ("text", ""), ("text", ""), ("ImageButton1.x", "1"), ("ImageButton1.y", "1") },
                new[] { ("file_1", "", Array.Empty<byte>()), ("file_2", "", Array.Empty<byte>()) }, "ImageButton1");
            Assert.Equal("背面", Sql($"select content from DB_Shoppic where picid={id}"));
            await b.Get(Pages + $"goods_add04.aspx?pid={pid}&picid={id}&action=del");
            Assert.Equal("0", Sql($"select count(*) from DB_Shoppic where proid={pid}"));
            WebFile("uploadfile/" + url, delete: true);

            await b.Get(Pages + "goods_add04.aspx?pid=" + pid);
            await b.PostBackWithFiles(new[] { ("text", ""), ("text", "侧面,左"), ("ImageButton1.x", "1"), ("ImageButton1.y", "1") },
                new[] { ("file_1", "", Array.Empty<byte>()), ("file_2", "side.gif", Gif) }, "ImageButton1");
            Assert.Equal("侧面,左", Sql($"select content from DB_Shoppic where proid={pid}"));
            WebFile("uploadfile/" + Sql($"select picurl from DB_Shoppic where proid={pid}"), delete: true);
        }

        [Fact]
        public async Task GoodsAdd05RelatesProductsOneWayOrBothWays()
        {
            var u = Unique("g5");
            var (pid, both, one) = (Product("主" + u, 10, 0), Product("双" + u, 10, 0), Product("单" + u, 10, 0));
            var b = await SignedIn();
            await b.Get(Pages + "goods_add05.aspx?pid=" + pid);
            await b.PostBack(Click("ImageButton2", new() { ["keyname"] = u }));
            Assert.Equal(new[] { both.ToString(), one.ToString() }, Options(b.Html, "lbLeft").Select(o => o.Value).Order());
            await b.PostBack(new Dictionary<string, string> { ["lbLeft"] = both.ToString(), ["Radio1"] = "[双向关联]" }, "btnToRight");
            await b.PostBack(new Dictionary<string, string> { ["lbLeft"] = one.ToString(), ["Radio1"] = "[单向关联]" }, "btnToRight");
            Assert.Equal(new[] { $"双{u}-[双向关联]", $"单{u}-[单向关联]" }, Options(b.Html, "lbRight").Select(o => o.Text));
            await b.PostBack(Click("ImageButton1"));
            Assert.Equal($"{pid}-{both}-1,{both}-{pid}-1,{pid}-{one}-0",
                Sql($"select group_concat(concat_ws('-',proid,proids,lian) order by proxianid) from DB_Proxian where {pid} in (proid,proids)"));

            await b.Get(Pages + "goods_add05.aspx?pid=" + pid);
            Assert.Equal(2, Options(b.Html, "lbRight").Count);
            await b.PostBack(new Dictionary<string, string> { ["lbRight"] = both.ToString() }, "btnToLeft");
            Assert.Equal($"{pid}-{one}-0", Sql($"select group_concat(concat_ws('-',proid,proids,lian)) from DB_Proxian where {pid} in (proid,proids)"));
        }

        [Fact]
        public async Task GoodsAdd07LinksArticlesToTheProduct()
        {
            var u = Unique("g7");
            var pid = Product(u, 10, 0);
            var news = Insert($"insert into DB_News(typeid,newsname,visible,languages) values(0,'文{u}',1,1)");
            var b = await SignedIn();
            await b.Get(Pages + "goods_add07.aspx?pid=" + pid);
            await b.PostBack(Click("ImageButton2", new() { ["keyname"] = u }));
            await b.PostBack(new Dictionary<string, string>(), "btnToAllRight");
            await b.PostBack(Click("ImageButton1"));
            Assert.Equal(news.ToString(), Sql($"select group_concat(newsid) from DB_Pronew where proid={pid}"));
            Assert.Equal(new[] { (news.ToString(), "文" + u) }, Options(await b.Get(Pages + "goods_add07.aspx?pid=" + pid), "lbRight"));
            await b.PostBack(new Dictionary<string, string> { ["lbRight"] = news.ToString() }, "btnToLeft");
            Assert.Equal("0", Sql($"select count(*) from DB_Pronew where proid={pid}"));
        }

        [Fact]
        public async Task GoodsAdd08SavesTheChosenAttributeValueAndTheParameters()
        {
            var u = Unique("g8");
            var pid = Product(u, 10, 0);
            var type = Insert($"insert into DB_Shuxintype(shuxiname,languages) values('色{u}',1)");
            var blue = Insert($"insert into DB_Shuxinvalue(shuxinid,shuxinname) values({type},'蓝{u}')");
            var b = await SignedIn();
            await b.Get(Pages + "goods_add08.aspx?pid=" + pid);
            var n = Regex.Match(b.Html, $"name='parameter_(\\d)' type='radio' value='{blue}'").Groups[1].Value;
            var form = Click("ImageButton1");
            for (int i = 1; i <= 7; i++) form["parameter_" + i] = i.ToString() == n ? blue.ToString() : "0";
            for (int i = 1; i <= 9; i++) (form["para_" + i], form["para_0" + i]) = (i.ToString(), "参" + i);
            await b.PostBack(form);
            Assert.Contains("goods_add03.aspx?pid=" + pid, ScriptTarget(b.Html));
            Assert.Equal($"{blue} 3 参9", Sql($"select concat_ws(' ',parameter_{n},para_3,para_09) from DB_Shoppro where proid={pid}"));
            Assert.Contains($"value='{blue}' checked />蓝{u}", await b.Get(Pages + "goods_add08.aspx?pid=" + pid));
            (form["para_1"], form["para_3"]) = ("", "4");
            await b.PostBack(form);
            Assert.Equal("4", Sql($"select para_3 from DB_Shoppro where proid={pid}"));
            Sql($"delete from DB_Shuxinvalue where shuxinid={type}; delete from DB_Shuxintype where shuxinid={type}");
        }

        [Fact]
        public async Task ProsoryAddSavesAnAccessoryWithItsSpecAndPricesARankByItsDiscount()
        {
            var u = Unique("pa");
            var type = Category("配" + u, 268);
            var rank = Rank("级" + u, 80);
            var other = Rank("另" + u, 90);
            var b = await SignedIn();
            await b.Get(Pages + "prosoryadd.aspx");
            var form = Click("ImageButton1", new()
            {
                ["proname"] = "件" + u, ["procode"] = "", ["typeid"] = type.ToString(), ["propinpai"] = "0", ["proprice5"] = "50", ["proprice1"] = "100", ["proprice3"] = "120",
                ["proscore1"] = "0", ["proscore2"] = "0", ["proprice4"] = "0", ["prodate1"] = "2026-01-01", ["prodate2"] = "2026-01-02", ["promsg"] = "",
                ["WE_NewsContent"] = "内容", ["text"] = "大,号", ["textprice"] = "10"
            });
            foreach (Match m in Regex.Matches(b.Html, "name=\"(proprice2_\\d+)\" value=\"-1\"")) form[m.Groups[1].Value] = "66";
            form["proprice2_" + rank] = "-1";
            await b.PostBack(form);
            Assert.Contains("配件信息添加成功", b.Html);
            var pid = Sql($"select proid from DB_Shoppro where proname='件{u}'");
            Assert.Equal($"{type} 1 1 100.00 50.00 内容", Sql($"select concat_ws(' ',typeid,protype,spe,proprice1,proprice5,procontent) from DB_Shoppro where proid={pid}"));
            Assert.Equal("大,号 10.00", Sql($"select concat_ws(' ',spename,speprice) from DB_Spe where proid={pid}"));
            Assert.Equal("80.00", Sql($"select price from DB_Memberprice where productid={pid} and rankid={rank}"));
            Assert.Equal("66.00", Sql($"select price from DB_Memberprice where productid={pid} and rankid={other}"));
            Assert.Contains($"name=\"proprice2_{rank}\" value=\"80.00\"", await b.Get(Pages + "prosoryadd.aspx?pid=" + pid));
            Assert.Contains("配件信息修改成功", await b.Submit("ImageButton1.x"));
            Sql($"delete from DB_Memberprice where rankid in ({rank},{other}); delete from DB_Memberank where rankid in ({rank},{other})");
        }

        [Fact]
        public async Task ProsoryListsAnAreasAccessoriesAndTogglesOrdersCopiesAndDeletesThem()
        {
            var u = Unique("ps");
            var type = Category("配" + u, 268);
            var pid = Product("件" + u, 30, type, "protype=1,proisnew1=0,prodate1=curdate(),prodate2=curdate(),updatetime=now(),proku2=0,propinpai=0,proscore2=0");
            var b = await SignedIn();
            Assert.Contains("href=\"product/prosory.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Pages + "prosory.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["typeid"] = type.ToString(), ["ishot"] = "0", ["keyname"] = u }));
            Assert.Contains("总计 1个记录", b.Html);
            Assert.Contains($"products_details.aspx?categoryid=268&amp;typeid={type}&amp;pid={pid}\" target=\"_blank\">件{u}</a>", b.Html);
            await b.PostBack(Click("ImageButton2", new() { ["selectid"] = "0", [InRow(b.Html, u, "CheckBox1")] = "on", [InRow(b.Html, u, "TextBox1")] = "9" }));
            await b.Get(Pages + $"prosory.aspx?action=no2&pid={pid}");
            Assert.Equal("9 1", Sql($"select concat_ws(' ',proorder,proisnew1) from DB_Shoppro where proid={pid}"));

            await b.Get(Pages + $"prosory.aspx?action=copy&pid={pid}");
            Assert.Contains("复制成功", b.Html);
            Assert.Equal("2", Sql($"select count(*) from DB_Shoppro where proname='件{u}' and protype=1 and typeid={type} and proprice1=30"));
            await b.Get(Pages + $"prosory.aspx?action=del&pid={pid}");
            Assert.Equal("False", Sql($"select visible from DB_Shoppro where proid={pid}"));
        }

        [Fact]
        public async Task GoodsBatchSelectSendsTheListedOrTheTypedProductsToTheBatchForm()
        {
            var u = Unique("bs");
            var (listed, typed) = (Product("选" + u, 10, 0), Product("码" + u, 10, 0));
            var b = await SignedIn();
            await b.Get(Pages + "goods_batch_select.aspx");
            await b.PostBack(Click("ImageButton2", new() { ["typeid"] = "0", ["propinpai"] = "0", ["select"] = "Radio1", ["action"] = "Radio3" }));
            Assert.Contains(("" + listed, "选" + u), Options(b.Html, "lbLeft"));
            await b.PostBack(new Dictionary<string, string> { ["lbLeft"] = listed.ToString(), ["select"] = "Radio1", ["action"] = "Radio3" }, "btnToRight");
            await b.PostBack(Click("ImageButton1", new() { ["select"] = "Radio1", ["action"] = "Radio3" }));
            Assert.Equal($"goods_batch_select_add.aspx?pid=0,{listed}", ScriptTarget(b.Html));

            await b.Get(Pages + "goods_batch_select.aspx");
            await b.PostBack(Click("ImageButton2", new() { ["typeid"] = "0", ["propinpai"] = "0", ["select"] = "Radio1", ["action"] = "Radio3" }));
            var pick = new Dictionary<string, string> { ["lbLeft"] = listed.ToString(), ["select"] = "Radio1", ["action"] = "Radio3" };
            await b.PostBack(pick, "btnToRight");
            await b.PostBack(pick, "btnToAllRight");
            Assert.Contains(("" + typed, "码" + u), Options(b.Html, "lbRight"));
            Assert.Single(Options(b.Html, "lbRight"), o => o.Value == "" + listed);

            await b.Get(Pages + "goods_batch_select.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["select"] = "Radio2", ["cardcodes"] = $"NO选{u}\r\nNO码{u}", ["action"] = "Radio3" }));
            Assert.Equal($"goods_batch_select_add.aspx?pid=0,{listed},{typed}", ScriptTarget(b.Html));
        }

        [Fact]
        public async Task GoodsBatchSelectAddSavesPricesStockBrandAndRankPrices()
        {
            var u = Unique("ba");
            var rank = Rank("级" + u, 90);
            var (p1, p2) = (Product("一" + u, 10, 0, "proprice5=5,proscore2=0"), Product("二" + u, 20, 0, "proprice5=5,proscore2=0"));
            var brand = Insert($"insert into DB_Pinpai(pinpainame,visible,languages) values('牌{u}',1,1)");
            Sql($"insert into DB_Memberprice(rankid,productid,price) values({rank},{p1},9),({rank},{p2},18)");
            var b = await SignedIn();
            await b.Get(Pages + $"goods_batch_select_add.aspx?pid=0,{p1},{p2}");
            Assert.Contains($"<option value='{brand}'>牌{u}</option>", b.Html);
            var form = Click("ImageButton2");
            foreach (Match m in Regex.Matches(b.Html, "value='([^']*)' name='(\\w+)'")) form[m.Groups[2].Value] = m.Groups[1].Value;
            (form["proprice1_" + p1], form["proku1_" + p1], form[$"proprice2_{p1}_{rank}"], form["propinpai_" + p1], form["propinpai_" + p2]) = ("12", "40", "11", brand.ToString(), "0");
            await b.PostBack(form);
            Assert.Contains("更新成功", b.Html);
            Assert.Equal($"12.00 40 {brand} 11.00", Sql($"select concat_ws(' ',proprice1,proku1,propinpai,(select price from DB_Memberprice where productid=proid and rankid={rank})) from DB_Shoppro where proid={p1}"));
            Assert.Equal("20.00 10 0 18.00", Sql($"select concat_ws(' ',proprice1,proku1,propinpai,(select price from DB_Memberprice where productid=proid and rankid={rank})) from DB_Shoppro where proid={p2}"));
            await b.Get(Pages + $"goods_batch_select_add.aspx?pid=0,{p1},{p2}");
            (form["proscore1_" + p1], form["proku1_" + p2]) = ("", "30");
            await b.PostBack(form);
            Assert.Equal("30", Sql($"select proku1 from DB_Shoppro where proid={p2}"));
            Sql($"delete from DB_Memberprice where rankid={rank}; delete from DB_Memberank where rankid={rank}");
        }

        [Fact]
        public async Task GoodsPriceSetsShopMarketAndRankPricesAsPercentsOverCost()
        {
            var u = Unique("gp");
            var type = Category("类" + u);
            var rank = Rank("级" + u, 90);
            var pid = Product("货" + u, 10, type, "proprice5=8");
            Sql($"insert into DB_Memberprice(rankid,productid,price) values({rank},{pid},9)");
            var b = await SignedIn();
            await b.Get(Pages + "goodsprice.aspx");
            await b.PostBack(Click("ImageButton2", new() { ["typeid"] = type.ToString(), ["propinpai"] = "0" }));
            Assert.Contains($"name='proname' value='{pid}'", b.Html);
            Assert.Contains($"<span id=pricevalue{rank}_{pid}>9", b.Html);
            await b.PostBack(Click("ImageButton1", new() { ["proname"] = pid.ToString(), ["proprice5_" + pid] = "200", ["proprice3_" + pid] = "20", ["proprice1_" + pid] = "10", [$"price{rank}_{pid}"] = "-5" }));
            Assert.Contains("修改成功", b.Html);
            Assert.Equal("200.00 240.00 220.00 20.00 10.00", Sql($"select concat_ws(' ',proprice5,proprice3,proprice1,price1,price2) from DB_Shoppro where proid={pid}"));
            Assert.Equal("190.00 -5.00", Sql($"select concat_ws(' ',price,price1) from DB_Memberprice where productid={pid} and rankid={rank}"));
            Sql($"delete from DB_Memberprice where rankid={rank}; delete from DB_Memberank where rankid={rank}");
        }

        [Fact]
        public async Task GoodsPrice1ChangesOneRanksPricesForACategoryAndItsSubcategoriesOnly()
        {
            var u = Unique("g1");
            var top = Category("甲" + u);
            var sub = Category("乙" + u, top);
            var (inside, outside) = (Product("内" + u, 50, sub), Product("外" + u, 50, Category("丙" + u)));
            var (rank, other) = (Rank("级" + u, 90), Rank("他" + u, 80));
            Sql($"insert into DB_Memberprice(rankid,productid,price) values({rank},{inside},100),({other},{inside},100),({rank},{outside},100)");
            var b = await SignedIn();
            await b.Get(Pages + "goodsprice1.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["typeid"] = top.ToString(), ["selectList1"] = rank.ToString(), ["selectList2"] = "0", ["price"] = "10" }));
            Assert.Contains("修改成功", b.Html);
            await b.Get(Pages + "goodsprice1.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["typeid"] = top.ToString(), ["selectList1"] = "0", ["selectList2"] = "1", ["price"] = "10" }));
            Assert.Equal("110.00 100.00 100.00", Sql($"select concat_ws(' ',(select price from DB_Memberprice where rankid={rank} and productid={inside}),(select price from DB_Memberprice where rankid={other} and productid={inside}),(select price from DB_Memberprice where rankid={rank} and productid={outside}))"));
            Assert.Equal("45.00 50.00", Sql($"select concat_ws(' ',(select proprice1 from DB_Shoppro where proid={inside}),(select proprice1 from DB_Shoppro where proid={outside}))"));
            Sql($"delete from DB_Memberprice where rankid in ({rank},{other}); delete from DB_Memberank where rankid in ({rank},{other})");
        }

        [Theory]
        [InlineData("DB_Comment", "comment_manage", "comment_manage_add")]
        [InlineData("DB_Comment1", "comment_manage1", "comment_manage_add1")]
        public async Task CommentsAreSearchedRepliedToAndDeleted(string table, string list, string reply)
        {
            var u = Unique("cm");
            var (member, pid) = (Member(u, "pw"), Product("货" + u, 10, 0));
            var id = Insert($"insert into {table}(memberid,types,proid,ipadd,updatetime,content,languages) values({member},1,{pid},'10.0.0.1',now(),'评{u}',1)");
            var gone = Insert($"insert into {table}(memberid,types,proid,ipadd,updatetime,content,languages) values(0,1,{pid},'10.0.0.2',now(),'删{u}',1)");
            var b = await SignedIn();
            await b.Get(Pages + list + ".aspx");
            await b.PostBack(Click("ImageButton2", new() { ["keyword"] = u }));
            Assert.Matches($"<td>{u}</td><td>商品</td><td><a href=[^>]*pid={pid} target='_blank'>货{u}</a></td><td><a href=\"{reply}.aspx\\?cid={id}\">评{u}</a></td><td>[^<]*</td><td>未回复</td>", b.Html);
            Assert.Contains("<td>匿名用户</td>", b.Html);

            await b.Get(Pages + $"{reply}.aspx?cid={id}");
            Assert.Contains($"<span id=\"member\">{u}</span>", b.Html);
            Assert.Contains($"<span id=\"content\">评{u}</span>", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["replays"] = "谢谢" }, "Button2");
            Assert.Equal("谢谢 1", Sql($"select concat_ws(' ',replay,states) from {table} where commentid={id}"));

            await b.Get(Pages + list + ".aspx");
            await b.PostBack(Click("ImageButton2", new() { ["keyword"] = u }));
            Assert.Contains("<td>已回复</td>", b.Html);
            await b.PostBack(Click("ImageButton1", new() { [InRow(b.Html, "删" + u, "CheckBox1")] = "on" }));
            await b.Get(Pages + $"{list}.aspx?action=del&cid={id}");
            Assert.Equal("0", Sql($"select count(*) from {table} where commentid in ({id},{gone})"));
        }

        [Fact]
        public async Task GoodsTypeAddsATypeWithItsPictureRenamesAndDeletesIt()
        {
            var u = Unique("gt");
            var english = Insert($"insert into DB_Shuxintype(shuxiname,languages) values('en{u}',2)");
            var b = await SignedIn();
            Assert.Contains("href=\"product/goods_type.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Pages + "goods_type.aspx");
            var names = Regex.Matches(b.Html, "name=\"(content_\\d+)\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, m.Groups[2].Value)).ToList();
            await b.PostBackWithFiles(names.Append(("text", "型" + u)).Append(("ImageButton1.x", "1")).Append(("ImageButton1.y", "1")), new[] { ("File8", "t.gif", Gif) }, "ImageButton1");
            Assert.Contains("更新成功", b.Html);
            var (id, pic) = (Sql($"select shuxinid from DB_Shuxintype where shuxiname='型{u}'"), Sql($"select pic from DB_Shuxintype where shuxiname='型{u}'"));
            Assert.StartsWith("flash\\pic002\\", pic);
            Assert.Equal(Gif, File.ReadAllBytes(WebFile("uploadfile/" + pic)));
            foreach (var (name, value) in names) Assert.Equal(value, Sql($"select shuxiname from DB_Shuxintype where shuxinid={name[8..]}"));

            await b.Get(Pages + "goods_type.aspx");
            Assert.Contains($"goods_type_add.aspx?sid={id}", b.Html);
            names = Regex.Matches(b.Html, "name=\"(content_\\d+)\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, m.Groups[2].Value == "型" + u ? "新" + u : m.Groups[2].Value)).ToList();
            await b.PostBackWithFiles(names.Append(("text", "")).Append(("ImageButton1.x", "1")).Append(("ImageButton1.y", "1")), new[] { ("File8", "", Array.Empty<byte>()) }, "ImageButton1");
            Assert.Equal("新" + u, Sql($"select shuxiname from DB_Shuxintype where shuxinid={id}"));
            await b.Get(Pages + $"goods_type.aspx?action=del&sid={id}");
            Assert.Equal("0", Sql($"select count(*) from DB_Shuxintype where shuxinid={id}"));
            Assert.Equal("en" + u, Sql($"select shuxiname from DB_Shuxintype where shuxinid={english}"));
            Sql($"delete from DB_Shuxintype where shuxinid={english}");
            WebFile("uploadfile/" + pic, delete: true);
        }

        [Fact]
        public async Task GoodsTypeAddUploadsAndSetsATypesPicture()
        {
            var id = Insert($"insert into DB_Shuxintype(shuxiname,languages,pic) values('{Unique("ta")}',1,'old.gif')");
            var b = await SignedIn();
            await b.Get(Pages + "goods_type_add.aspx?sid=" + id);
            Assert.Equal("old.gif", Value(b.Html, "pic"));
            await b.PostBackFiles(new Dictionary<string, string>(), "Button1", ("file1", "p.gif", Gif));
            var pic = Value(b.Html, "pic");
            Assert.Equal(Gif, File.ReadAllBytes(WebFile("uploadfile/" + pic)));
            await b.PostBack(Click("ImageButton1", new() { ["pic"] = pic }));
            Assert.Equal("goods_type.aspx", ScriptTarget(b.Html));
            Assert.Equal(pic, Sql($"select pic from DB_Shuxintype where shuxinid={id}"));
            Sql($"delete from DB_Shuxintype where shuxinid={id}");
            WebFile("uploadfile/" + pic, delete: true);
        }

        [Fact]
        public async Task TagManageOpens()
        {
            var b = await SignedIn();
            Assert.Contains("<form method=\"post\" action=\"tag_manage.aspx\"", await b.Get(Pages + "tag_manage.aspx"));
        }

        [Fact]
        public async Task BrandAddAndGoodsTypeSaveNothingForAnAdministratorWhoseRuleWasTakenAway()
        {
            var u = Unique("rt");
            var name = Administrator("Electronic", "Proties");
            var type = Insert($"insert into DB_Shuxintype(shuxiname,languages) values('型{u}',1)");
            var (brand, types) = (await SignedIn(name, "pw"), await SignedIn(name, "pw"));
            await brand.Get(Pages + "brand_add.aspx");
            await types.Get(Pages + "goods_type.aspx");
            Sql($"delete r from tbUserRuleRef r join DB_Adminlogin a on a.AdminId=r.AdminId where a.AdminUser='{name}'");
            await brand.PostBack(Click("ImageButton1", new() { ["pinpainame"] = "牌" + u, ["pinpaiurl"] = "", ["pinpailogo"] = "", ["pinpaicontent"] = "", ["pinpaiorder"] = "1" }));
            Assert.Equal("0", Sql($"select count(*) from DB_Pinpai where pinpainame='牌{u}'"));
            await types.PostBackWithFiles(new[] { ($"content_{type}", "新" + u), ("text", ""), ("ImageButton1.x", "1"), ("ImageButton1.y", "1") }, new[] { ("File8", "", Array.Empty<byte>()) }, "ImageButton1");
            Assert.Equal("型" + u, Sql($"select shuxiname from DB_Shuxintype where shuxinid={type}"));
            Sql($"delete from DB_Shuxintype where shuxinid={type}");
        }

        [Fact]
        public async Task ProductPagesTurnAwayAnAdministratorWithoutTheirRule()
        {
            var b = await SignedIn(Administrator("Product_Class_Look", "Product_Brand_Look"), "pw");
            Assert.Contains("href=\"product/brand.aspx\"", await b.Get(Admin + "left.aspx"));
            Assert.Contains("<span id=\"Label1\">", await b.Get(Pages + "category.aspx"));
            foreach (var page in new[] { "brand.aspx", "brand_add.aspx", "category_add.aspx", "goods_add.aspx", "comment_manage.aspx", "goods_type.aspx" })
            {
                await b.Get(Pages + page);
                Assert.StartsWith("<script language=javascript>window.top.location.href='../login.aspx';</script>", b.Html);
                Assert.DoesNotContain("<form", b.Html);
            }
        }
    }
}
