using static ShopTests.Web.Store;

namespace ShopTests.Web
{
    /// <summary>Cart and checkout: lines, stock, totals, freight, points, the order and its result page.</summary>
    public class StoreCartTests
    {
        private static Dictionary<string, string> Line(int entity, int amount) =>
            new() { ["id"] = entity.ToString(), ["amount"] = amount.ToString() };

        private static Dictionary<string, string> Amount(int sid, int amount) =>
            new() { ["sid"] = sid.ToString(), ["amount"] = amount.ToString() };

        [Fact]
        public async Task GuestCartAddsChangesAndDeletesLinesWithinTheStock()
        {
            var name = Unique("购物");
            var (_, entity) = Goods(name, 12.5m, inventory: 5, giveIntegral: 2);
            var b = new Browser();
            Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 2)));
            Assert.Equal("2", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 1)));
            Assert.Equal("-1", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 3)));
            var sid = Convert.ToInt32(Scalar($"select id from tb_shoppingCart where goodsEntitys={entity} and userType=0 and amount=3"));
            await b.Get(Cn + "shopping_cart.html");
            Assert.Contains($"value=\"3\"", b.Html);
            Assert.Contains("商品数量总计：<strong>3</strong>件</span><span>赠送积分总计：<strong>6</strong>分</span><span>商品金额总数：<strong>￥37.50</strong>", b.Html);
            Assert.Equal("0", await new Browser().PostFields(Cn + "shopping_cart.ashx", Amount(sid, 1)));
            Assert.Equal("-1", await b.PostFields(Cn + "shopping_cart.ashx", Amount(sid, 6)));
            Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", Amount(sid, 5)));
            await b.Get(Cn + "shopping_cart.html");
            Assert.Contains("<strong>￥62.50</strong>", b.Html);
            await b.Get(Cn + "shopping_cart.ashx?sid=" + sid);
            Assert.EndsWith("/cn/shopping_cart.html", b.Url);
            Assert.Contains("购物车目前没有加入任何商品", b.Html);
            Assert.Equal(0L, Scalar($"select count(*) from tb_shoppingCart where id={sid}"));
        }

        [Fact]
        public async Task CartAndCheckoutShowALineWhoseGoodsHaveNoPicture()
        {
            var name = Unique("无图");
            var (goods, entity) = Goods(name, 12.5m);
            Scalar($"delete from tb_goodGallery where goods={goods}");
            var (b, _, _) = await Member();
            Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 2)));
            await b.Get(Cn + "shopping_cart.html");
            Assert.Contains($"target=\"_blank\">{name}</a>", b.Html);
            Assert.Contains("onchange=\"changeAmount(", b.Html);
            await b.Get(Cn + "order_info.html");
            Assert.Contains($"target=\"_blank\">{name}</a>", b.Html);
            Assert.Contains("<td>￥25.00</td>", b.Html);
        }

        [Fact]
        public async Task LoggingInMovesTheGuestCartToTheMember()
        {
            var (_, entity) = Goods(Unique("合并"), 9);
            var name = Unique("s");
            var user = Browser.NewMember(name, "pwd123");
            var b = new Browser();
            Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 2)));
            await b.LoginMember(name, "pwd123");
            Assert.Equal(1L, Scalar($"select count(*) from tb_shoppingCart where user='{user}' and userType=1 and goodsEntitys={entity} and amount=2"));
            Assert.Equal("2", await b.PostFields(Browser.Web + "/detection_session.ashx", new Dictionary<string, string>()));
        }

        [Fact]
        public async Task CheckoutWritesTheOrderWithItsFreightPointsAndStockAndShowsTheResult()
        {
            var way = Unique("快递");
            var template = Freight(way, "广东", 8, 2);
            var (_, entity) = Goods(Unique("结算"), 10, set: $"freightTemplate={template}", inventory: 5, giveIntegral: 3);
            var (b, user, _) = await Member();
            var address = Insert($"insert into tb_userAddress(user,consignee,region,address,zipcode,mobile,isDefault) values({user},'张三','广东,广州','天河路1号','510000','139',1)");
            var others = Insert($"insert into tb_userAddress(user,consignee,region) values({Browser.NewMember(Unique("s"), "x")},'李四','广东')");
            var order = new Dictionary<string, string> { ["userAddress"] = address.ToString(), ["deliveryWay"] = $"{way},12.00", ["pay_bank"] = "directPay", ["postscript"] = "请尽快" };
            Assert.Equal("1", await b.PostFields(Cn + "order_info1.ashx", order));
            Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 3)));

            await b.Get(Cn + "order_info.html");
            Assert.Contains($"value=\"{way},12.00\"", b.Html);
            Assert.Contains("商品数量总计：<strong>3</strong>件</span><span>赠送积分总计：<strong>9</strong>分</span><span>商品金额总数：<strong id=\"sSumGoods\">￥30.00</strong>", b.Html);
            Assert.Contains("张三", b.Html);
            order["deliveryWay"] = $"{way},0";
            Assert.Equal("4", await b.PostFields(Cn + "order_info1.ashx", order));
            order["deliveryWay"] = $"{way},12.00";
            order["userAddress"] = others.ToString();
            Assert.Equal("2", await b.PostFields(Cn + "order_info1.ashx", order));
            order["userAddress"] = address.ToString();
            Scalar($"update tb_goodsEntitys set inventory=2 where id={entity}");
            Assert.Equal("3", await b.PostFields(Cn + "order_info1.ashx", order));
            Scalar($"update tb_goodsEntitys set inventory=5 where id={entity}");

            var orderNo = await b.PostFields(Cn + "order_info1.ashx", order);
            Assert.Equal("30.00 12.00 42.00 9 张三 广东,广州 请尽快 支付宝 directPay " + way,
                Scalar($"select concat_ws(' ',goodsTotal,deliveryMoney,orderTotal,presentedIntegra,consignee,region,postscript,payment,payBank,deliveryWay) from tb_order where orderNo='{orderNo}' and orderUser={user} and payStatus=0"));
            Assert.Equal("10.00 3", Scalar($"select concat_ws(' ',price,amount) from tb_orderGoodsEntitys where orderNo='{orderNo}' and goodsEntitys={entity}"));
            Assert.Equal(2, Scalar($"select inventory from tb_goodsEntitys where id={entity}"));
            Assert.Equal(0L, Scalar($"select count(*) from tb_shoppingCart where user='{user}'"));
            await b.Get(Cn + "order_result.html?orderNo=" + orderNo);
            Assert.Contains($"<td>{orderNo}<a href=\"/cn/member_center/order_info.html?orderNo={orderNo}\"", b.Html);
            Assert.Contains("应付金额：<strong>￥42.00</strong>(含运费:￥12.00)", b.Html);
            Assert.Contains("赠送积分总计：<strong>9</strong>", b.Html);
            var (other, _, _) = await Member();
            await other.Get(Cn + "order_result.html?orderNo=" + orderNo);
            Assert.DoesNotContain("应付金额", other.Html);
        }

        [Fact]
        public async Task PromotionsFreeTheFreightCutTheGoodsTotalAndAddPoints()
        {
            var way = Unique("快递");
            var template = Freight(way, "0", 8, 2);
            var (_, entity) = Goods(Unique("促销"), 10, set: $"freightTemplate={template},isOrderFromFreight=1,isDiscount=1,isSendIntegral=1", giveIntegral: 3);
            var title = Unique("活动");
            var promotions = $"insert into tb_goodsPromotion(promotionTitle,promotionType,floorAmount,limitAmount,discount,presentedIntegral,isOverlap,startTime,endTime) values"
                + $"('{title}1',1,20,null,null,null,null,now()-interval 2 day,now()+interval 2 day),"
                + $"('{title}2',2,1,1000,90,null,null,now()-interval 2 day,now()+interval 2 day),"
                + $"('{title}5',5,1,1000,null,50,1,now()-interval 2 day,now()+interval 2 day)";
            try
            {
                Insert(promotions);
                var (b, user, _) = await Member();
                var address = Insert($"insert into tb_userAddress(user,consignee,region,isDefault) values({user},'王五','北京',1)");
                Assert.Equal("1", await b.PostFields(Cn + "shopping_cart.ashx", Line(entity, 3)));
                await b.Get(Cn + "order_info.html");
                Assert.Contains($"{title}1<br />&nbsp;{title}2，减￥3.00", b.Html);
                Assert.Contains("id=\"hdFromFreight\" type=\"hidden\" value=\"true\"", b.Html);
                var orderNo = await b.PostFields(Cn + "order_info1.ashx", new Dictionary<string, string>
                    { ["userAddress"] = address.ToString(), ["deliveryWay"] = $"{way},12.00", ["pay_bank"] = "Paypal" });
                Assert.Equal("27.00 0.00 27.00 59 Paypal", Scalar($"select concat_ws(' ',goodsTotal,deliveryMoney,orderTotal,presentedIntegra,payment) from tb_order where orderNo='{orderNo}'"));
            }
            finally
            {
                Scalar($"delete from tb_goodsPromotion where promotionTitle like '{title}%'");
            }
        }
    }
}
