using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;

namespace ShopTests.Web
{
    /// <summary>The admin's goods pages: goods_add, goods, goods_list (with Excel), goods_batch_add1.ashx and Goods_ajax.</summary>
    public class AdminGoodsTests
    {
        private const string Root = "00000000-0000-0000-0000-000000000000";

        private static string Sql(string sql) => Convert.ToString(Browser.Scalar("web", sql));

        /// <summary>A brand, a category made on category.aspx with that brand, a goods type with one typed
        /// attribute, and a specification with two values: what the goods pages offer to choose from.</summary>
        private static async Task<(string Category, string Brand, string Type, string Attribute, string Spec, string Value1, string Value2)> Catalogue(Browser b, string u)
        {
            var brand = Sql($"insert into tb_brand(brandName) values('B{u}'); select last_insert_id()");
            await b.Get(Browser.Web + $"/backstage/category.aspx?ot=ad&pid={Root}");
            await b.PostBack(new Dictionary<string, string> { ["txtCategoryName"] = "C" + u, ["txtSortOrder"] = "0", ["isShow"] = "1", ["brand"] = brand }, "btnSubmit");
            var category = Sql($"select categoryIdentity from tb_category where categoryName='C{u}'");
            var type = Sql($"insert into tb_goodsType(typeName) values('T{u}'); select last_insert_id()");
            var attribute = Sql($"insert into tb_attributes(goodsType,attributeName,attributeInputType) values({type},'A{u}',0); select last_insert_id()");
            var spec = Sql($"insert into tb_specifications(specificationsName) values('S{u}'); select last_insert_id()");
            var value1 = Sql($"insert into tb_specificationsValue(specifications,specificationsValueName) values({spec},'red'); select last_insert_id()");
            var value2 = Sql($"insert into tb_specificationsValue(specifications,specificationsValueName) values({spec},'blue'); select last_insert_id()");
            return (category, brand, type, attribute, spec, value1, value2);
        }

        /// <summary>Posts an image to goods_batch_add1.ashx as the batch upload does; returns the handler's answer.</summary>
        private static async Task<string> BatchAdd(Browser b, string category, string brand, string fileName, byte[] image, string spec = null, string values = null)
        {
            var fields = new List<(string, string)> { ("cid", category), ("bid", brand), ("isFromFreight", "1"), ("isShelves", "1"), ("kw", ""), ("description", ""), ("gr", ""),
                ("language_version", "zh-CN"), ("salePrice", "10,20"), ("costPrice", "5,6"), ("marketPrice", "12,22"), ("giveIntegral", "0,0"), ("goodsWeight", "1,1"), ("weightUnit", "克,克"), ("inventory", "3,4") };
            if (spec != null) fields.Add(("specifications", $"SpecificationsValue{spec}：{values}"));
            await b.PostFiles(Browser.Web + "/backstage/goods_batch_add1.ashx", fields, new[] { ("Filedata", fileName, image) });
            return b.Html;
        }

        /// <summary>Deletes goods through the list's "delete selected" button.</summary>
        private static async Task DeleteFromList(Browser b, string kw, params string[] ids)
        {
            await b.Get(Browser.Web + "/backstage/goods_list.aspx?t=goodsName&kw=" + kw);
            await b.PostBack(new Dictionary<string, string> { ["Item"] = string.Join(",", ids) }, "btnDelete");
        }

        [Fact]
        public async Task GoodsAddSavesTheGoodsWithVariantSpecificationAttributeAndImageAndTheListShowsIt()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var c = await Catalogue(b, u);

            await b.Get(Browser.Web + "/backstage/goods_add.aspx");
            Assert.Contains($"<option value=\"{c.Category}\">C{u}</option>", b.Html);
            Assert.Contains($"[S{u}]", b.Html);
            await b.PostBackWithFiles(new[] {
                ("txtGoodsName", "G" + u), ("addCategory", c.Category), ("brand", c.Brand), ("sGoodsType", c.Type), ("isBest", "1"), ("isNew", "0"), ("isTopSelling", "0"),
                ("isShelves", "1"), ("isPromote", "0"), ("isUserDiscount", "1"), ("isFromFreight", "1"), ("fckGoodsRemark", "<p>remark</p>"),
                ("hdGoodsEntitys", "0"), ("barCode", "B" + u), ("goodsArtno", "A" + u), ("SpecificationsValue" + c.Spec, c.Value2), ("salePrice", "99.5"), ("costPrice", "50"),
                ("marketPrice", "120"), ("giveIntegral", "5"), ("goodsWeight", "1"), ("selectWeightUnit", "克"), ("inventory", "10"),
                ("atrributesValue", "typed"), ("hdGoodGallery", "0"), ("imgAlt", "front") }, new[] { ("fileGoodGallery", "front.png", Browser.Png) }, "btnSubmit");
            Assert.Contains("添加成功", b.Html);

