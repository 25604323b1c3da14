/*
 * Builds the HTML for a Chinese-language goods listing page from query-string filters: a filter
 * bar of brand, price-band and sort links, a switch between image and list display, the paged
 * goods list, and a sidebar of top-selling goods followed by ads read from XML. Each of the four
 * builder methods parses the query string into the shared fields on its own, so none depends on
 * another having run first, and each returns a StringBuilder of markup. GoodsBind turns the same
 * filters into a SQL where clause on a PageList and queries PageListManager twice, once for the
 * total count and once for the current page of rows. It then renders those rows in image or list
 * layout and adds a pager. Every builder wraps its work in a catch-all, so a failure returns
 * whatever markup was built before it.
 */
using System;
using System.Data;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Xml;
using Models;
using BLL;
using Web.Old_App_Code;

namespace Web.cn
{
    public partial class goods_list : System.Web.UI.Page
    {
        /// <summary>
        /// Site-relative path that GoodsAttributeBind resolves with Server.MapPath; the brand row's
        /// heading comes from the title attribute of its set/goods_brand_screening element.
        /// </summary>
        protected string moduleSetXmlPath = "/cn/xml/module_set.xml";
        /// <summary>
        /// GoodsAttributeBind reads the children of this file's set element by index 0 to 4, so it
        /// needs at least five child elements, each with a values attribute in min-max form and a
        /// title attribute.
        /// </summary>
        protected string priceOrderXmlPath = "/cn/xml/price_order.xml";
        /// <summary>
        /// TopSellingBind turns each child of goods_list_ad/right in this file into an ad link
        /// built from its url, src and alt attributes.
        /// </summary>
        protected string xmlPath = "/cn/xml/goods_list.xml";
        protected BrandManager bm = new BrandManager();
        protected CategoryBrandManager cbm = new CategoryBrandManager();
        protected CategoryManager cm = new CategoryManager();
        /// <summary>
        /// The paging request that only GoodsBind fills: the table, fields, where clause, order,
        /// page and count flag are all set on this one object before each query.
        /// </summary>
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        protected GoodsManager gm = new GoodsManager();
        protected GoodsAttributeManager gam = new GoodsAttributeManager();
        /// <summary>
        /// One-based page number, taken from the "p" parameter in GoodsBind only; the filter and
        /// display links never carry p, so changing any filter or the display mode goes back to
        /// page 1.
        /// </summary>
        protected int pageIndex = 1;
        /// <summary>
        /// Rows per page, used both for the query and for the pager, so the two stay in step.
        /// </summary>
        protected int pageSize = 32;
        /// <summary>
        /// Filled from the count query in GoodsBind and handed to the pager.
        /// </summary>
        protected int total = 0;
        protected int pageCount = 0;
        protected string kw = "";
        /// <summary>
        /// Ordering used when sort is 0 or any value outside 1 to 6: by id with OrderType 1, the
        /// same value the switch uses for descending.
        /// </summary>
        protected string order = "id";
        protected int ot = 1;
        /// <summary>
        /// Category identity from "cid"; 0 means no category, and then the links leave cid out.
        /// </summary>
        protected int cid = 0;
        /// <summary>
        /// Brand id from "bid"; 0 means any brand, which is also the value that highlights the
        /// brand row's "不限" link.
        /// </summary>
        protected int bid = 0;
        /// <summary>
        /// The raw "min-max" price string as it came in, echoed into links and compared with each
        /// band's values attribute; GoodsBind parses it separately into minPrice and maxPrice.
        /// </summary>
        protected string price = "";
        protected decimal minPrice = 0;
        protected decimal maxPrice = 999999;
        /// <summary>
        /// Set only when both minDate and maxDate are in the query, widened to whole days: a
        /// minDate of d becomes d 00:00:00 and a maxDate of d becomes d 23:59:59.
        /// </summary>
        protected DateTime minDate;
        protected DateTime maxDate;
        protected string goodsNo = "";
        /// <summary>
        /// Sort code 0 to 6 from "sort"; GoodsBind's switch maps it to a column and direction, and
        /// GoodsAttributeBind's sort links must use the same codes.
        /// </summary>
        protected int sort = 0;
        protected string categoryId = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Display mode, "image" or "list"; it decides the layout in GoodsBind and which option
        /// DisplayTypeBind shows as current.
        /// </summary>
        protected string dt = "image";

