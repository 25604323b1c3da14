/*
 * Lets an administrator set up wholesale pricing for a product. On first load, Page_Load sends
 * anyone without the admin session marker to the login page and binds the member ranks to
 * DataList1. When a wid query value is present, it also shows the saved quantity/price tiers and
 * their product. ImageButton2 searches visible products into the proname dropdown. ImageButton1
 * saves only when there is no wid: it inserts one DB_Wholesale row under a newly computed id, then
 * one DB_sale row for each quantity/price pair that is filled in and valid.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WebSite.admin.shop
{
    public partial class addwholesale : System.Web.UI.Page
    {
        private void Bind()
        {
            string SQlst = "select * from DB_memberank order by rankid asc";
            DataSet ds = SQLAccess.GreatDs(SQlst);
            DataList1.DataSource = ds;
            DataList1.DataBind();
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            if (Request.QueryString["wid"] == null)
            {
                // Rows come back highest id first, so row 0 holds the largest id and the new id is
                // that plus one. For example, a highest id of 41 gives 42, and an empty table
                // gives 1.
                string SQlstatement = "select * from DB_Wholesale order by wholesaleid desc";
                DataTable dt = new DataTable();
                long ids;
                dt = SQLAccess.GreatDs(SQlstatement).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    ids = Convert.ToInt32(dt.Rows[0]["wholesaleid"]) + 1;
                }
                else
                {
                    ids = 1;
                }
                // Single quotes are doubled because the rank value is placed inside a quoted SQL
                // literal.
                string ss = Request.Form["rankid"].ToString().Replace("'", "''");
                SQLAccess.DoSql("insert into DB_Wholesale(wholesaleid,proid,rankid,visible) values(" + ids + "," + proname.SelectedValue + ",'" + ss + "'," + (this.visible.Checked ? "1" : "0") + ")");
                // Same-named inputs post as comma-joined lists, paired by position. For example,
                // "10,20" with "5.5,5" yields the tiers (10, 5.5) and (20, 5). A pair is skipped
                // when either side is blank or does not parse as an invariant-culture decimal.
                string[] sa = (Request.Form["text"]).Split(',');
                string[] sa1 = (Request.Form["text1"]).Split(',');
                for (int i = 0; i < sa.Length; i++)
                {
                    decimal num, price;
                    if (sa[i].ToString() != "" && sa1[i].ToString() != ""
                        && decimal.TryParse(sa[i], NumberStyles.Number, CultureInfo.InvariantCulture, out num)
                        && decimal.TryParse(sa1[i], NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                    {
                        // Invariant formatting keeps the decimal separator a dot whatever the
                        // server culture is.
                        SQLAccess.DoSql("insert into DB_sale(wholesaleid,proid,nums,prices) values(" + ids + "," + proname.SelectedValue + "," + num.ToString(CultureInfo.InvariantCulture) + "," + price.ToString(CultureInfo.InvariantCulture) + ")");
                    }
                }
            }
        }

        #region 查询产品搜索
        /// <summary>
        /// Matching products are appended to proname without clearing it, so each search adds to
        /// the earlier results.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            string proql = "select * from DB_Shoppro where visible=1";
            if ((re.replace(this.keyname.Value)) != null)
            {
                proql += " and (proname like '%" + re.replace(this.keyname.Value) + "%' or procode like '%" + re.replace(this.keyname.Value) + "%')";
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(proql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    this.proname.Items.Add(new ListItem(row["proname"].ToString(), row["proid"].ToString()));
                }
            }
        }
        #endregion

        #region 页面加载调用的事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                // Response.End stops the page here, so nothing below runs for a visitor who is not
                // logged in.
                Response.End();
            }
            #region 提交修改按钮客户端判断
            ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            // This assignment replaces the previous one, so the client runs only
            // CheckSelect(true,'update') before posting back.
            ImageButton1.Attributes["onclick"] = "return CheckSelect(true,'update');";
            #endregion

            if (!Page.IsPostBack)
            {
                Bind();
                if (Request.QueryString["wid"] != null)
                {
                    upbind();
                }
            }
        }
        #endregion

        #region 显示修改的记录
        /// <summary>
        /// If wid does not parse, TryParse leaves it at 0 and that value is queried. The product is
        /// reached through the DB_Wholesale row's proid and added to proname.
        /// </summary>
        private void upbind()
        {
            long wid;
            long.TryParse(Request.QueryString["wid"], out wid);
            DataSet ds = SQLAccess.GreatDs("select * from DB_sale where wholesaleid=" + wid.ToString());
            DataList2.DataSource = ds;
            DataList2.DataBind();
            string SQLStatement = "select * from DB_Wholesale where wholesaleid=" + wid.ToString();
            DataTable dtt = new DataTable();
            dtt = SQLAccess.GreatDs(SQLStatement).Tables[0];
            if (dtt.Rows.Count > 0)
            {
                string SQLStatementve = "select * from DB_Shoppro where proid=" + dtt.Rows[0]["proid"].ToString();
                DataTable dtve = new DataTable();
                dtve = SQLAccess.GreatDs(SQLStatementve).Tables[0];
                if (dtve.Rows.Count > 0)
                {
                    proname.Items.Add(new ListItem(dtve.Rows[0]["proname"].ToString(), dtve.Rows[0]["proid"].ToString()));
                }
            }
        }
        #endregion
    }
}
