using System.Net;

namespace ShopTests.Web
{
    /// <summary>The admin's order.aspx (with Region_ajax), order_bulk.aspx, key_words.aspx and /Admin/download.ashx.</summary>
    public class AdminOrderTests
    {
        private static string Sql(string sql) => Convert.ToString(Browser.Scalar("web", sql));

        private static string NewOrder(string orderNo, string region = "") =>
            Sql($"insert into tb_order(orderNo,orderUser,consignee,region,address,goodsTotal,orderTotal,deliveryWay,deliveryMoney,payment,postscript) values('{orderNo}',1,'c','{region}','a',100,110,'EMS',10,'支付宝','p'); select last_insert_id()");

        [Fact]
        public async Task OrderEditSavesStatusDeliveryAndAddressWithTheCityRegionAjaxOffers()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var province = Sql($"insert into tb_region(parentRegion,regionName) values(0,'P{u}'); select last_insert_id()");
            Sql($"insert into tb_region(parentRegion,regionName) values({province},'C{u}')");
            Sql($"insert into tb_deliveryWay(deliveryWayName) values('W{u}')");
            var id = NewOrder("O" + u);

            Assert.Contains($"\\u003coption value=\\\"C{u}\\\"\\u003eC{u}", await b.CallAjaxPro("Region_ajax", "GetCityByParentId", $"{{\"parentId\":{province}}}"));
            await b.Get(Browser.Web + $"/backstage/order.aspx?id={id}&orderNo=O{u}");
            Assert.Contains($"<span id=\"lblOrderNo\">O{u}</span>", b.Html);
            Assert.Contains("￥110.00元", b.Html);
            Assert.Contains($"<option value=\"W{u}\" >W{u}</option>", b.Html);
            Assert.Contains("Web.Old_App_Code.Region_ajax", b.Html);
            await b.PostBack(new Dictionary<string, string> {
                ["selectPayment"] = "货到付款", ["selectPayStatus"] = "1", ["deliveryWay"] = "W" + u, ["txtDeliveryMoney"] = "5", ["selectDeliveryStatus"] = "1", ["selectOrderStatus"] = "1",
                ["txtPresentedIntegra"] = "8", ["txtConsignee"] = "n" + u, ["provinces"] = province, ["city"] = "C" + u, ["txtAddress"] = "addr", ["txtZipCode"] = "1", ["txtTelephone"] = "2", ["txtMobile"] = "3" }, "btnSubmit1");
            Assert.Contains("更新成功", b.Html);
            Assert.Equal($"1 1 1 货到付款 W{u} 5.00 105.00 n{u} P{u},C{u} 8", Sql($"select concat_ws(' ',payStatus,deliveryStatus,orderStatus,payment,deliveryWay,deliveryMoney,orderTotal,consignee,region,presentedIntegra) from tb_order where id={id}"));
        }

        [Fact]
        public async Task OrderBulkSetsTheChosenStatusesOfEveryOrderAndKeepsTheOthers()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var first = NewOrder("A" + u);
            var second = NewOrder("B" + u);
            Sql($"update tb_order set orderStatus=1 where id={second}");

