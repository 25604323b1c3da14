using System.Text;
using System.Text.RegularExpressions;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's card pages under /admin/product/: a batch generated and saved, opened,
    /// disabled, exported and imported, queried, the card types and the plain card list.</summary>
    public class AdminCardTests
    {
        private const string Product = Admin + "product/";

        /// <summary>Six random digits that start this test's card codes (codes stay numeric, as the range search needs).</summary>
        private static string Prefix() => Random.Shared.Next(100000, 999999).ToString();

        /// <summary>A card of the type with the given code and state, made as card_add saves one.</summary>
        private static int NewCard(string code, int type, int states, decimal price = 100) =>
            Insert($"insert into DB_Card(cardcode,cardpas,cardprice,cardtypeId,companyId,states,starttime,endtime,lasttime) values('{code}','pw{code}',{price},{type},0,{states},curdate(),curdate()+interval 30 day,curdate()+interval 60 day)");

        private static string States(string code) => Sql($"select states from DB_Card where cardcode='{code}'");

        /// <summary>OpenCard opened anew and searched: the cards in the state whose codes start with the prefix.</summary>
        private static async Task<string> Search(Browser b, string prefix, int states, string button = "ibtnSearch")
        {
            await b.Get(Product + "OpenCard.aspx");
            return await b.PostBack(Click(button, new() { ["cardcodeFrom"] = prefix + "00", ["cardcodeTo"] = prefix + "99", ["ddlStates"] = states.ToString() }));
        }

        [Fact]
        public async Task CardAddGeneratesSavesAndExportsABatchThatExpiresAfterSixAndEightMonths()
        {
            var (_, type) = CardType(Unique("ca"));
            var prefix = Prefix();
            var b = await SignedIn();
            Assert.Contains("href=\"product/card_add.aspx\"", await b.Get(Admin + "left.aspx"));
            await b.Get(Product + "card_add.aspx");
            await b.PostBack(Click("btnGenerate", new()
            {
                ["cardprice"] = "100", ["befornumber"] = prefix, ["afternumber"] = "3", ["txtSartTime"] = "2026-01-01",
                ["endtime"] = "", ["lasttime"] = "", ["ddlCardType"] = type.ToString(), ["txtCardCount"] = "3"
            }));
            Assert.Equal(3, Regex.Matches(b.Html, $"<td>{prefix}10[0-2]</td><td>\\d{{8}}</td><td>100</td>").Count);
            Assert.Equal("0", Sql($"select count(*) from DB_Card where cardcode like '{prefix}%'"));

            await b.PostBack(Click("btnAdd"));
            Assert.Contains("window.location.href='OpenCard.aspx'", b.Html);
            Assert.Equal("3", Sql($"select count(*) from DB_Card where cardcode like '{prefix}1%' and states=4 and cardprice=100 and cardtypeId={type} and starttime='2026-01-01'"
                + " and date(endtime)=curdate()+interval 6 month and date(lasttime)=curdate()+interval 8 month"));

            await b.PostBack(Click("btnExport"));
            var password = Sql($"select cardpas from DB_Card where cardcode='{prefix}101'");
            Assert.Contains("卡号,密码,金额,礼品卡类别,专区开始日期,专区截止日期,礼品商城截止日期", b.Html);
            Assert.Contains($"{prefix}101,{password},100,{Sql($"select Name from tbCardType where Id={type}")},", b.Html);
        }

        [Fact]
        public async Task OpenCardPagesOpensAndDisablesCardsButNeverChangesAUsedOne()
        {
            var (_, type) = CardType(Unique("oc"));
            var prefix = Prefix();
            for (int i = 0; i < 12; i++) NewCard(prefix + i.ToString("00"), type, 4);
            NewCard(prefix + "50", type, 2);
            var b = await SignedIn();
            await Search(b, prefix, 4);
            Assert.Contains("总计 12个记录", b.Html);
            Assert.Contains("共 2页", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "btnNext" });
            Assert.Equal(2, Regex.Matches(b.Html, $"<td>{prefix}0[01]</td>").Count);
            Assert.Contains("未激活", b.Html);

            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, $"<td>{prefix}00</td>", "lbtnOpen") });
            Assert.Equal("1", States(prefix + "00"));
            await Search(b, prefix, 4);
            await b.PostBack(Click("ibtnOpenCard", new() { [InRow(b.Html, $"<td>{prefix}11</td>", "CheckBox1")] = "on", [InRow(b.Html, $"<td>{prefix}10</td>", "CheckBox1")] = "on" }));
            Assert.Equal("1", States(prefix + "11"));
            Assert.Equal("1", States(prefix + "10"));
            Assert.Equal("4", States(prefix + "09"));

            await Search(b, prefix, 1);
            Assert.Contains("总计 3个记录", b.Html);
            Assert.Contains("已开卡", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, $"<td>{prefix}10</td>", "lbtnDisable") });
            Assert.Equal("3", States(prefix + "10"));

            await Search(b, prefix, 2);
            Assert.Contains("已使用", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, $"<td>{prefix}50</td>", "lbtnDisable") });
            await b.PostBack(Click("ibtnOpenCard0", new() { [InRow(b.Html, $"<td>{prefix}50</td>", "CheckBox1")] = "on", ["ddlStates0"] = "1" }));
            Assert.Equal("2", States(prefix + "50"));
        }

        [Fact]
        public async Task OpenCardExportsTheListedCardsAndImportsACsvThatUpdatesAndAddsCards()
        {
            var u = Unique("ie");
            var (_, type) = CardType(u);
            var company = Insert($"insert into tbCompany(Name,CompanyTypeId,AdminId) values('商{u}',1,0)");
            var prefix = Prefix();
            NewCard(prefix + "01", type, 4, 50);
            var b = await SignedIn();
            await Search(b, prefix, 4, "ibtnExport");
            Assert.Contains("卡号,金额,礼品卡类别,专区开始日期,专区截止日期,礼品商城截止日期,经销商", b.Html);
            Assert.Contains($"{prefix}01,50,{u}卡,", b.Html);
            Assert.DoesNotContain($"pw{prefix}01", b.Html);

            await b.Get(Product + "OpenCard.aspx");
            await b.PostBack(Click("btnExport0"));
            var csv = b.Html.TrimStart('\uFEFF')
                + $"{prefix}01,ignored,80,{u}卡,2026-03-01,2026-07-01,2026-10-01,\r\n"
                + $"{prefix}02,pw2,60,{u}卡,2026-02-01,2026-06-30,2026-09-30,商{u}\r\n";
            await b.Get(Product + "OpenCard.aspx");
            await b.PostBackFiles(Click("ibtnInport"), "ibtnInport", ("FileUpload1", "cards.csv", Encoding.UTF8.GetBytes(csv)));
            Assert.Contains("成功导入2条礼品卡记录", b.Html);
            Assert.Equal($"pw{prefix}01 80 2026-10-01 00:00:00 4", Sql($"select concat_ws(' ',cardpas,cardprice,lasttime,states) from DB_Card where cardcode='{prefix}01'"));
            Assert.Equal($"pw2 60 {type} {company} 2026-06-30 00:00:00 4", Sql($"select concat_ws(' ',cardpas,cardprice,cardtypeId,companyId,endtime,states) from DB_Card where cardcode='{prefix}02'"));
            Assert.Equal("2026-07-01 00:00:00", Sql($"select concat(endtime) from DB_Card where cardcode='{prefix}01'"));

            NewCard(prefix + "03", type, 5);
            await Search(b, prefix, 1, "ibtnExport");
            Assert.Contains($"{prefix}03,100,{u}卡,", b.Html);
        }

        [Fact]
        public async Task OpenCardLetsADealerDeleteOnlyItsOwnCards()
        {
            var (_, type) = CardType(Unique("dd"));
            var name = Administrator();
            var company = Insert($"insert into tbCompany(Name,CompanyTypeId,AdminId) select '商{name}',1,AdminId from DB_Adminlogin where AdminUser='{name}'");
            var prefix = Prefix();
            var (own, other) = (NewCard(prefix + "01", type, 4), NewCard(prefix + "02", type, 4));
            Sql($"update DB_Card set companyId={company} where cardid={own}");
            var b = await SignedIn(name, "pw");
            await b.Get(Admin + "left.aspx");
            await b.Get(Product + $"OpenCard.aspx?action=del&cid={other}");
            await b.Get(Product + $"OpenCard.aspx?action=del&cid={own}");
            Assert.Equal(other.ToString(), Sql($"select group_concat(cardid) from DB_Card where cardid in ({own},{other})"));
        }

        [Fact]
        public async Task CardQueryTellsTheOrderOrTheMemberThatUsedACard()
        {
            var u = Unique("cq");
            var (_, type) = CardType(u);
            var prefix = Prefix();
            var byOrder = NewCard(prefix + "01", type, 2);
            var byMember = NewCard(prefix + "02", type, 2);
            NewCard(prefix + "03", type, 1);
            Insert($"insert into DB_Order(ordercode) values('Q{u}')");
            Insert($"insert into tbOrderAccount(OrderCode,CardId,CardAdded) values('Q{u}',{byOrder},1)");
            Insert($"insert into tbMemberAccount(MemberId,CardId) values({Member(u, "pw")},{byMember})");
            var b = await SignedIn();
            foreach (var (code, shown) in new[] { ("01", "<td>已使用</td><td>订单号为：Q" + u), ("02", "<td>已使用</td><td>用户名为：" + u), ("03", "<td>已开卡</td><td>&nbsp;") })
            {
                await b.Get(Product + "CardQuery.aspx");
                await b.PostBack(Click("ibtnSearch", new() { ["cardcode"] = prefix + code }));
                Assert.Contains($"<td>{prefix}{code}</td><td>100</td>{shown}</td>", b.Html);
            }
            Browser.Scalar("website", $"delete from DB_Order where ordercode='Q{u}'");
        }

        [Fact]
        public async Task CardTypeAddsATypeToAnAreaAndDeletesOnlyATypeNoCardUses()
        {
            var u = Unique("ct");
            var (area, used) = CardType(u);
            NewCard(Prefix() + "01", used, 4);
            var b = await SignedIn();
            await b.Get(Product + "CardType.aspx");
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "ddlProfessionArea", ["ddlProfessionArea"] = area.ToString() });
            Assert.Contains($"<td>{u}卡</td><td>{u}区</td>", b.Html);
            await b.PostBack(Click("ibtnAdd", new() { ["txtCardType"] = "新" + u }));
            Assert.Contains("添加成功", b.Html);
            Assert.Contains($"<td>新{u}</td><td>{u}区</td>", b.Html);
            await b.PostBack(Click("ibtnAdd", new() { ["txtCardType"] = "新" + u }));
            Assert.Contains("该礼品卡类别已存在", b.Html);
            Assert.Equal("1", Sql($"select count(*) from tbCardType where Name='新{u}'"));

            await b.Get(Product + $"CardType.aspx?action=del&id={used}");
            Assert.Contains("卡片类别已被使用,无法删除", b.Html);
            var added = Sql($"select Id from tbCardType where Name='新{u}'");
            await b.Get(Product + $"CardType.aspx?action=del&id={added}");
            Assert.Contains("删除成功", b.Html);
            Assert.Equal("1", Sql($"select count(*) from tbCardType where ProfessionAreaTypeId={area}"));
        }

        [Fact]
        public async Task CardListShowsAndDeletesCards()
        {
            var (_, type) = CardType(Unique("cl"));
            var prefix = Prefix();
            var first = NewCard(prefix + "01", type, 3);
            var second = NewCard(prefix + "02", type, 4);
            var b = await SignedIn();
            async Task LastPage()
            {
                await b.Get(Product + "card.aspx");
                if (b.Html.Contains("id=\"btnLast\"")) await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "btnLast" });
            }
            await LastPage();
            Assert.Contains($"<td>{prefix}02</td><td>pw{prefix}02</td><td>100</td><td>未激活</td>", b.Html);
            await b.PostBack(Click("ImageButton2", new() { [InRow(b.Html, $"<td>{prefix}02</td>", "CheckBox1")] = "on" }));
            await LastPage();
            Assert.Contains($"<td>{prefix}01</td><td>pw{prefix}01</td><td>100</td><td>已失效</td>", b.Html);
            await b.Get(Product + $"card.aspx?action=del&cid={first}");
            Assert.Equal("0", Sql($"select count(*) from DB_Card where cardid in ({first},{second})"));
        }

        [Fact]
        public async Task CardPagesTurnAwayAnAdministratorWithoutTheirRule()
        {
            var b = await SignedIn(Administrator("Card_Query"), "pw");
            Assert.Contains("<input name=\"cardcode\"", await b.Get(Product + "CardQuery.aspx"));
            foreach (var page in new[] { "OpenCard.aspx", "card_add.aspx", "CardType.aspx" })
            {
                await b.Get(Product + page);
                Assert.StartsWith("<script language=javascript>window.top.location.href='../login.aspx';</script>", b.Html);
                Assert.DoesNotContain("<form", b.Html);
            }
        }
    }
}
