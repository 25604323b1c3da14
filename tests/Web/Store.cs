namespace ShopTests.Web
{
    /// <summary>The rows the storefront tests shop with, written with SQL under unique names.</summary>
    internal static class Store
    {
        public const string Cn = Browser.Web + "/cn/";
        public const string Root = "00000000-0000-0000-0000-000000000000";

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..10];

        public static int Insert(string sql) => Convert.ToInt32(Browser.Scalar("web", sql + "; select last_insert_id()"));

        public static object Scalar(string sql) => Browser.Scalar("web", sql);

        /// <summary>A shown category under parent (a GUID); returns its categoryIdentity and id.</summary>
        public static (int identity, string id) Category(string name, string parent = Root)
        {
            var id = Guid.NewGuid().ToString();
            var identity = parent == Root
                ? Insert($"insert into tb_category(id,categoryName,rootId) values('{id}','{name}','{id}')")
                : Insert($"insert into tb_category(id,parentId,parentIdStr,depth,categoryName) select '{id}',id,concat(parentIdStr,',',id),depth+1,'{name}' from tb_category where id='{parent}'");
            return (identity, id);
        }

        /// <summary>Goods on the shelf with one entity (price, stock), a picture and its category; set = more tb_goods columns
        /// (without a freightTemplate there, the seller pays the freight).</summary>
        public static (int goods, int entity) Goods(string name, decimal price, int category = 0, string set = "", int inventory = 10, int giveIntegral = 0)
        {
            var goods = Insert($"insert into tb_goods set goodsName='{name}',goodsNo='NO{name}',isShelves=1,category='{category}'{(set.Contains("freightTemplate") ? "" : ",isFromFreight=1")}{(set == "" ? "" : "," + set)}");
            var entity = Insert($"insert into tb_goodsEntitys(goods,goodsArtno,salePrice,marketPrice,inventory,giveIntegral) values({goods},'ART{goods}',{price},{price + 10},{inventory},{giveIntegral})");
            Insert($"insert into tb_goodGallery(goods,thumbImg,smallImg,bigImg,imgAlt) values({goods},'/cn/goods/t{goods}.jpg','/cn/goods/s{goods}.jpg','/cn/goods/b{goods}.jpg','{name}')");
            if (category != 0) Insert($"insert into tb_goodsCategory(goods,category) values({goods},{category})");
            return (goods, entity);
        }

        /// <summary>A freight template with one delivery way for region ('0' = the whole country); returns the template.</summary>
        public static int Freight(string deliveryWay, string region, decimal first, decimal more)
        {
            var template = Insert($"insert into tb_freightTemplate(freightTemplateName) values('{deliveryWay}')");
            AddFreightWay(template, deliveryWay, region, first, more);
            return template;
        }

        public static void AddFreightWay(int template, string deliveryWay, string region, decimal first, decimal more)
        {
            var way = Insert($"insert into tb_deliveryWay(deliveryWayName) values('{deliveryWay}')");
            Insert($"insert into tb_freightWay(freightTemplate,deliveryWay,region,defaultFreight,increasedFreight) values({template},{way},'{region}',{first},{more})");
        }

        /// <summary>The article type of that name under the root type rootName (both made if missing); returns its typeIdentity and id.</summary>
        public static (int identity, string id) ArticleType(string rootName, string name)
        {
            var root = Scalar($"select id from tb_articleType where typeName='{rootName}' and parentId='{Root}' order by typeIdentity limit 1")?.ToString();
            if (root == null)
            {
                root = Guid.NewGuid().ToString();
                Insert($"insert into tb_articleType(id,typeName,rootId) values('{root}','{rootName}','{root}')");
            }
            var type = (string)Scalar($"select concat(typeIdentity,' ',id) from tb_articleType where typeName='{name}' and parentId='{root}' order by typeIdentity limit 1");
            if (type != null) return (int.Parse(type.Split(' ')[0]), type.Split(' ')[1]);
            var id = Guid.NewGuid().ToString();
            return (Insert($"insert into tb_articleType(id,parentId,parentIdStr,depth,typeName) values('{id}','{root}','{Root},{root}',1,'{name}')"), id);
        }

        /// <summary>A new member, logged in through the login handler.</summary>
        public static async Task<(Browser b, int id, string name)> Member()
        {
            var name = Unique("s");
            var id = Browser.NewMember(name, "pwd123");
            var b = new Browser();
            await b.LoginMember(name, "pwd123");
            return (b, id, name);
        }

        /// <summary>Posts a form with the captcha the page at captchaUrl shows, read as a person reads it (tries a few images).</summary>
        public static async Task<string> PostWithCaptcha(Browser b, string captchaUrl, string url, Dictionary<string, string> fields, Func<string, bool> accepted)
        {
            var answer = "";
            for (var i = 0; i < 5 && !accepted(answer); i++)
            {
                fields["code"] = await b.ReadCaptcha(captchaUrl + "&a=" + i);
                answer = await b.PostFields(url, fields);
            }
            return answer;
        }
    }
}
