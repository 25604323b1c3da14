using static ShopTests.Web.Store;

namespace ShopTests.Web
{
    public class MemberCentreTests
    {
        private const string Mc = Browser.Web + "/cn/member_center/";

        /// <summary>An order of the member with one goods line (goods, entity, gallery image); returns its number.</summary>
        private static string NewOrder(int user)
        {
            var no = Unique("PM_");
            var goods = Insert($"insert into tb_goods(goodsName) values('商品{no}')");
            var entity = Insert($"insert into tb_goodsEntitys(goods,salePrice) values({goods},12.50)");
            Insert($"insert into tb_goodGallery(goods,thumbImg,imgAlt) values({goods},'/cn/goods/t.jpg','图')");
            Insert($"insert into tb_orderGoodsEntitys(orderNo,goodsEntitys,price,amount) values('{no}',{entity},12.50,2)");
            Insert($"insert into tb_order(orderNo,orderUser,deliveryStatus,consignee,address,goodsTotal,orderTotal,payment) values('{no}',{user},0,'收货人{no}','地址{no}',25,25,'支付宝')");
            return no;
        }

        [Fact]
        public async Task VisitorWithoutLoginIsSentToTheLoginPage()
        {
            foreach (var page in new[] { "my_order", "order_info", "in_box", "out_box", "expense_records", "points_for_order_info" })
                Assert.EndsWith($"/cn/web_login.html?ru=/cn/member_center/{page}.html", await Browser.RedirectOf(Mc + page + ".html"));
            Assert.EndsWith("/web_login.html?ru=/member_center/index.html", await Browser.RedirectOf(Browser.Web + "/member_center/index.html"));
        }

        [Fact]
        public async Task MemberCentreHomeShowsTheMemberMenu()
        {
            var (b, _, name) = await Store.Member();
            await b.Get(Browser.Web + "/member_center/index.html");
            Assert.Contains(name, b.Html);
            Assert.Contains("/cn/member_center/in_box.html", b.Html);
            Assert.DoesNotContain("my_group_buy_order.html", b.Html);
        }

        [Fact]
        public async Task MyOrderListsTheMembersOwnOrders()
        {
            var (b, id, _) = await Store.Member();
            var mine = NewOrder(id);
            var others = NewOrder(Browser.NewMember(Unique("m"), "x"));
            await b.Get(Mc + "my_order.html");
            Assert.Contains($"order_info.html?orderNo={mine}", b.Html);
            Assert.Contains("商品" + mine, b.Html);
            Assert.DoesNotContain(others, b.Html);
        }

        [Fact]
        public async Task AnOrderOfAnotherMemberIsNotShown()
        {
            var (b, _, _) = await Store.Member();
            var others = NewOrder(Browser.NewMember(Unique("m"), "x"));
            await b.Get(Mc + "my_order.html?orderNo=" + others);
            Assert.Contains("没有找到任何记录", b.Html);
            Assert.DoesNotContain("商品" + others, b.Html);
        }

        [Fact]
        public async Task OrderInfoOpensAnOrder()
        {
            var (b, id, _) = await Store.Member();
            var no = NewOrder(id);
            await b.Get(Mc + "order_info.html?orderNo=" + no);
            Assert.Contains("订单编号：" + no, b.Html);
            Assert.Contains("收货人" + no, b.Html);
            Assert.Contains("商品" + no, b.Html);
            Assert.Contains("您尚未完成订单支付", b.Html);
            var others = NewOrder(Browser.NewMember(Unique("m"), "x"));
            await b.Get(Mc + "order_info.html?orderNo=" + others);
            Assert.DoesNotContain("收货人" + others, b.Html);
        }

        [Fact]
        public async Task OrderInfoShowsAnItemWhoseGoodsHaveNoPictureAndTheTotals()
        {
            var (b, id, _) = await Store.Member();
            var no = NewOrder(id);
            Scalar($"delete from tb_goodGallery where goods=(select goods from tb_goodsEntitys where id=(select goodsEntitys from tb_orderGoodsEntitys where orderNo='{no}'))");
            await b.Get(Mc + "order_info.html?orderNo=" + no);
            Assert.Contains("<td>商品" + no + "</td>", b.Html);
            Assert.Contains("订单总金额：<strong>￥25.00</strong>", b.Html);
        }

