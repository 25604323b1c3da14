/*
 * Lists products for the group picked by the sid query value. Page_Load records the current path
 * in the session on every request. On the first request with a sid, it sets the price caption and
 * runs Bind, which sets the page size and looks up the group's name. Bind does not fill the list
 * itself. Only PageChanged builds the product query from sid and typeid and calls DataBind. Each
 * bound row then gets its price fallback and image path in DataList1_ItemDataBound.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Gift.Utile;
namespace WebSite.cn
{
    public partial class hotpro : System.Web.UI.Page
    {
        /// <summary>
        /// Group name found by Bind; it stays empty when no row has that shuxinid.
        /// </summary>
        public string content = "";
        /// <summary>
        /// Price caption chosen in Page_Load: retail price for sid "3", exchange price otherwise.
        /// </summary>
        public string sPriceName = "";

        private void Bind()
        {
            productsList.PageSize = Convert.ToInt32(info.info1("", "homeshowpnum5"));
            int sid;
            // TryParse leaves sid at 0 when the value is missing or not a number, so the lookup
            // then asks for shuxinid=0.
            int.TryParse(re.replace(Request.QueryString["sid"]), out sid);
            DataTable dt = SQLAccess.GreatDs("select shuxiname from DB_Shuxintype where shuxinid=" + sid).Tables[0];
            if (dt.Rows.Count > 0)
            {
                this.content = dt.Rows[0][0].ToString();
            }
        }
        public void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only data rows are changed; header, footer and every row on requests without sid are
            // left as bound.
            if (Request.QueryString["sid"] != null && (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
            {
                Label price = (Label)e.Item.FindControl("price");
                Label Label1 = (Label)e.Item.FindControl("Label1");
                Image Image1 = (Image)e.Item.FindControl("Image1");

                // A zero price, for example "0.00", is replaced by the text of Label1.
                if (price.Text == "0" || price.Text == "0.00")
                {
                    price.Text = Label1.Text;
                }
                // An empty image falls back to the banner picture named by the shopmopic setting;
                // otherwise a stored name such as a.jpg becomes ../uploadfile/product/a.jpg.
                if (Image1.ImageUrl.ToString() == "")
                {
                    Image1.ImageUrl = "../uploadfile/banner/" + info.info1("", "shopmopic");
                }
                else
                {
                    Image1.ImageUrl = "../uploadfile/product/" + Image1.ImageUrl.ToString();
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["backHref"] = Request.Url.PathAndQuery;
            if (!IsPostBack && Request.QueryString["sid"] != null)
            {
                sPriceName = Request.QueryString["sid"] == "3" ? "零售价:" : "兑换价:";
                Bind();
            }
        }

        protected void PageChanged(object sender, DataGridPageChangedEventArgs e)
        {
            productsList.CurrentPageIndex = e.NewPageIndex;
            string sql = "SELECT proid,proname,proprice1,proprice3,proprice4,propic2,typeid FROM DB_Shoppro where visible=1 and proisshow=1 and languages=1 and isnull(proku1,0)>0 ";
            if (Request.QueryString["sid"] != null)
            {
                // Only sid values 1 to 4 add a proisnew filter; any other value lists all products
                // that pass the base conditions.
                if (re.replace(Request.QueryString["sid"]) == "1")
                {
                    sql += " and proisnew1=1";
                }
                if (re.replace(Request.QueryString["sid"]) == "2")
                {
                    sql += " and proisnew2=1";
                }
                if (re.replace(Request.QueryString["sid"]) == "3")
                {
                    sql += " and proisnew3=1";
                }
                if (re.replace(Request.QueryString["sid"]) == "4")
                {
                    sql += " and proisnew4=1";
                }
            }
            if (!string.IsNullOrEmpty(Request.QueryString["typeid"]))
            {
                int typeid;
                // A typeid that is not a number parses to 0, so the filter becomes typeid=0 rather
                // than being dropped.
                int.TryParse(Request.QueryString["typeid"], out typeid);
                sql += " and typeid=" + typeid;
            }
            sql += " order by proorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            productsList.DataSource = dt.DefaultView;
            productsList.DataBind();
        }
    }
}