            await b.Get(Browser.Web + $"/backstage/order_bulk.aspx?oId={first},{second}");
            Assert.Contains($"[A{u}]<br />[B{u}]", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["selectPayStatus"] = "1", ["selectDeliveryStatus"] = "-1", ["selectOrderStatus"] = "-1" }, "btnSubmit");
            Assert.Contains("更新成功", b.Html);
            Assert.Equal("1 0 0,1 0 1", Sql($"select group_concat(concat_ws(' ',payStatus,deliveryStatus,orderStatus) order by id) from tb_order where id in ({first},{second})"));
        }

        [Fact]
        public async Task NotLoggedInOrderBulkChangesNoStatus()
        {
            var b = new Browser();
            var id = NewOrder("N" + Guid.NewGuid().ToString("N")[..8]);
            await b.Get(Browser.Web + $"/backstage/order_bulk.aspx?oId={id}");
            await b.PostBack(new Dictionary<string, string> { ["selectPayStatus"] = "1", ["selectDeliveryStatus"] = "1", ["selectOrderStatus"] = "1" }, "btnSubmit");
            Assert.Contains("top.location=\"login.html\"", b.Html);
            Assert.Equal("0 0 0", Sql($"select concat_ws(' ',payStatus,deliveryStatus,orderStatus) from tb_order where id={id}"));
        }

        [Fact]
        public async Task KeyWordIsAddedAndEdited()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            await b.Get(Browser.Web + "/backstage/key_words.aspx?ot=ad");
            Assert.Contains("添加关键词", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtKeyWord"] = "k" + u, ["txtClickCount"] = "5", ["isShow"] = "0" }, "btnSubmit");
            Assert.Contains("添加成功", b.Html);
            var id = Sql($"select id from tb_keyWords where keyWord='k{u}' and clickCount=5 and isShow=0 and languageVersion='zh-CN'");

            await b.Get(Browser.Web + $"/backstage/key_words.aspx?ot=ed&id={id}");
            Assert.Contains($"value=\"k{u}\"", b.Html);
            await b.PostBack(new Dictionary<string, string> { ["txtKeyWord"] = "m" + u, ["txtClickCount"] = "9", ["isShow"] = "1" }, "btnSubmit");
            Assert.Contains("更新成功", b.Html);
            Assert.Equal($"m{u} 9 1", Sql($"select concat_ws(' ',keyWord,clickCount,isShow) from tb_keyWords where id={id}"));
        }

        [Fact]
        public async Task DownloadHandlerSendsAFileOfTheSiteWholeOrFromARangeStart()
        {
            var b = new Browser();
            const string file = "/cn/category_ad/ChannelMiddle.jpg";
            var whole = (await b.FetchBytes(Browser.Web + file)).Body;
            var answer = await b.FetchBytes(Browser.Web + "/Admin/download.ashx?url=" + file);
            Assert.Equal(HttpStatusCode.OK, answer.Status);
            Assert.Equal(whole, answer.Body);
            var rest = await b.FetchBytes(Browser.Web + "/Admin/download.ashx?url=" + file, "bytes=100-");
            Assert.Equal(HttpStatusCode.PartialContent, rest.Status);
            Assert.Equal(whole[100..], rest.Body);
            Assert.Empty((await b.FetchBytes(Browser.Web + "/Admin/download.ashx?url=/web.config")).Body);
        }

        [Fact]
        public async Task OrderListLeadsToEachOrderAndExportsThem()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var id = NewOrder("L" + u);
            Sql($"insert into tb_orderGoodsEntitys(orderNo,goodsEntitys,price,amount) values('L{u}',0,100,1)");
            await b.Get(Browser.Web + "/backstage/order_list.aspx");
            Assert.Contains($"<input type=\"checkbox\" name=\"Item\" value=\"{id}\" />", b.Html);
            Assert.Contains("order_bulk.aspx?oId=", b.Html);
            var bytes = await b.PostBackWithFiles(new (string, string)[0], new (string, string, byte[])[0], "btnExport");
            Assert.Contains("L" + u, System.Text.Encoding.Latin1.GetString(bytes));
            await b.Get(Browser.Web + $"/backstage/order.aspx?id={id}&orderNo=L{u}");
            Assert.Contains($"<span id=\"lblOrderNo\">L{u}</span>", b.Html);
        }

        [Fact]
        public async Task KeyWordsListLeadsToTheEditPageHidesAndDeletes()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var id = Sql($"insert into tb_keyWords(keyWord,isShow) values('k{u}',1); select last_insert_id()");
            await b.Get(Browser.Web + "/backstage/key_words_list.aspx");
            Assert.Contains($"key_words.aspx?ot=ed&id={id}", b.Html);
            Assert.Contains("key_words.aspx?ot=ad", b.Html);
            string Button(string name) => System.Text.RegularExpressions.Regex.Match(b.Html, $"k{u}</td>.*?__doPostBack\\(&#39;([^&]*{name})&#39;", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = Button("lbtnIsShow") });
            Assert.Equal("0", Sql($"select isShow+0 from tb_keyWords where id={id}"));
            await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = Button("lbtnDelete") });
            Assert.Equal("0", Sql($"select count(*) from tb_keyWords where id={id}"));
        }
    }
}
