using System.Text;
using System.Text.RegularExpressions;
using static ShopTests.WebSite.AdminForms;
using static ShopTests.WebSite.GiftStore;

namespace ShopTests.WebSite
{
    /// <summary>The gift-card admin's /admin/order/ pages: an order paid by gift cards, its processing, the order
    /// lists, CSV export and import of delivery numbers, complaints, the dealer stock-out sheet and the small pages.</summary>
    public class AdminOrderTests
    {
        private const string Order = Admin + "order/";

        /// <summary>A new order of a member: two of a 50.00 product, paid with pay, sent by a 10.00 shipping.</summary>
        private static (int id, string code, int member) NewOrder(string u, int states = 0, string product = null)
        {
            var member = Member(u, "pw");
            var pay = Insert($"insert into DB_Pay(payname,payauthor,flag) values('付{u}','在线支付',1)");
            var ship = Insert($"insert into DB_Shipping(shippingname,shippingpay,flag) values('运{u}',10,1)");
            var pro = Product(product ?? "货" + u, 50, 0);
            var code = "O" + u;
            var id = Insert($"insert into DB_Order(ordercode,memberid,pay,ship,states,cname,cname1,address1,tel1,phone1,ordertime,sendDate,languages,totalprice,cardprice,scoreprice,orderscore,cardid,scoretype) "
                + $"values('{code}',{member},'{pay}',{ship},{states},'{u}','收{u}','址{u}','010','139',now(),curdate(),1,110,0,0,5,0,0)");
            Sql($"insert into DB_Car(productid,pronum,price,sumprice,flag,orderid) values({pro},2,50,100,1,{id})");
            return (id, code, member);
        }

        [Fact]
        public async Task OrderAddSpendsTheCardsOfAnOrderExactlyWithinEachAreasBalance()
        {
            var u = Unique("oa");
            var (area, type) = CardType(u);
            var p1 = Product("甲" + u, 50, 0, $"proisnew2=1,ProfessionAreaTypeId={area}");
            var p2 = Product("乙" + u, 25, 0, $"proisnew2=1,ProfessionAreaTypeId={area}");
            var card = Card(type, 100);
            var closed = Card(type, 100, states: 0);
            var b = await SignedIn();
            await b.Get(Order + "OrderAdd.aspx");
            await b.PostBack(Click("ibtnNewOrder"));
            var code = Regex.Match(b.Html, "id=\"lblOrderCode\">(\\d+)<").Groups[1].Value;
            await b.PostBack(Click("ibtnAdd", new() { ["txtCardCode"] = closed.code, ["txtCardPassword"] = closed.password }));
            Assert.Contains("该卡还未激活，请先开卡后才能使用！", b.Html);
            await b.PostBack(Click("ibtnAdd", new() { ["txtCardCode"] = card.code, ["txtCardPassword"] = card.password }));
            Assert.Contains($"{u}区(100.00/100)", b.Html);

            Dictionary<string, string> Area(Dictionary<string, string> f = null) { (f ??= new())["rbtlProfessionList"] = area.ToString(); return f; }
            await b.PostBack(Area());
            Assert.Contains($"<option value=\"{p1}, 50.00\">甲{u}(50.00)</option>", b.Html);
            await b.PostBack(Click("ibtnAddProduct", Area(new() { ["ddlProductList"] = $"{p1}, 50.00", ["txtNum"] = "3" })));
            Assert.Contains("余额不够，请选择其它商品！", b.Html);
            await b.PostBack(Click("ibtnAddProduct", Area(new() { ["ddlProductList"] = $"{p1}, 50.00", ["txtNum"] = "1" })));
            await b.PostBack(Click("ibtnAddProduct", Area(new() { ["ddlProductList"] = $"{p2}, 25.00", ["txtNum"] = "3" })));
            Assert.Contains("余额不够，请选择其它商品！", b.Html);
            await b.PostBack(Click("ibtnAddProduct", Area(new() { ["ddlProductList"] = $"{p2}, 25.00", ["txtNum"] = "1" })));
            Assert.Contains($"{u}区(25.00/100)", b.Html);

            async Task SaveRow(string name, string num)
            {
                await b.PostBack(Area(new() { ["__EVENTTARGET"] = InRow(b.Html, name, "lbtEdit") }));
                await b.PostBack(Area(new() { ["__EVENTTARGET"] = InRow(b.Html, name, "lbtSave"), [InRow(b.Html, name, "txtNum")] = num }));
            }
            await SaveRow("甲" + u, "2");
            Assert.Contains("alert('余额不够！')", b.Html);
            await b.PostBack(Click("ibtnSubmit", Area()));
            Assert.Contains("您还有余额(25.00)未使用!", b.Html);
            await SaveRow("乙" + u, "2");
            Assert.Contains("保存成功", b.Html);

            var sendDate = DateTime.Today.AddDays(3).ToString("yyyy-MM-dd");
            await b.PostBack(Click("ibtnSubmit", Area(new() { ["txtUserName"] = "收" + u, ["txtTel"] = "010", ["txtPhone"] = "139", ["txtPost"] = "519000",
                ["AddressArea1$txtProvence"] = "广东", ["AddressArea1$txtCity"] = "珠海", ["AddressArea1$txtArea"] = "香洲", ["txtAddress"] = "路1号", ["txtSendDate"] = sendDate, ["txtRemark"] = "备" + u })));
            Assert.Contains($"提交订单成功!请记住订单编号({code})", b.Html);
            var id = Sql($"select orderid from DB_Order where ordercode='{code}'");
            Assert.Equal($"0 0 admin 收{u} 广东珠海香洲路1号 {sendDate} 100.00 100.00 备{u}",
                Sql($"select concat_ws(' ',memberid,states,cname,cname1,address1,date(sendDate),totalprice,cardprice,content) from DB_Order where orderid={id}"));
            Assert.Equal($"{p1}:1:50.00,{p2}:2:50.00", Sql($"select group_concat(concat_ws(':',productid,pronum,sumprice) order by productid) from DB_Car where orderid={id} and flag=1"));
            Assert.Equal("2 1 9 8 0", Sql($"select concat_ws(' ',(select states from DB_Card where cardid={card.id}),(select CardAdded from tbOrderAccount where OrderCode='{code}'),"
                + $"(select proku1 from DB_Shoppro where proid={p1}),(select proku1 from DB_Shoppro where proid={p2}),(select count(*) from tbCar where OrderCode='{code}'))"));

            await b.Get(Order + $"orders.aspx?oid={id}");
            Assert.Contains("商品总额：100.00 元 + 支付费用：0 元 + 运费：0 元 - 礼品卡：100.00 元 - 积分抵扣：0.00 元 = 应付：0.00 元", b.Html);
            Assert.Contains(card.code + "|", b.Html);
        }

