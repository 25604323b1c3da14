/*
 * On a first request Page_Load reads the integer tid query value and, when DB_Newsclass has a
 * matching classid row, replaces the default classname and contents with that row's name and
 * content. PageChanged handles paging of productsList. It sets the new page index, gets a list of
 * type ids from re.returnnewstype (starting from tid, or "2" when tid is absent), selects visible
 * news with languages=1 in those types, and rebinds. It shows contents in Label1 instead of the
 * list only when no news rows come back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public partial  class news  : System.Web.UI.Page
    {
        /// <summary>
        /// Default heading, kept when tid is missing, not an integer, or matches no class row.
        /// </summary>
        public string classname = "新闻中心";
        /// <summary>
        /// Assigned only in Page_Load on a non-postback request; PageChanged reads it to decide
        /// whether to show Label1.
        /// </summary>
        public string contents = "";
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected head head_1;
        protected leftimgs leftimgs_1;
        protected System.Web.UI.WebControls.Label Label1;
        protected CustomList.CustomList productsList;
        protected bottom bottom_1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["tid"] != null)
                {
                    int tid;
                    // A tid that does not parse is ignored and the defaults stay, so only a parsed
                    // integer is concatenated into the query text.
                    if (int.TryParse(Request.QueryString["tid"], out tid))
                    {
                        DataTable da = SQLAccess.GreatDs("select classname,classcontent from DB_Newsclass where classid=" + tid).Tables[0];
                        if (da.Rows.Count > 0)
                        {
                            // Column 0 is classname and column 1 is classcontent, following the
                            // order in the select list.
                            classname = da.Rows[0][0].ToString();
                            contents = da.Rows[0][1].ToString();
                        }
                    }

                }
            }
        }

        protected void PageChanged(Object sender, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            productsList.CurrentPageIndex = e.NewPageIndex;
            string sql, list;
            if (Request.QueryString["tid"] != null)
            {
                // The raw tid string is passed here without parsing; the result is spliced into
                // IN(...), so it has to be a comma-separated id list.
                list = re.returnnewstype(Request.QueryString["tid"].ToString(), Request.QueryString["tid"].ToString(), "1");
                sql = "SELECT typeid,newsid,newsname,updatetime FROM DB_News where typeid in(" + list + ") and visible=1 and languages=1 order by newsorder,updatetime desc";

            }
            else
            {
                // With no tid, the type list starts from type "2".
                list = re.returnnewstype("2", "2", "1");
                sql = "SELECT typeid,newsid,newsname,updatetime FROM DB_News where typeid in(" + list + ") and visible=1 and languages=1 order by newsorder,updatetime desc";

            }
            DataTable da = new DataTable();
            da = SQLAccess.GreatDs(sql).Tables[0];
            // The list is swapped for the class content only when there are no news rows and
            // contents is non-empty; otherwise the label is hidden.
            if (da.Rows.Count == 0 && contents != "")
            {
                productsList.Visible = false;
                Label1.Text = contents;
            }
            else
            {
                Label1.Visible = false;
            }
            productsList.DataSource = da.DefaultView;
            productsList.DataBind();

        }
    }
}