        protected void Page_Load(object sender, EventArgs e)
        {           
            
        }

        /// <summary>
        /// Renders three filter rows (brand, price and sort). Each row starts with a "不限" link that
        /// drops that row's own parameter while keeping every other active one, then has one link
        /// per option. The selected option gets class hovera, and a row whose filter is set gets
        /// class hoverli.
        /// </summary>
        protected StringBuilder GoodsAttributeBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                #region 初始化值
                // The query values are read here again so this method works whatever order the
                // page calls the builders in; a non-numeric cid, bid or sort makes Convert.ToInt32
                // throw, and since nothing has been appended yet the method returns an empty
                // builder.
                if (Request.QueryString["dt"] != null) dt = Request.QueryString["dt"];
                if (Request.QueryString["cid"] != null) cid = Convert.ToInt32(Request.QueryString["cid"]);
                if (Request.QueryString["bid"] != null) bid = Convert.ToInt32(Request.QueryString["bid"]);
                if (Request.QueryString["price"] != null) price = Request.QueryString["price"];
                if (Request.QueryString["sort"] != null) sort = Convert.ToInt32(Request.QueryString["sort"]);
                if (Request.QueryString["kw"] != null) kw = Request.QueryString["kw"];
                // Both dates must be present to set minDate and maxDate, but the links below test
                // each one separately, so a lone minDate or maxDate is still passed on.
                if (Request.QueryString["minDate"] != null && Request.QueryString["maxDate"] != null)
                {
                    minDate = Convert.ToDateTime(Request.QueryString["minDate"] + " 00:00:00");
                    maxDate = Convert.ToDateTime(Request.QueryString["maxDate"] + " 23:59:59");
                }
                if (Request.QueryString["gn"] != null) goodsNo = Request.QueryString["gn"];

                #endregion

                #region 品牌属性
                DataTable brandDt = new DataTable();

                // With a category chosen, only brands linked to that category are offered;
                // otherwise all zh-CN brands are listed.
                if (Request.QueryString["cid"] != null)
                    brandDt = bm.GetBrandByCategoryIdentity(Convert.ToInt32(Request.QueryString["cid"]));
                else
                    brandDt = bm.GetBrandByLanguage("zh-CN");

                sb.AppendLine("<div class=\"classlist\">");
                sb.AppendLine("<ul>");