            var id = Sql($"select id from tb_goods where goodsName='G{u}' and brand={c.Brand} and category='{c.Category}' and goodsRemark='<p>remark</p>'");
            Assert.Equal("99.50", Sql($"select salePrice from tb_goodsEntitys where goods={id} and barCode='B{u}'"));
            Assert.Equal(c.Value2, Sql($"select specificationsValue from tb_goodsEntitysSpecifications s join tb_goodsEntitys e on e.id=s.goodsEntitys where e.goods={id}"));
            Assert.Equal("typed", Sql($"select inputValue from tb_goodsAttribute where goods={id} and attributes={c.Attribute}"));
            Assert.Equal(c.Category, Sql($"select category from tb_goodsCategory where goods={id}"));
            var thumb = Sql($"select thumbImg from tb_goodGallery where goods={id} and imgAlt='front'");
            Assert.Equal(HttpStatusCode.OK, (await b.FetchBytes(Browser.Web + thumb)).Status);

            await b.Get(Browser.Web + $"/backstage/goods_list.aspx?t=goodsName&kw=G{u}");
            Assert.Contains($"href=\"goods.aspx?id={id}\"", b.Html);
            Assert.Contains($"C{u}", b.Html);
            await DeleteFromList(b, "G" + u, id);
        }

        [Fact]
        public async Task GoodsEditSavesNameVariantSpecificationAndImageText()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var c = await Catalogue(b, u);
            Assert.Equal("1", await BatchAdd(b, c.Category, c.Brand, $"G{u}.png", Browser.Png, c.Spec, $"{c.Value1},{c.Value1}"));
            var id = Sql($"select id from tb_goods where goodsName='G{u}'");
            var entity = Sql($"select min(id) from tb_goodsEntitys where goods={id}");
            var other = Sql($"select max(id) from tb_goodsEntitys where goods={id}");
            var gallery = Sql($"select id from tb_goodGallery where goods={id}");

            await b.Get(Browser.Web + "/backstage/goods.aspx?id=" + id);
            Assert.Contains($"value=\"G{u}\"", b.Html);
            Assert.Contains($"<option value=\"{c.Category}\">C{u}</option>", b.Html);
            Assert.Contains($"<option value=\"{c.Brand}\" selected=\"selected\" >B{u}</option>", b.Html);
            await b.PostBackWithFiles(new[] {
                ("txtGoodsName", "H" + u), ("addCategory", c.Category), ("brand", c.Brand), ("sGoodsType", "0"), ("isBest", "0"), ("isNew", "1"), ("isTopSelling", "0"),
                ("isShelves", "1"), ("isPromote", "0"), ("isUserDiscount", "0"), ("isFromFreight", "1"),
                ("hdGoodsEntitys", entity), ("barCode", "B" + u), ("goodsArtno", "A" + u), ("SpecificationsValue" + c.Spec, c.Value2), ("salePrice", "88"), ("costPrice", "5"),
                ("marketPrice", "12"), ("giveIntegral", "0"), ("goodsWeight", "1"), ("selectWeightUnit", "千克"), ("inventory", "7"),
                ("hdGoodsEntitys", other), ("barCode", "C" + u), ("goodsArtno", "D" + u), ("SpecificationsValue" + c.Spec, c.Value1), ("salePrice", "20"), ("costPrice", "6"),
                ("marketPrice", "22"), ("giveIntegral", "0"), ("goodsWeight", "1"), ("selectWeightUnit", "克"), ("inventory", "4"),
                ("hdGoodGallery", gallery), ("imgAlt", "side") }, new[] { ("fileGoodGallery", "", Array.Empty<byte>()) }, "btnSubmit");
            Assert.Contains("更新成功", b.Html);