        [Fact]
        public async Task ReceivingAnOrderPlacedAtCheckoutIsConfirmed()
        {
            var way = Unique("快递");
            var (_, entity) = Goods(Unique("收货"), 10, set: $"freightTemplate={Freight(way, "0", 8, 2)}");
            var (b, id, _) = await Store.Member();
            var address = Insert($"insert into tb_userAddress(user,consignee,region,isDefault) values({id},'张三','广东',1)");
            Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", new Dictionary<string, string> { ["id"] = entity.ToString(), ["amount"] = "1" }));
            var no = await b.PostFields(Cn + "order_info1.ashx", new Dictionary<string, string> { ["userAddress"] = address.ToString(), ["deliveryWay"] = $"{way},8.00", ["pay_bank"] = "directPay" });
            Browser.Scalar("web", $"update tb_order set deliveryStatus=1 where orderNo='{no}'");
            await b.Get(Mc + "my_order.html");
            Assert.Contains($"aConfirm('{no}')", b.Html);
            Assert.Equal("1", await b.PostFields(Mc + "confirm_receiving1.ashx", new Dictionary<string, string> { ["orderNo"] = no }));
            Assert.Equal("1,2", Browser.Scalar("web", $"select concat(orderStatus,',',deliveryStatus) from tb_order where orderNo='{no}'"));
        }

        [Fact]
        public async Task ReceivingIsNotConfirmedForAVisitorWithoutLoginOrAnotherMember()
        {
            var (_, id, _) = await Store.Member();
            var no = NewOrder(id);
            Browser.Scalar("web", $"update tb_order set deliveryStatus=1 where orderNo='{no}'");
            var points = Unique("PF_");
            Insert($"insert into tb_pointsForOrder(orderNo,orderUser,deliveryStatus) values('{points}',{id},1)");
            var visitor = new Browser();
            await visitor.PostFields(Mc + "confirm_receiving1.ashx", new Dictionary<string, string> { ["orderNo"] = no });
            await visitor.PostFields(Mc + "points_for_confirm_receiving.ashx", new Dictionary<string, string> { ["orderNo"] = points });
            var (other, _, _) = await Store.Member();
            Assert.Equal("0", await other.PostFields(Mc + "confirm_receiving1.ashx", new Dictionary<string, string> { ["orderNo"] = no }));
            Assert.Equal("0", await other.PostFields(Mc + "points_for_confirm_receiving.ashx", new Dictionary<string, string> { ["orderNo"] = points }));
            Assert.Equal("0,1", Browser.Scalar("web", $"select concat(orderStatus,',',deliveryStatus) from tb_order where orderNo='{no}'"));
            Assert.Equal("0,1", Browser.Scalar("web", $"select concat(orderStatus,',',deliveryStatus) from tb_pointsForOrder where orderNo='{points}'"));
        }

        [Fact]
        public async Task PointsOrderInfoShowsWhatTheDatabaseHolds()
        {
            var (b, id, _) = await Store.Member();
            var no = Unique("PF_");
            var gift = Insert($"insert into tb_pointsFor(`name`,`image`,exchangePoints) values('礼品{no}','/cn/goods/p.jpg',300)");
            Insert($"insert into tb_pointsForOrder(orderNo,orderUser,deliveryStatus,consignee,orderIntegral,goodsEntitys,amount) values('{no}',{id},1,'收货人{no}',300,{gift},1)");
            var others = Unique("PF_");
            Insert($"insert into tb_pointsForOrder(orderNo,orderUser,goodsEntitys) values('{others}',{id + 100000},{gift})");
            await b.Get(Mc + "points_for_order_info.html?orderNo=" + no);
            Assert.Contains("订单编号：" + no, b.Html);
            Assert.Contains("礼品" + no, b.Html);
            Assert.Contains("收货人" + no, b.Html);
            Assert.Contains("<em>300</em>", b.Html);
            Assert.Contains("btnConfirm", b.Html);
            await b.Get(Mc + "points_for_order_info.html?orderNo=" + others);
            Assert.DoesNotContain(others, b.Html);
        }