                //品牌
                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath(this.moduleSetXmlPath));
                // Heading text comes from the module settings XML rather than being hard-coded
                // like the price and sort headings.
                sb.AppendLine("<li " + (bid != 0 ? "class=\"hoverli\"" : "") + "><strong>" + ((XmlElement)doc.SelectSingleNode("set/goods_brand_screening")).GetAttribute("title") + "</strong>");
                // Parameters are always written in the order dt, cid, price, sort, kw, minDate,
                // maxDate, gn, each only when set; for example dt=list, cid=3 and sort=2 give href
                // ?dt=list&cid=3&sort=2.
                sb.AppendLine("<a " + (bid == 0 ? "class=\"hovera\"" : "") + " href=\"?dt="+ HttpUtility.UrlEncode(this.dt) +"" + (cid == 0 ? "" : "&cid=" + cid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">不限</a>");
                foreach (DataRow row in brandDt.Rows)
                {
                    // Each brand link inserts &bid= with the row id right after cid and is
                    // highlighted when that id equals the current bid.
                    sb.AppendLine("<a " + (bid == Convert.ToInt32(row["id"]) ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + "&bid=" + row["id"] + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">" + row["brandName"] + "</a>");
                }
                sb.AppendLine("</li>");

                //价格
                XmlDocument priceOrderDoc = new XmlDocument();
                priceOrderDoc.Load(Server.MapPath(this.priceOrderXmlPath));
                // ChildNodes holds every kind of node, so a comment among the first five children
                // of set would make the XmlElement casts below throw.
                XmlNodeList priceOrderNodeList = priceOrderDoc.SelectSingleNode("set").ChildNodes;
                sb.AppendLine("<li " + (price != "" ? "class=\"hoverli\"" : "") + "><strong>价格</strong>");
                // Price "不限" link keeps bid in place of price, since the price parameter is what
                // it removes.
                sb.AppendLine("<a " + (price == "" ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">不限</a>");
                // The band's values attribute goes into the href as written, without URL encoding,
                // and a band is highlighted only when the current price string equals it exactly.
                sb.AppendLine("<a " + (price == ((XmlElement)priceOrderNodeList[0]).GetAttribute("values") ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + "&price=" + ((XmlElement)priceOrderNodeList[0]).GetAttribute("values") + "" + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">" + ((XmlElement)priceOrderNodeList[0]).GetAttribute("title") + "</a>");
                sb.AppendLine("<a " + (price == ((XmlElement)priceOrderNodeList[1]).GetAttribute("values") ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + "&price=" + ((XmlElement)priceOrderNodeList[1]).GetAttribute("values") + "" + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">" + ((XmlElement)priceOrderNodeList[1]).GetAttribute("title") + "</a>");
                sb.AppendLine("<a " + (price == ((XmlElement)priceOrderNodeList[2]).GetAttribute("values") ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + "&price=" + ((XmlElement)priceOrderNodeList[2]).GetAttribute("values") + "" + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">" + ((XmlElement)priceOrderNodeList[2]).GetAttribute("title") + "</a>");
                sb.AppendLine("<a " + (price == ((XmlElement)priceOrderNodeList[3]).GetAttribute("values") ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + "&price=" + ((XmlElement)priceOrderNodeList[3]).GetAttribute("values") + "" + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">" + ((XmlElement)priceOrderNodeList[3]).GetAttribute("title") + "</a>");
                // Only the first five bands are shown; further children of set are ignored.
                sb.AppendLine("<a " + (price == ((XmlElement)priceOrderNodeList[4]).GetAttribute("values") ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + "&price=" + ((XmlElement)priceOrderNodeList[4]).GetAttribute("values") + "" + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">" + ((XmlElement)priceOrderNodeList[4]).GetAttribute("title") + "</a>");
                sb.AppendLine("</li>");

                //排序
                sb.AppendLine("<li " + (sort != 0 ? "class=\"hoverli\"" : "") + "><strong>排序</strong>");
                // In the sort row the sort parameter is appended last, after gn, unlike the other
                // rows which place it after price.
                sb.AppendLine("<a " + (sort == 0 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "\">不限</a>");
                // Codes here must match GoodsBind's switch: 1 price high to low, 2 price low to
                // high, 3 and 4 rating high and low, 5 newest, 6 top selling.
                sb.AppendLine("<a " + (sort == 1 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "&sort=1\">价格-高到低</a>");
                sb.AppendLine("<a " + (sort == 2 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "&sort=2\">价格-低到高</a>");
                sb.AppendLine("<a " + (sort == 3 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "&sort=3\">评价-高到低</a>");
                sb.AppendLine("<a " + (sort == 4 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "&sort=4\">评价-低到高</a>");
                sb.AppendLine("<a " + (sort == 5 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "&sort=5\">最新</a>");
                sb.AppendLine("<a " + (sort == 6 ? "class=\"hovera\"" : "") + " href=\"?dt=" + HttpUtility.UrlEncode(this.dt) + "" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "&sort=6\">热销</a>");
                sb.AppendLine("</li>");

                sb.AppendLine("</ul>");
                sb.AppendLine("</div>");
                sb.AppendLine("<span class=\"clear\"></span>");
                #endregion
            }
            catch { }
            // On an exception this returns the markup built so far, which can end inside an open
            // li or ul.
            return sb;
        }

        /// <summary>
        /// Renders the display-mode switch: the current mode is shown as a plain span and the other
        /// as a link that carries all active filters with only dt changed. A dt value other than
        /// image or list leaves both options as links.
        /// </summary>
        protected StringBuilder DisplayTypeBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                #region 初始化值
                // Same query parsing as GoodsAttributeBind, repeated so this method can run on its
                // own.
                if (Request.QueryString["dt"] != null) dt = Request.QueryString["dt"];
                if (Request.QueryString["cid"] != null) cid = Convert.ToInt32(Request.QueryString["cid"]);
                if (Request.QueryString["bid"] != null) bid = Convert.ToInt32(Request.QueryString["bid"]);
                if (Request.QueryString["price"] != null) price = Request.QueryString["price"];
                if (Request.QueryString["sort"] != null) sort = Convert.ToInt32(Request.QueryString["sort"]);
                if (Request.QueryString["kw"] != null) kw = Request.QueryString["kw"];
                if (Request.QueryString["minDate"] != null && Request.QueryString["maxDate"] != null)
                {
                    minDate = Convert.ToDateTime(Request.QueryString["minDate"] + " 00:00:00");
                    maxDate = Convert.ToDateTime(Request.QueryString["maxDate"] + " 23:59:59");
                }
                if (Request.QueryString["gn"] != null) goodsNo = Request.QueryString["gn"];
                #endregion

                sb.AppendLine("<div class=\"classbottom\">");
                sb.AppendLine("<p><strong>显示方式</strong></p>");

                //图文显示
                sb.AppendLine("<p class=\"list_img\">" + (dt == "image" ? "<span class='current'  title=\"图文方式\">图文方式</span>" : "<a href='?dt=image" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "' title='图文方式'>图文方式</a>") + "</p>");
                //列表显示
                sb.AppendLine("<p class=\"list\">" + (dt == "list" ? "<span class='current' title='列表方式'>列表方式</span>" : "<a  href='?dt=list" + (cid == 0 ? "" : "&cid=" + cid + "") + (bid == 0 ? "" : "&bid=" + bid + "") + (price == "" ? "" : "&price=" + HttpUtility.UrlEncode(price) + "") + (sort == 0 ? "" : "&sort=" + sort + "") + (kw == "" ? "" : "&kw=" + HttpUtility.UrlEncode(kw)) + (Request.QueryString["minDate"] != null ? "&minDate=" + HttpUtility.UrlEncode(Request.QueryString["minDate"]) : "") + (Request.QueryString["maxDate"] != null ? "&maxDate=" + HttpUtility.UrlEncode(Request.QueryString["maxDate"]) : "") + (goodsNo != "" ? "&gn=" + HttpUtility.UrlEncode(goodsNo) : "") + "' title='列表方式'>列表方式</a>") + "</p>");

                sb.AppendLine("</div>");
                sb.AppendLine("<span class=\"clear\"></span>");
            }
            catch { }
            return sb;
        }

        protected StringBuilder GoodsBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                #region 初始化值
                // Starts the where clause with the shelved-goods condition; each later filter is
                // joined with " and " when StrWhere already holds text, otherwise it starts the
                // clause.
                pl.StrWhere = pl.StrWhere == null ? "isShelves=1" : " and isShelves=1";
                if (Request.QueryString["cid"] != null)
                {
                    // Maps the numeric cid to the category id, then keeps goods in that category,
                    // in categories whose parentId is it, or in categories whose parentIdStr
                    // contains it, so goods in deeper subcategories are included too.
                    categoryId = cm.GetCategoryIdByCategoryIdentity(Convert.ToInt32(Request.QueryString["cid"]));
                    pl.StrWhere += pl.StrWhere != null ? " and id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id='" + categoryId + "' or b.parentId='" + categoryId + "' or parentIdStr like '%" + categoryId + "%' group by goods)" : "id in(select goods from tb_goodsCategory a left join tb_category b on a.category=b.categoryIdentity where b.id='" + categoryId + "' or b.parentId='" + categoryId + "' or parentIdStr like '%" + categoryId + "%' group by goods)";
                }
                if (Request.QueryString["dt"] != null) dt = Request.QueryString["dt"];
                // Only this method reads "p"; a non-numeric value throws and leaves the builder
                // empty.
                if (Request.QueryString["p"] != null) pageIndex = Convert.ToInt32(Request.QueryString["p"]);
                if (Request.QueryString["bid"] != null)
                {
                    bid = Convert.ToInt32(Request.QueryString["bid"]);
                    pl.StrWhere += pl.StrWhere == null ? "brand=" + bid + "" : " and brand=" + bid + "";
                }
                if (Request.QueryString["price"] != null)
                {
                    // "100-200" gives minPrice 100 and maxPrice 200 and the clause salePrice>=100
                    // and salePrice<200, so the lower bound is inclusive and the upper exclusive;
                    // a value without '-' makes GetValue(1) throw.
                    minPrice = Convert.ToDecimal(Request.QueryString["price"].Split('-').GetValue(0));
                    maxPrice = Convert.ToDecimal(Request.QueryString["price"].Split('-').GetValue(1));
                    pl.StrWhere += pl.StrWhere == null ? "salePrice>=" + minPrice + " and salePrice<" + maxPrice + "" : " and salePrice>=" + minPrice + " and salePrice<" + maxPrice + "";
                }
                if (Request.QueryString["kw"] != null)
                {
                    kw = Request.QueryString["kw"];
                    // Single quotes are doubled before the keyword goes into the LIKE pattern,
                    // which matches it anywhere in goodsName.
                    pl.StrWhere += pl.StrWhere == null ? "goodsName like '%" + kw.Replace("'", "''") + "%'" : " and goodsName like '%" + kw.Replace("'", "''") + "%'";
                }
                if (Request.QueryString["minDate"] != null && Request.QueryString["maxDate"] != null)
                {
                    minDate = Convert.ToDateTime(Request.QueryString["minDate"] + " 00:00:00");
                    maxDate = Convert.ToDateTime(Request.QueryString["maxDate"] + " 23:59:59");
                    // Both bounds are strict, and the DateTime values are turned into quoted
                    // literals with the current culture's default format.
                    pl.StrWhere += pl.StrWhere == null ? "createTime>'" + minDate + "' and createTime<'" + maxDate + "'" : " and createTime>'" + minDate + "' and createTime<'" + maxDate + "'";
                }
                if (Request.QueryString["gn"] != null)
                {
                    goodsNo = Request.QueryString["gn"];
                    pl.StrWhere += pl.StrWhere == null ? "goodsNo like '%" + goodsNo.Replace("'", "''") + "%'" : " and goodsNo like '%" + goodsNo.Replace("'", "''") + "%'";
                }
                // Sort is read last because it only affects the ordering switch below, not the
                // where clause.
                if (Request.QueryString["sort"] != null) sort = Convert.ToInt32(Request.QueryString["sort"]);
                //列表数据源
                pl.TblName = "view_googsEntitys";
                // The columns both layouts and the pager need; list mode also reads scores and
                // scoreNumber from here.
                pl.StrGetFields = "id,goodsNo,goodsName,marketPrice,salePrice,thumbImg,imgAlt,scoreNumber,scores"; //要返回的列
                pl.PageSize = this.pageSize;
                pl.PageIndex = this.pageIndex;

                // Picks the order column and direction: OrderType 1 is descending and 0 ascending,
                // so sort=2 orders by salePrice ascending.
                switch (sort)
                {
                    case 0:
                        pl.FldName = order;
                        pl.OrderType = ot;
                        break;
                    case 1:
                        pl.FldName = "salePrice";
                        pl.OrderType = 1;
                        break;
                    case 2:
                        pl.FldName = "salePrice";
                        pl.OrderType = 0;
                        break;
                    case 3:
                        pl.FldName = "scores";
                        pl.OrderType = 1;
                        break;
                    case 4:
                        pl.FldName = "scores";
                        pl.OrderType = 0;
                        break;
                    case 5:
                        pl.FldName = "isNew"; //排序字段
                        pl.OrderType = 1; //1降序
                        break;
                    case 6:
                        pl.FldName = "isTopSelling"; //排序字段
                        pl.OrderType = 1; //1降序
                        break;
                    default:
                        pl.FldName = order;
                        pl.OrderType = ot;
                        break;
                }

                //获取总数
                pl.DoCount = 1;
                // The first call runs with DoCount=1 and is read as one row holding a Total
                // column; the second, with DoCount=0, returns the page of rows under the same
                // where clause and order.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);

                //获取列表数据
                pl.DoCount = 0;
                DataTable goodsDt = plm.GetPageList(pl);

                // List mode keeps the prolist class and adds secondlist; any dt other than image
                // or list gets the list class but no rows are rendered.
                sb.AppendLine("<div " + (dt == "image" ? "class=\"prolist\"" : "class=\"prolist secondlist\"") + ">");
                sb.AppendLine("<ul>");

                foreach (DataRow row in goodsDt.Rows)
                {
                    if (dt == "image")
                    {
                        sb.AppendLine("<li>");
                        // The image link's name points at the hidden hoverinfo div below, which
                        // carries the larger details for that good.
                        sb.AppendLine("<a href=\"goods.html?id=" + row["id"] + "\" name=\"#hoverinfo" + row["id"] + "\" class=\"pro_img\"><img src=\"" + row["thumbImg"] + "\" alt=\"" + row["imgAlt"] + "\" /></a>");
                        // Names longer than 12 characters are cut to 12 plus "..." while the title
                        // attribute keeps the full name; prices use the culture's currency format.
                        sb.AppendLine("<p><a href=\"goods.html?id=" + row["id"] + "\" title=\"" + row["goodsName"] + "\">" + (row["goodsName"].ToString().Length > 12 ? row["goodsName"].ToString().Substring(0, 12) + "..." : row["goodsName"]) + "</a><span>市场价" + string.Format("{0:C}", Convert.ToDecimal(row["marketPrice"])) + "</span><em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(row["salePrice"])) + "</strong></em></p>");
                        sb.AppendLine("<div id=\"hoverinfo" + row["id"] + "\" style=\"display: none;\"><img src=\"" + row["thumbImg"] + "\" alt=\"" + row["imgAlt"] + "\" /><p><strong>" + row["goodsName"] + "</strong> <span>产品编号：" + row["goodsNo"] + "</span> <span>会员价：<em>" + string.Format("{0:C}", Convert.ToDecimal(row["salePrice"])) + "</em></span><span><del>市场价" + string.Format("{0:C}", Convert.ToDecimal(row["marketPrice"])) + "</del></span></p></div>");
                        sb.AppendLine("</li>");
                    }
                    else if (dt == "list")
                    {
                        sb.AppendLine("<li>");
                        sb.AppendLine("<a href=\"goods.html?id=" + row["id"] + "\"><img src=\"" + row["thumbImg"] + "\" alt=\"" + row["imgAlt"] + "\" /></a>");
                        // List mode allows 20 characters before truncating the name.
                        sb.AppendLine("<div><h6><a href=\"goods.html?id=" + row["id"] + "\" title=\"" + row["goodsName"] + "\">" + (row["goodsName"].ToString().Length > 20 ? row["goodsName"].ToString().Substring(0, 20) + "..." : row["goodsName"]) + "</a></h6>");
                        // Shows up to five attributes per good, one extra query for each row on
                        // the page.
                        DataTable gat = gam.FrontDeskGetGoodsAttributeByGoodAndTop(Convert.ToInt32(row["id"]), 5);
                        foreach (DataRow r in gat.Rows)
                        {
                            sb.AppendLine("<p><strong>" + r["attributeName"] + "：</strong> " + r["inputValue"] + "</p>");
                        }
                        sb.AppendLine("</div>");
                        sb.AppendLine("<div class=\"lastspan\"><p>市场价" + string.Format("{0:C}", Convert.ToDecimal(row["marketPrice"])) + "</p><p>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(row["salePrice"])) + "</strong></p>");
                        // Ratings map to half-star images: 3.7 falls in [3.5, 4) and shows
                        // star035.gif; a null score shows star00.gif, while a non-null score below
                        // 1 or above 5 adds no rating block at all.
                        if (Convert.IsDBNull(row["scores"]) == false)
                        {
                            double scores = Convert.ToDouble(row["scores"]);

                            if (scores < 1.5 && scores >= 1) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star01.gif\" alt=\"\" /></p>");
                            else if (scores < 2 && scores >= 1.5) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star015.gif\" alt=\"\" /></p>");
                            else if (scores < 2.5 && scores >= 2) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star02.gif\" alt=\"\" /></p>");
                            else if (scores < 3 && scores >= 2.5) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star025.gif\" alt=\"\" /></p>");
                            else if (scores < 3.5 && scores >= 3) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star03.gif\" alt=\"\" /></p>");
                            else if (scores < 4 && scores >= 3.5) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star035.gif\" alt=\"\" /></p>");
                            else if (scores < 4.5 && scores >= 4) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star04.gif\" alt=\"\" /></p>");
                            else if (scores < 5 && scores >= 4.5) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star045.gif\" alt=\"\" /></p>");
                            else if (scores == 5) sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star05.gif\" alt=\"\" /></p>");
                        }
                        else
                            sb.AppendLine("<p>综合评分</p><p><img src=\"" + new TemplateLoad().TemplateCssLoad() + "images/star00.gif\" alt=\"\" /></p>");
                        // Closes the lastspan div opened with the prices; the button sends the
                        // browser to the good's detail page.
                        sb.AppendLine("<p>已有" + row["scoreNumber"] + "人评分 <input type=\"button\" value=\"查看详情\" onclick=\"window.location='goods.html?id=" + row["id"] + "';\" /></p></div>");
                        sb.AppendLine("<span class=\"clear\"></span>");
                        sb.AppendLine("</li>");
                    }
                }
                sb.AppendLine("</ul>");
                sb.AppendLine("<span class=\"clear\"></span>");
                // The pager is built from the count query's total, not from the rows on this page.
                sb.AppendLine(new PageListNo().FrontDeskDisplayPage(total, this.pageSize, this.pageIndex).ToString());
                sb.AppendLine("</div>");
                #endregion
            }
            catch { }
            // On an exception the partial list is returned, so a failing count query leaves an
            // empty builder.
            return sb;
        }

        /// <summary>
        /// Renders the sidebar: a list of top-selling goods followed by ad images from the goods
        /// list XML, all inside one sidebar div.
        /// </summary>
        protected StringBuilder TopSellingBind()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<div class=\"sidebar\">");
                sb.AppendLine("<div class=\"sidelist\">");
                sb.AppendLine("<h6><strong>热销推荐</strong></h6>");
                sb.AppendLine("<ul>");