            Assert.Equal("1", Sql($"select count(*) from tb_goods where id={id} and goodsName='H{u}' and isNew=1"));
            Assert.Equal("88.00 千克 7 B" + u, Sql($"select concat(salePrice,' ',weightUnit,' ',inventory,' ',barCode) from tb_goodsEntitys where id={entity}"));
            Assert.Equal(c.Value2, Sql($"select specificationsValue from tb_goodsEntitysSpecifications where goodsEntitys={entity}"));
            Assert.Equal("side", Sql($"select imgAlt from tb_goodGallery where id={gallery}"));
            await DeleteFromList(b, "H" + u, id);
        }

        [Fact]
        public async Task GoodsBatchAddHandlerMakesAGoodsOfAnImageAndRefusesAFileThatIsNoImage()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var c = await Catalogue(b, u);
            Assert.Equal("0", await BatchAdd(b, c.Category, c.Brand, $"G{u}.png", Encoding.UTF8.GetBytes("not an image")));
            Assert.Equal("0", Sql($"select count(*) from tb_goods where goodsName='G{u}'"));

            Assert.Equal("1", await BatchAdd(b, c.Category, c.Brand, $"G{u}.png", Browser.Png, c.Spec, $"{c.Value1},{c.Value2}"));
            var id = Sql($"select id from tb_goods where goodsName='G{u}' and category='{c.Category}' and brand={c.Brand} and isShelves=1");
            Assert.Equal("10.00,20.00", Sql($"select group_concat(salePrice order by id) from tb_goodsEntitys where goods={id}"));
            Assert.Equal($"{c.Value1},{c.Value2}", Sql($"select group_concat(specificationsValue order by s.id) from tb_goodsEntitysSpecifications s join tb_goodsEntitys e on e.id=s.goodsEntitys where e.goods={id}"));
            var big = Sql($"select bigImg from tb_goodGallery where goods={id} and imgAlt='G{u}'");
            Assert.Equal(Browser.Png, (await b.FetchBytes(Browser.Web + big)).Body);
            await DeleteFromList(b, "G" + u, id);
        }

        [Fact]
        public async Task DeletingGoodsFromTheListRemovesItsVariantsGalleryAndImageFiles()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var c = await Catalogue(b, u);
            Assert.Equal("1", await BatchAdd(b, c.Category, c.Brand, $"G{u}.png", Browser.Png));
            var id = Sql($"select id from tb_goods where goodsName='G{u}'");
            var images = new[] { "thumbImg", "smallImg", "bigImg" }.Select(col => Sql($"select {col} from tb_goodGallery where goods={id}")).ToList();
            foreach (var image in images) Assert.Equal(HttpStatusCode.OK, (await b.FetchBytes(Browser.Web + image)).Status);
            var barCode = Sql($"select min(barCode) from tb_goodsEntitys where goods={id}");

            await DeleteFromList(b, "G" + u, id);
            Assert.DoesNotContain($"goods.aspx?id={id}\"", b.Html);
            Assert.Equal("0", Sql($"select (select count(*) from tb_goods where id={id}) + (select count(*) from tb_goodsEntitys where goods={id}) + (select count(*) from tb_goodGallery where goods={id}) + (select count(*) from tb_goodsCategory where goods={id})"));
            foreach (var image in images) Assert.Equal(HttpStatusCode.NotFound, (await b.FetchBytes(Browser.Web + image)).Status);
            Assert.Contains("\"value\":false", await b.CallAjaxPro("Goods_ajax", "CheckBarCode", $"{{\"barCode\":\"{barCode}\",\"geId\":0}}"));
        }

        [Fact]
        public async Task GoodsListExportsTheListToExcelAndImportUpdatesAndAddsGoods()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var c = await Catalogue(b, u);
            Assert.Equal("1", await BatchAdd(b, c.Category, c.Brand, $"G{u}.png", Browser.Png));
            var id = Sql($"select id from tb_goods where goodsName='G{u}'");
            var entity = Sql($"select min(id) from tb_goodsEntitys where goods={id}");

            await b.Get(Browser.Web + $"/backstage/goods_list.aspx?t=goodsName&kw=G{u}");
            var xls = await b.PostBackWithFiles(Array.Empty<(string, string)>(), new[] { ("fileExcel", "", Array.Empty<byte>()) }, "btnExport");
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, xls[..4]);
            Assert.Contains("G" + u, Encoding.Latin1.GetString(xls));
            Assert.DoesNotContain("__MSPVSTATE", Encoding.Latin1.GetString(xls));

            var head = "商品序号,商品分类,品牌,商品名称,商品编号,产地,是否精品,是否新品,是否上架,是否热销,是否打折促销,是否参与会员打折,是否订单满额免运费,是否订单满额打折,是否订单满额减少,是否订单满额赠送礼品,是否订单满额赠送积分,是否免运费,运费模版,销售序号,商品条形码,商品货号,销售价格,市场价格,成本价格,购买商品赠送积分,重量,单位,库存";
            var flags = string.Join(",", Enumerable.Repeat("0", 11)) + ",1,0";
            var sheet = Xlsx("商品列表", head,
                $"{id},{c.Category},{c.Brand},H{u},,,{flags},{entity},X{u},Y{u},66,70,50,0,1,克,9",
                $",{c.Category},{c.Brand},N{u},,,0,0,1,0,{flags[8..]},,P{u},Q{u},11,13,9,0,1,克,6");
            await b.Get(Browser.Web + "/backstage/goods_list.aspx");
            await b.PostBackWithFiles(Array.Empty<(string, string)>(), new[] { ("fileExcel", "goods.xlsx", sheet) }, "btnImport");
            Assert.Contains("共更新2条商品信息", b.Html);

            Assert.Equal($"H{u} X{u} 66.00", Sql($"select concat(g.goodsName,' ',e.barCode,' ',e.salePrice) from tb_goods g join tb_goodsEntitys e on e.goods=g.id where e.id={entity}"));
            var added = Sql($"select id from tb_goods where goodsName='N{u}' and brand={c.Brand}");
            Assert.Equal($"P{u} 11.00", Sql($"select concat(barCode,' ',salePrice) from tb_goodsEntitys where goods={added}"));
            Assert.Equal(c.Category, Sql($"select category from tb_goodsCategory where goods={added}"));
            Assert.Equal("1 0", Sql($"select concat(isShelves,' ',isTopSelling) from tb_goods where id={added}"));
            await DeleteFromList(b, u, id, added);
        }

        /// <summary>A one-sheet .xlsx of comma-separated rows of text.</summary>
        private static byte[] Xlsx(string sheetName, params string[] rows)
        {
            var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (var r = 0; r < rows.Length; r++)
            {
                sheet.Append("<row>");
                var cells = rows[r].Split(',');
                for (var i = 0; i < cells.Length; i++)
                    if (cells[i] != "") sheet.Append($"<c r=\"{Column(i)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(cells[i])}</t></is></c>");
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");
            var parts = new Dictionary<string, string>
            {
                ["[Content_Types].xml"] = "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
                ["_rels/.rels"] = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
                ["xl/workbook.xml"] = $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"{sheetName}\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                ["xl/_rels/workbook.xml.rels"] = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
                ["xl/worksheets/sheet1.xml"] = sheet.ToString(),
            };
            using var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                foreach (var part in parts)
                    using (var w = new StreamWriter(zip.CreateEntry(part.Key).Open())) w.Write(part.Value);
            return ms.ToArray();
        }

        private static string Column(int i) => i < 26 ? ((char)('A' + i)).ToString() : ((char)('A' + i / 26 - 1)).ToString() + (char)('A' + i % 26);

        [Fact]
        public async Task GoodsAjaxAnswersTheGoodsPagesScript()
        {
            var b = new Browser();
            await b.AdminLogin();
            var u = Guid.NewGuid().ToString("N")[..8];
            var c = await Catalogue(b, u);
            var radio = Sql($"insert into tb_attributes(goodsType,attributeName,attributeInputType,isRequired) values({c.Type},'R{u}',3,1); select last_insert_id()");
            Sql($"insert into tb_attributeValue(attribute,`value`) values({radio},'radio{u}')");
            Assert.Equal("1", await BatchAdd(b, c.Category, c.Brand, $"G{u}.png", Browser.Png));
            var id = Sql($"select id from tb_goods where goodsName='G{u}'");
            var entity = Sql($"select min(id) from tb_goodsEntitys where goods={id}");
            var barCode = Sql($"select barCode from tb_goodsEntitys where id={entity}");

            Assert.Contains("\"value\":true", await b.CallAjaxPro("Goods_ajax", "CheckBarCode", $"{{\"barCode\":\"{barCode}\",\"geId\":0}}"));
            Assert.Contains("\"value\":false", await b.CallAjaxPro("Goods_ajax", "CheckBarCode", $"{{\"barCode\":\"{barCode}\",\"geId\":{entity}}}"));
            Assert.Contains("\"value\":true", await b.CallAjaxPro("Goods_ajax", "CheckGoodsArtno", $"{{\"goodsArtno\":\"{barCode}\",\"geId\":0}}"));
            Assert.Contains($"B{u}", await b.CallAjaxPro("Goods_ajax", "GetBrandByCategoryIdentity", $"{{\"categoryIdentity\":\"{c.Category}\"}}"));
            var form = await b.CallAjaxPro("Goods_ajax", "GetAtrributesForm", $"{{\"goodsType\":{c.Type},\"state\":1}}");
            Assert.Contains($"A{u}", form);
            Assert.Contains($"rdAtrributes{radio}", form);
            Assert.Contains($"radio{u}", form);
            Assert.Contains($"SpecificationsValue{c.Spec}", await b.CallAjaxPro("Goods_ajax", "GetSpecificationsValueNameById", $"{{\"id\":{c.Spec}}}"));
            Assert.Contains($"\"value\":\"S{u}\"", await b.CallAjaxPro("Goods_ajax", "GetSpecificationsNameById", $"{{\"id\":{c.Spec}}}"));

            Assert.Contains("\"value\":true", await b.CallAjaxPro("Goods_ajax", "DeleteGoodsEntitysById", $"{{\"id\":{entity}}}"));
            Assert.Equal("0", Sql($"select count(*) from tb_goodsEntitys where id={entity}"));
            await DeleteFromList(b, "G" + u, id);
        }
    }
}