        [Fact]
        public async Task ReceivingAPointsOrderIsConfirmed()
        {
            var (b, id, _) = await Store.Member();
            var no = Unique("PF_");
            Insert($"insert into tb_pointsForOrder(orderNo,orderUser,deliveryStatus) values('{no}',{id},1)");
            Assert.Equal("1", await b.PostFields(Mc + "points_for_confirm_receiving.ashx", new Dictionary<string, string> { ["orderNo"] = no }));
            Assert.Equal("1,2", Browser.Scalar("web", $"select concat(orderStatus,',',deliveryStatus) from tb_pointsForOrder where orderNo='{no}'"));
        }

        [Fact]
        public async Task InBoxListsAndDeletesMessages()
        {
            var (b, _, name) = await Store.Member();
            var keep = Insert($"insert into tb_inBox(sender,addressee,title,content) values('admin','{name}','标题一{name}','内容一')");
            var gone = Insert($"insert into tb_inBox(sender,addressee,title,content) values('admin','{name}','标题二{name}','内容二')");
            var others = Insert($"insert into tb_inBox(sender,addressee,title,content) values('admin','x{name}','标题三{name}','内容三')");
            await b.Get(Mc + "in_box.html?id=" + others);
            Assert.Equal(1L, Browser.Scalar("web", $"select count(*) from tb_inBox where id={others}"));
            await b.Get(Mc + "in_box.html");
            Assert.Contains("标题一" + name, b.Html);
            Assert.Contains("标题二" + name, b.Html);
            await b.Get(Mc + "in_box.html?id=" + gone);
            Assert.EndsWith("/cn/member_center/in_box.html", b.Url);
            Assert.DoesNotContain("标题二" + name, b.Html);
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_inBox where id={gone}"));
            Assert.Equal(1L, Browser.Scalar("web", $"select count(*) from tb_inBox where id={keep}"));
        }

        [Fact]
        public async Task ReadingAMessageMarksItRead()
        {
            var (b, _, name) = await Store.Member();
            var id = Insert($"insert into tb_inBox(sender,addressee,title,content) values('admin','{name}','标题{name}','内容')");
            await b.Get(Mc + "in_box.html");
            Assert.Contains("未读", b.Html);
            await b.PostFields(Mc + "read_in_box1.ashx", new Dictionary<string, string> { ["id"] = id.ToString() });
            Assert.Equal(1, Convert.ToInt32(Browser.Scalar("web", $"select isRead from tb_inBox where id={id}")));
            await b.Get(Mc + "in_box.html");
            Assert.Contains("已读", b.Html);
        }

        [Fact]
        public async Task OutBoxListsAndDeletesMessages()
        {
            var (b, _, name) = await Store.Member();
            var id = Insert($"insert into tb_outBox(sender,addressee,title,content) values('{name}','admin','发出{name}','内容')");
            var others = Insert($"insert into tb_outBox(sender,addressee,title,content) values('x{name}','admin','别人{name}','内容')");
            await b.Get(Mc + "out_box.html?id=" + others);
            Assert.Equal(1L, Browser.Scalar("web", $"select count(*) from tb_outBox where id={others}"));
            await b.Get(Mc + "out_box.html");
            Assert.Contains("发出" + name, b.Html);
            await b.Get(Mc + "out_box.html?id=" + id);
            Assert.EndsWith("/cn/member_center/out_box.html", b.Url);
            Assert.DoesNotContain("发出" + name, b.Html);
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_outBox where id={id}"));
        }

        [Fact]
        public async Task AnAddressIsAddedAndChanged()
        {
            var (b, id, _) = await Store.Member();
            var fields = new Dictionary<string, string> { ["id"] = "0", ["consignee"] = "张三", ["region"] = "广东,深圳", ["address"] = "一路1号", ["zipcode"] = "518000", ["telephone"] = "0755-1", ["mobile"] = "139", ["isDefault"] = "1" };
            Assert.Equal("0", await b.PostFields(Mc + "user_address2.ashx", fields));
            var address = Convert.ToInt32(Browser.Scalar("web", $"select id from tb_userAddress where `user`={id} and consignee='张三' and isDefault=1"));
            fields["id"] = address.ToString();
            fields["address"] = "二路2号";
            Assert.Equal("2", await b.PostFields(Mc + "user_address2.ashx", fields));
            Assert.Equal("二路2号", Browser.Scalar("web", $"select address from tb_userAddress where id={address}"));
        }