        [Fact]
        public async Task ProcessingAnOrderGivesItsPointsOnceAndOpensItsAddressOnlyWhileNew()
        {
            var u = Unique("op");
            var (id, code, member) = NewOrder(u);
            var b = await SignedIn();
            await b.Get(Order + $"orders.aspx?oid={id}&flag=1");
            Assert.Contains("商品总额：100.00 元 + 支付费用：0 元 + 运费：10.00 元 - 礼品卡：0.00 元 - 积分抵扣：0.00 元 = 应付：110.00 元", b.Html);
            Assert.Contains($"会员名({u})通过卡内余额支付", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtCname"] = "新" + u, ["txtAddress"] = "新址", ["txtTel"] = "1", ["txtPhone"] = "2", ["txtSendTime"] = "明天" }, "btnUpdateAddress");
            Assert.Contains("送货日期格式不正确", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtCname"] = "新" + u, ["txtAddress"] = "新址", ["txtTel"] = "1", ["txtPhone"] = "2", ["txtSendTime"] = "2030-01-02" }, "btnUpdateAddress");
            Assert.Equal($"新{u} 新址 1 2 2030-01-02", Sql($"select concat_ws(' ',cname1,address1,tel1,phone1,date(sendDate)) from DB_Order where orderid={id}"));

            await b.PostBack(new Dictionary<string, string> { ["states1"] = "1", ["contents"] = "备货" }, "Button1");
            Assert.Contains("window.location.href='orderprocess.aspx'", b.Html);
            await b.Get(Order + $"orders.aspx?oid={id}&flag=1");
            Assert.Contains("disabled=\"disabled\" id=\"btnUpdateAddress\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["states1"] = "2", ["contents"] = "已发货" }, "Button1");
            Assert.Equal("2 已发货 1", Sql($"select concat_ws(' ',states,content1,scoretype) from DB_Order where orderid={id}"));
            Assert.Equal("5 0 5 1", Sql($"select concat_ws(' ',score1,score2,score3,(select count(*) from DB_Score where memberid={member})) from DB_Member where memberid={member}"));
        }

        [Fact]
        public async Task ComplaintTypesAreKeptAndAnOrdersComplaintIsRecordedAndProcessed()
        {
            var u = Unique("ct");
            var (id, code, _) = NewOrder(u);
            var b = await SignedIn();
            await b.Get(Order + "compain_type.aspx");
            var kept = Regex.Matches(b.Html, "name=\"(content_\\d+)\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            kept["text"] = "慢" + u;
            await b.PostBack(Click("ImageButton1", kept));
            var type = Sql($"select CompainId from tbCompain where CompainName='慢{u}'");
            await b.Get(Order + "compain_type.aspx");
            kept = Regex.Matches(b.Html, "name=\"(content_\\d+)\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            kept["content_" + type] = "迟" + u;
            kept["text"] = "";
            await b.PostBack(Click("ImageButton1", kept));
            Assert.Equal("迟" + u, Sql($"select CompainName from tbCompain where CompainId={type}"));

            Assert.Contains($"orders.aspx?oid={id}&amp;flag=2", await b.Get(Order + "order.aspx"));
            await b.Get(Order + $"orders.aspx?oid={id}&flag=2");
            Assert.DoesNotContain("id=\"tbOperate\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["ddlCompainType"] = type, ["txtCompain"] = "太慢", ["txtProcess"] = "" }, "btnCompain");
            await b.PostBack(new Dictionary<string, string> { ["ddlCompainType"] = type, ["txtCompain"] = "太慢", ["txtProcess"] = "已道歉" }, "btnProcess");
            Assert.Equal($"{type} 太慢 已道歉 1", Sql($"select concat_ws(' ',CompainId,Content,Process,ProcessDate is not null) from tbOrderCompain where OrderCode='{code}'"));
            await b.Get(Order + $"orders.aspx?oid={id}&flag=2");
            Assert.Contains($"<option selected=\"selected\" value=\"{type}\">迟{u}</option>", b.Html);

            await b.Get(Order + $"compain_type.aspx?action=del&mid={type}");
            Assert.Equal("0", Sql($"select count(*) from tbCompain where CompainId={type}"));
        }

        [Fact]
        public async Task OrderListsFindOrdersByCardMemberAndQueryFormAndChangeOrDeleteThem()
        {
            var u = Unique("ol");
            var (id, code, member) = NewOrder(u);
            var (other, otherCode, _) = NewOrder(u + "x");
            var (_, type) = CardType(u);
            var card = Card(type, 100, states: 2);
            Sql($"insert into tbOrderAccount(OrderCode,CardId,CardAdded) values('{code}',{card.id},1)");
            var b = await SignedIn();
            await b.Get(Order + "order.aspx");
            await b.PostBack(Click("ibtnSearch", new() { ["txtCardCode"] = card.code, ["states"] = "0" }));
            Assert.Matches($">{code}</a></td><td>收{u}</td><td>付{u}</td><td>\\S*100.00 元</td>", b.Html);
            Assert.DoesNotContain(otherCode, b.Html);
            await b.PostBack(Click("ImageButton2", new() { [InRow(b.Html, code, "CheckBox1")] = "on", ["flag"] = "2" }));
            Assert.Equal("2 1 5", Sql($"select concat_ws(' ',states,scoretype,(select score1 from DB_Member where memberid={member})) from DB_Order where orderid={id}"));
            await b.Get(Order + $"order.aspx?mid={member}");
            Assert.Contains(">已发货<", b.Html);
            await b.PostBack(Click("ImageButton5", new() { [InRow(b.Html, code, "CheckBox1")] = "on" }));
            Assert.Equal("0 0", Sql($"select concat_ws(' ',(select count(*) from DB_Order where orderid={id}),(select count(*) from DB_Car where orderid={id}))"));

            Assert.Contains("<span id=\"LblRecordCount\">总计 ", await b.Get(Order + "orderlist.aspx"));
            await b.Get(Order + "order_query.aspx");
            Assert.Contains($">付{u}x</option>", b.Html);
            var query = new Dictionary<string, string> { ["ordercode"] = otherCode, ["states"] = "0", ["cname"] = u + "x", ["cname1"] = "", ["address"] = "址" + u + "x", ["post"] = "", ["tel"] = "010", ["phone"] = "", ["ship"] = "0", ["pay"] = "0" };
            await b.PostFields(Order + "orderlist.aspx", query);
            Assert.Contains($"<a href=\"orders.aspx?oid={other}\">{otherCode}</a></td><td>收{u}x</td>", b.Html);
            Assert.Matches("<td>在线支付</td><td>\\S*110.00 元</td>", b.Html);
            await b.Get(Order + $"orderlist.aspx?action=del&mid={other}");
            Assert.Equal("0", Sql($"select count(*) from DB_Order where orderid={other}"));
        }

        [Fact]
        public async Task OrderProcessExportsTheFoundOrdersAndImportsDeliveryNumbersIntoOpenOnesOnly()
        {
            var u = Unique("ox");
            var (open, openCode, _) = NewOrder(u, 0, "品" + u);
            var (done, doneCode, _) = NewOrder(u + "d", 3, "品" + u + "d");
            var b = await SignedIn();
            await b.Get(Order + "orderprocess.aspx");
            var search = new Dictionary<string, string> { ["product"] = "品" + u, ["ddlProductType"] = "0", ["ddlProfessionAreaType"] = "" };
            await b.PostBack(Click("ibtnSearch", search));
            Assert.Contains($"<a href=\"orders.aspx?oid={open}&amp;flag=1\">{openCode}</a>", b.Html);
            Assert.Contains(doneCode, b.Html);
            var csv = await b.PostBack(Click("ibtnExport", search));
            Assert.Contains($"{openCode},{DateTime.Today:yyyy'/'MM'/'dd},收{u},010;139,址{u},品{u}(50.00),2,,,", csv);

            await b.Get(Order + "orderprocess.aspx");
            var file = Encoding.UTF8.GetBytes($"订单号,送货日期,收件人,联系电话,送货地址,产品名称,数量,备注,物流,物流单号\r\n{openCode},,,,,,,\"请\r\n轻放\",顺丰,SF{u}\r\n{doneCode},,,,,,,,顺丰,SF{u}\r\n");
            await b.PostBackFiles(Click("ibtnInport"), "ibtnInport", ("FileUpload1", "orders.csv", file));
            Assert.Contains("成功导入2条用户信息", b.Html);
            Assert.Equal($"2 顺丰 SF{u}", Sql($"select concat_ws(' ',states,SendCompany,SendCode) from DB_Order where orderid={open}"));
            Assert.Equal("3", Sql($"select concat_ws(' ',states,SendCode) from DB_Order where orderid={done}"));

            await b.PostBack(Click("ibtnSearch", new() { ["ordercode"] = openCode, ["ddlProductType"] = "0", ["ddlProfessionAreaType"] = "" }));
            await b.PostBack(Click("ibtnUpdateStates", new() { [InRow(b.Html, openCode, "CheckBox1")] = "on", ["flag"] = "3", ["ordercode"] = openCode, ["ddlProductType"] = "0", ["ddlProfessionAreaType"] = "" }));
            Assert.Contains("更新状态成功", b.Html);
            Assert.Equal("3", Sql($"select states from DB_Order where orderid={open}"));
        }

        [Fact]
        public async Task StoreOutSumsADealersCardsOfTheCodeRangeByTypeAndPrice()
        {
            var u = Unique("so");
            var (_, type) = CardType(u);
            var dealer = Insert($"insert into tbCompany(Name,CompanyTypeId,AdminId) values('商{u}',1,0)");
            var first = Random.Shared.NextInt64(100000000000, 900000000000);
            for (var i = 0; i < 3; i++)
                Sql($"insert into DB_Card(cardcode,cardpas,cardprice,cardtypeId,companyId,states) values('{first + i}','p',100,{type},{dealer},4)");
            var b = await SignedIn();
            await b.Get(Order + $"StoreOut.aspx?companyid={dealer}&cardCodeFrom={first}&cardCodeTo={first + 1}");
            Assert.Contains($"<span id=\"lblUtil\">商{u}</span>", b.Html);
            Assert.Matches($">1</td>\\s*<td[^>]*>{u}卡</td>\\s*<td[^>]*>100</td>\\s*<td[^>]*>{first}-{first + 1}</td>\\s*<td[^>]*>2</td>", b.Html);
        }

        [Fact]
        public async Task ProductAddPutsAProductInTheOrderOnlyWithinTheBalanceLeft()
        {
            var u = Unique("pa");
            var pro = Product("件" + u, 40, 0);
            var b = await SignedIn();
            await b.Get(Order + $"ProductAdd.aspx?orderCode={u}&remanants=60&typeId=1");
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, "件" + u, "lbtAdd"), [InRow(b.Html, "件" + u, "txtNum")] = "2" });
            Assert.Contains("余额不够，请选择其它商品！", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, "件" + u, "lbtAdd"), [InRow(b.Html, "件" + u, "txtNum")] = "1" });
            Assert.Contains("添加成功", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = InRow(b.Html, "件" + u, "lbtAdd"), [InRow(b.Html, "件" + u, "txtNum")] = "1" });
            Assert.Contains("余额不够，请选择其它商品！", b.Html);
            Assert.Equal($"{pro}:1:40.00", Sql($"select group_concat(concat_ws(':',ProductId,ProdNumber,ProdPrice)) from tbCar where OrderCode='{u}'"));
        }

        [Fact]
        public async Task OrderCopyTemplateIsSavedAndTheEmptyMergePageOpens()
        {
            var u = Unique("tp");
            var b = await SignedIn();
            await b.Get(Order + "order_templates.aspx");
            await b.PostBack(Click("ImageButton1", new() { ["WE_NewsContent"] = $"<p>{u}'s copy</p>" }));
            Assert.Equal($"<p>{u}'s copy</p>", Sql("select ordercopy from DB_Shopconfig where shopid=1"));
            await b.Get(Order + "order_templates.aspx");
            Assert.Contains($"&lt;p&gt;{u}&#39;s copy&lt;/p&gt;", b.Html);
            Assert.Contains("<form method=\"post\" action=\"order_merge.aspx\"", await b.Get(Order + "order_merge.aspx"));
        }
    }
}
