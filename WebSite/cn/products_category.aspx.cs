/*
 * Builds the category navigation and product listing for a storefront page. On first load, Bind
 * reads typeid and an optional pinid from the query string and walks the ancestor chain returned
 * by Displaya. It fills the public string fields that the markup writes out: a breadcrumb, a side
 * list of links and the heading name. Each link keeps pinid so the brand filter carries across
 * navigation. PageChanged rebuilds the product query from the category, brand and keyword filters
 * and rebinds productsList. DataList1_ItemDataBound adjusts the price and image of each bound row.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using Gift.Model;
using Gift.DAL;
using WebSite.admin.inc;

namespace WebSite.cn
{
    public partial class products_category : System.Web.UI.Page
    {
        public string classname = "";
        /// <summary>
        /// Breadcrumb trail. Each ancestor segment is prefixed with " &gt; ", and the current
        /// category is a red span rather than a link.
        /// </summary>
        public string classnames = "";
        public string cname = "";
        public string lclassname = "";
        /// <summary>
        /// Side-list items. Ancestors are indented one more &amp;nbsp; per level, and children of
        /// the current category come after them.
        /// </summary>
        public string lclassnames = "";

        public string SPriceName = "";
        private void Bind()
        {
            // 产品分页设置
            productsList.PageSize = Convert.ToInt32(WebSite.admin.info.info1("", "shoppage"));
           
            DataTable dt = new DataTable();
            if (Request.QueryString["typeid"] != null)
            { 
                if (Request.QueryString["pinid"] != null)
                {
                    lclassname = "<li><a href='products_category.aspx?pinid=" + Server.HtmlEncode(Request.QueryString["pinid"]) + "'>所有商品</a></li>";
                }
                else
                {
                    lclassname = "<li><a href='products_category.aspx'>所有商品</a></li>";
                }
                cname = re.webinfo("", re.replace(Request.QueryString["typeid"]), "1");

                // Pipe-separated ids from the current category up to the root. For example,
                // category 7 under 3 under top-level 1 gives "7|3|1".
                string tbz = Displaya(re.replace(Request.QueryString["typeid"]), "1");
                
                if (tbz.ToString() != "")
                {
                    string[] biao = tbz.ToString().Split('|');
                    int j = 0;
                    // Walks the ids backwards so the root comes first. With "7|3|1", category 1
                    // gets one &nbsp;, 3 gets two and 7 gets three, because the inner loop runs
                    // j+1 times.
                    for (int i = biao.Length - 1; i >= 0; i--)
                    {
                        DataTable dt3 = SQLAccess.GreatDs("select classname,classid from DB_Productclass where classid=" + biao[i]).Tables[0];
                        if (dt3.Rows.Count > 0)
                        {
                            lclassnames += "<li>";
                            for (int k = 0; k <= j; k++)
                            {
                                lclassnames += "&nbsp; ";
                            }
                            if (Request.QueryString["pinid"] != null)
                            {
                                lclassnames = lclassnames + "<a href='products_category.aspx?typeid=" + dt3.Rows[0]["classid"].ToString() + "&pinid=" + Server.HtmlEncode(Request.QueryString["pinid"]) + "'>" + dt3.Rows[0]["classname"].ToString() + "</a></li>";
                            }
                            else
                            {
                                lclassnames = lclassnames + "<a href='products_category.aspx?typeid=" + dt3.Rows[0]["classid"].ToString() + "'>" + dt3.Rows[0]["classname"].ToString() + "</a></li>";
                            }
                            // Compares the raw query value with the stored id string, so only the
                            // matching level is rendered unlinked.
                            if (Request.QueryString["typeid"].ToString() == biao[i].ToString())
                            {
                                classnames = classnames + " > <span class='text_red03'>" + dt3.Rows[0]["classname"].ToString() + "</span>";
                            }
                            else
                            {
                                if (Request.QueryString["pinid"] != null)
                                {
                                    classnames = classnames + " > <a href='products_category.aspx?typeid=" + dt3.Rows[0]["classid"].ToString() + "&pinid=" + Server.HtmlEncode(Request.QueryString["pinid"]) + "'>" + dt3.Rows[0]["classname"].ToString() + "</a>";
                                }
                                else
                                {
                                    classnames = classnames + " > <a href='products_category.aspx?typeid=" + dt3.Rows[0]["classid"].ToString() + "'>" + dt3.Rows[0]["classname"].ToString() + "</a>";
                                }
                            }
                        }
                        // j advances even when no row is found, so depth follows the position in
                        // the chain.
                        j++;
                    }
                }


                int parentTypeId;
                // TryParse leaves 0 on non-numeric input, so the query then lists categories with
                // parentid 0.
                int.TryParse(Request.QueryString["typeid"], out parentTypeId);
                dt = SQLAccess.GreatDs("select classname,classid from DB_Productclass where parentid=" + parentTypeId + " and visible=1 order by classorder").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (Request.QueryString["pinid"] != null)
                        {
                            lclassnames = lclassnames + "<li> &nbsp; &nbsp; &nbsp; &nbsp;<a href='products_category.aspx?typeid=" + dr[1] + "&pinid=" + Server.HtmlEncode(Request.QueryString["pinid"]) + "'>" + dr[0] + "</a></li>";
                        }
                        else
                        {
                            lclassnames = lclassnames + "<li> &nbsp; &nbsp; &nbsp; &nbsp;<a href='products_category.aspx?typeid=" + dr[1] + "'>" + dr[0] + "</a></li>";
                        }
                    }
                }
            }
            else
            {
                // Without typeid, only visible top-level categories are listed, in classorder,
                // each with a two-space indent.
                string sql = "select classname,classid from DB_Productclass where parentid=0 and visible=1 order by classorder";
                dt = SQLAccess.GreatDs(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (Request.QueryString["pinid"] != null)
                        {
                            lclassnames = lclassnames + "<li> &nbsp; &nbsp;<a href='products_category.aspx?typeid=" + dr[1] + "&pinid=" + Server.HtmlEncode(Request.QueryString["pinid"]) + "'>" + dr[0] + "</a></li>";
                        }
                        else
                        {
                            lclassnames = lclassnames + "<li> &nbsp; &nbsp;<a href='products_category.aspx?typeid=" + dr[1] + "'>" + dr[0] + "</a></li>";
                        }
                    }
                }
                cname = "所有分类";
            }

        }

        public void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and separator rows are skipped. Only data rows carry these controls.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                Label price = (Label)e.Item.FindControl("price");
                Label price2 = (Label)e.Item.FindControl("Label1");
                Image img = (Image)e.Item.FindControl("Image1");
                // Only the exact texts "0" and "0.00" count as zero. A value such as "0.0" keeps
                // its text.
                if (price.Text == "0" || price.Text == "0.00")
                {
                    price.Text = price2.Text;
                }
                if (img.ImageUrl.ToString() == "")
                {
                    // Rows with no picture get the default image named by the shopmopic setting.
                    // Other rows get the product upload folder prefixed to their stored file name.
                    img.ImageUrl = "../uploadfile/banner/" + WebSite.admin.info.info1("","shopmopic");
                }
                else
                {
                    img.ImageUrl = "../uploadfile/product/" + img.ImageUrl.ToString();
                }

            }
        }

        /// <summary>
        /// 当前栏目ID父栏目ID
        /// </summary>
        public static string Displaya(string classid, string languages)
        {
            // Recursively collects the classid of each ancestor. Each call adds its own id, then
            // appends "|" and the parent's chain until parentid is "0" or no row matches. A
            // non-numeric classid becomes 0 through TryParse.
            string fanhui = "";
            int cid;
            int.TryParse(classid, out cid);
            string sql3 = "select top 1 parentid,classid from DB_Productclass where classid=" + cid + " and languages=" + languages + " order by classorder";
            DataTable dt3 = new DataTable();
            dt3 = SQLAccess.GreatDs(sql3).Tables[0];
            if (dt3.Rows.Count > 0)
            {
                fanhui += dt3.Rows[0]["classid"].ToString();
                if (dt3.Rows[0]["parentid"].ToString() != "0")
                {
                    fanhui = fanhui + "|" + Displaya(dt3.Rows[0]["parentid"].ToString(), languages);
                }
            }
            return fanhui.ToString();
        }


        /// <summary>
        /// Bind runs only on the first request. On postbacks, the navigation fields keep their
        /// empty initial values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                Bind();
            }
        }

        // 分页区
        protected void PageChanged(Object sender, DataGridPageChangedEventArgs e)
        {
            // The new page index must be set before DataBind so the grid shows the requested page
            // of the rebuilt data.
            productsList.CurrentPageIndex = e.NewPageIndex;

            string strWhere1 = "";
            string Sql = "SELECT proid,proname,proprice1,proprice3,proprice4,propic2,typeid, isnull(proisnew3,0) as proisnew3 FROM DB_Shoppro where visible=1 and proisshow=1 and languages=1";
            // code for 类别
            if (Request.QueryString["typeid"] != null)
            {
                strWhere1 = re.returntype(Request.QueryString["typeid"], Request.QueryString["typeid"], "1");
                Sql += " and typeid in(" + strWhere1 + ")";
            }
            // A typeid in both the query string and the form adds two IN clauses, and both must
            // then hold.
            if (Request.Form["typeid"] != null)
            {
                strWhere1 = re.returntype(Request.Form["typeid"], Request.Form["typeid"], "1");
                Sql += " and typeid in(" + strWhere1 + ")";
            }

            // code for 品牌
            if (Request.QueryString["pinid"] != null)
            {
                int pinid;
                // A non-numeric pinid becomes 0 and is filtered as brand 0.
                int.TryParse(Request.QueryString["pinid"], out pinid);
                Sql += " and propinpai=" + pinid + "";
            }

            //code for 搜索框
            if (Request.Form["keyname"] != null)
            {
                // Matches the keyword as a substring of either the product name or the product
                // code.
                Sql += " and (proname like '%" + re.replace(Request.Form["keyname"]) + "%' or procode like '%" + re.replace(Request.Form["keyname"]) + "%')";
            }

            // Ordering is appended last so it follows every WHERE condition added above.
            Sql += " order by proorder";

            DataTable products = new DataTable();
            products = SQLAccess.GreatDs(Sql).Tables[0];
            productsList.DataSource = products.DefaultView;
            productsList.DataBind();

        }
    }
}