        [Fact]
        public async Task PasswordChangesOnlyWithTheRightOldOne()
        {
            var (b, id, _) = await Store.Member();
            var stored = Browser.Scalar("web", $"select userPwd from tb_user where id={id}");
            Assert.Equal("0", await b.PostFields(Mc + "user_password2.ashx", new Dictionary<string, string> { ["oldPwd"] = "wrong", ["newPwd"] = "new456" }));
            Assert.Equal(stored, Browser.Scalar("web", $"select userPwd from tb_user where id={id}"));
            Assert.Equal("1", await b.PostFields(Mc + "user_password2.ashx", new Dictionary<string, string> { ["oldPwd"] = "pwd123", ["newPwd"] = "new456" }));
            Assert.Equal("8B516B378CF02EECE5885307D1E88AB9", Browser.Scalar("web", $"select userPwd from tb_user where id={id}"));
        }

        [Fact]
        public async Task ExpenseRecordsShowWhatTheDatabaseHolds()
        {
            var (b, id, _) = await Store.Member();
            var no = Unique("PM_");
            Insert($"insert into tb_expenseRecords(orderNo,expenseUser,expenseType,expenseMoney,expenseRemark) values('{no}',{id},0,88.50,'预存金额')");
            var others = Unique("PM_");
            Insert($"insert into tb_expenseRecords(orderNo,expenseUser,expenseType,expenseMoney,expenseRemark) values('{others}',{id + 100000},1,5,'x')");
            await b.Get(Mc + "expense_records.html");
            Assert.Contains(no, b.Html);
            Assert.Contains("88.50", b.Html);
            Assert.Contains("预存金额", b.Html);
            Assert.DoesNotContain(others, b.Html);
        }

        [Fact]
        public async Task OrderCancelCancelsOnlyTheMembersOwnUnpaidOrder()
        {
            var (b, id, _) = await Store.Member();
            var mine = NewOrder(id);
            var paid = NewOrder(id);
            Insert($"update tb_order set payStatus=1 where orderNo='{paid}'");
            var others = NewOrder(Browser.NewMember(Unique("m"), "x"));
            await b.Get(Mc + "order_cancel.ashx?orderNo=" + mine);
            Assert.EndsWith("order_info.html?orderNo=" + mine, b.Url);
            Assert.Contains("订单已取消", b.Html);
            await b.Get(Mc + "order_cancel.ashx?orderNo=" + paid);
            await b.Get(Mc + "order_cancel.ashx?orderNo=" + others);
            Assert.Equal("2 0 0", Browser.Scalar("web", $"select concat_ws(' ',(select orderStatus from tb_order where orderNo='{mine}'),(select orderStatus from tb_order where orderNo='{paid}'),(select orderStatus from tb_order where orderNo='{others}'))"));
        }

        [Fact]
        public async Task UserAddressListsTheMembersAddressesForEditAndLeadsToTheHandler()
        {
            var (b, id, _) = await Store.Member();
            var address = Insert($"insert into tb_userAddress(`user`,consignee,region,address,isDefault) values({id},'李四','广东','一路1号',0)");
            var others = Insert($"insert into tb_userAddress(`user`,consignee,region,address,isDefault) values({id + 100000},'别人','广东','二路',0)");
            await b.Get(Mc + "user_address.html");
            Assert.Contains($"user_address2.ashx?uid={address}", b.Html);
            Assert.DoesNotContain("别人", b.Html);
            await b.Get(Mc + "user_address.html?id=" + address);
            Assert.Contains($"id=\"hdId\" type=\"hidden\" value=\"{address}\"", b.Html);
            Assert.Contains("value=\"一路1号\"", b.Html);
            await b.Get(Mc + $"user_address2.ashx?uid={others}");
            await b.Get(Mc + $"user_address2.ashx?did={others}");
            Assert.Equal("3", await b.PostFields(Mc + "user_address2.ashx", new Dictionary<string, string> { ["id"] = others.ToString(), ["consignee"] = "张三", ["isDefault"] = "0" }));
            Assert.Equal("别人 0", Browser.Scalar("web", $"select concat_ws(' ',consignee,isDefault) from tb_userAddress where id={others}"));
            await b.Get(Mc + $"user_address2.ashx?did={address}");
            Assert.EndsWith("/cn/member_center/user_address.html", b.Url);
            Assert.Equal(0L, Browser.Scalar("web", $"select count(*) from tb_userAddress where id={address}"));
        }
    }
}