                // The arguments 1, 1, 10 and zh-CN fill, in order, the top-selling, shelves, top
                // and language parameters named by the method; this local dt hides the
                // display-mode field for the rest of the method.
                DataTable dt = gm.GetGoodsByIsTopSellingAndIsShelvesAndTopAndLanguageVersion(1, 1, 10, "zh-CN");

                foreach (DataRow row in dt.Rows)
                {
                    sb.AppendLine("<li>");
                    sb.AppendLine("<a href=\"goods.html?id=" + row["id"] + "\"><img src=\"" + row["thumbImg"] + "\" alt=\"" + row["imgAlt"] + "\" /></a>");
                    // Unlike GoodsBind, names are not truncated here.
                    sb.AppendLine("<p><a href=\"goods.html?id=" + row["id"] + "\" title=\"" + row["goodsName"] + "\">" + row["goodsName"] + "</a><em>会员价：<strong>" + string.Format("{0:C}", Convert.ToDecimal(row["salePrice"])) + "</strong></em><span>已有<strong>" + row["scoreNumber"] + "</strong>人评分</span></p>");
                    sb.AppendLine("</li>");
                }

                sb.AppendLine("</ul>");
                sb.AppendLine("<span class=\"clear\"></span>");
                sb.AppendLine("</div>");

                //右侧广告
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath(this.xmlPath));
                // Ads are taken from the right element's children in document order.
                XmlNodeList xnl = xmlDoc.SelectSingleNode("goods_list_ad/right").ChildNodes;
                foreach (XmlNode xn in xnl)
                {
                    XmlElement xe = (XmlElement)xn;
                    // Each child is cast to XmlElement, so a non-element child throws and ends the
                    // ad list there.
                    sb.AppendLine("<a href=\"" + xe.GetAttribute("url") + "\"><img src=\"" + xe.GetAttribute("src") + "\" alt=\"" + xe.GetAttribute("alt") + "\" /></a>");
                }
                // Closes the outer sidebar div opened at the start, after the ads.
                sb.AppendLine("</div>");
                sb.AppendLine("<span class=\"clear\"></span>");
            }
            catch { }
            // A failure reading the XML returns the goods list with the sidebar div still open.
            return sb;
        }
    }
}
