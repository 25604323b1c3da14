/*
 * Renders a topic page. On a first request that carries a tid query value, Bind reads the product
 * list's page size from a site setting and loads that topic's text into the public content field.
 * PageChanged queries the topic's products and binds them to productsList, and
 * DataList1_ItemDataBound rewrites each bound row's image path.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace WebSite.cn
{
    public class topic : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected head head_1;
        protected CustomList.CustomList productsList;
        protected bottom bottom_1;

        /// <summary>
        /// Stays empty when no topic row matches the tid.
        /// </summary>
        public string content = "";

        private void Bind()
        {
            productsList.PageSize = System.Convert.ToInt32(info.info1("", "homeshowpnum5"));
            // Convert.ToInt32 turns the tid text into an integer before it joins the SQL, so a
            // non-numeric tid throws FormatException.
            DataTable d2 = SQLAccess.GreatDs("select content from DB_topic where topicid=" + Convert.ToInt32(Request.QueryString["tid"])).Tables[0];
            if (d2.Rows.Count > 0)
            {
                content = d2.Rows[0][0].ToString();
            }
        }

        public void DataList1_ItemDataBound(System.Object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            if (Request.QueryString["tid"] != null)
            {
                // Only data rows are rewritten; header, footer and separator items are skipped.
                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    Label lab1 = (Label)e.Item.FindControl("price");
                    Image img1 = (Image)e.Item.FindControl("Image1");
                    // An empty stored file name falls back to the default picture named by the
                    // shopmopic setting; otherwise, for example, a.jpg becomes
                    // ../uploadfile/product/a.jpg.
                    if (img1.ImageUrl.ToString() == "")
                        img1.ImageUrl = "../uploadfile/banner/" + info.info1("", "shopmopic");
                    else
                        img1.ImageUrl = "../uploadfile/product/" + img1.ImageUrl.ToString();
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Bind runs only on a non-postback request that has tid, so postbacks do not reload
            // content.
            if (!(IsPostBack || Request.QueryString["tid"] == null))
                Bind();
        }

        protected void PageChanged(Object sender, DataGridPageChangedEventArgs e)
        {
            // The new index is set before DataBind so the grid shows that page of the re-queried
            // rows.
            productsList.CurrentPageIndex = e.NewPageIndex;
            // Lists only this topic's products that are visible, shown and have languages=1,
            // sorted by proorder.
            string sql = "SELECT DB_Shoppro.*,DB_Topicpro.topicid FROM DB_Shoppro,DB_Topicpro,DB_Topic where DB_Shoppro.proid=DB_Topicpro.proid and DB_Topicpro.topicid=DB_Topic.topicid  and DB_Topicpro.topicid=" + Convert.ToInt32(Request.QueryString["tid"]) + " and DB_Shoppro.visible=1 and DB_Shoppro.proisshow=1 and DB_Shoppro.languages=1 order by DB_Shoppro.proorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            productsList.DataSource = dt.DefaultView;
            productsList.DataBind();
        }
    }
}
