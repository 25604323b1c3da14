/*
 * Batch editor for the products named in the comma-separated pid query value. Bind renders, as
 * HTML inside Labelcontent, a header with one column per member rank and then a set of inputs per
 * product for purchase price, shop price, member prices, points, stock and brand, naming each
 * input after its field and product id. ImageButton1_Click reads those names back from
 * Request.Form and writes them to DB_Shoppro and DB_memberprice, so the names built in Bind and in
 * the handler must stay in step.
 */
namespace WebSite.admin.product
{
	using System;
	using System.Data;
	using System.Globalization;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
    using Gift;

	public partial class goods_batch_select_add : System.Web.UI.Page
	{
		
		#region WebControl Fields
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label Labelcontent;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		#endregion		

		#region 代码
        /// <summary>
        /// Keeps only the comma-separated parts that parse as int and rewrites them in invariant
        /// form, e.g. "12, 7,x" gives "12,7"; with nothing valid it returns "0" so the IN list is
        /// never empty.
        /// </summary>
        private static string ToIdList(string value)
        {
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            foreach (string part in value.Split(','))
            {
                int id;
                if (int.TryParse(part, out id))
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
            }
            return ids.Count > 0 ? string.Join(",", ids.ToArray()) : "0";
        }

        /// <summary>
        /// Turns a posted value into a SQL numeric literal: null or blank gives "0", "1,234.50"
        /// gives "1234.50". Text that is not a number throws FormatException, which ends the click
        /// handler with the earlier products already updated.
        /// </summary>
        private static string SqlNumber(string value)
        {
            if (value == null || value.Trim().Length == 0)
                return "0";
            return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private void Bind()
        {
            Labelcontent.Text = "<table width='98%' border='0' cellpadding='0' cellspacing='1'><tr bgcolor='#E2E7EB'><td align='left' class='title01' height='25'>商品名称</td><td align='left' class='title01'>进货价</td><td align='left' class='title01'>本店价格</td>";
            // Each DB_memberank row adds one header column, headed by its rank value.
            string sql = "Select * From DB_memberank";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Labelcontent.Text = Labelcontent.Text + "<td align='left' class='title01'>" + dr["rank"].ToString() + "</td>";
                }
            }
            Labelcontent.Text = Labelcontent.Text + "<td align='left' class='title01'>积分购买</td><td align='left' class='title01'>赠送积分</td><td align='left' class='title01'>库存</td><td align='left' class='title01'>品牌</td></tr>";
            if (Request.QueryString["pid"] != null)
            {
                string selectsql = "Select * From DB_shoppro Where proid in (" + ToIdList(Request.QueryString["pid"]) + ")";
                DataTable dt1 = new DataTable();
                dt1 = SQLAccess.GreatDs(selectsql).Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    Labelcontent.Text = Labelcontent.Text + "<tr>";
                    foreach (DataRow dr in dt1.Rows)
                    {
                        Labelcontent.Text = Labelcontent.Text + "<td>" + dr["proname"].ToString() + "</td>";
                        // Inputs are named field_proid, e.g. proprice5_12 for product 12;
                        // ImageButton1_Click builds the same keys to read the values back.
                        Labelcontent.Text = Labelcontent.Text + "<td><input id='proprice5_" + dr["proid"].ToString() + "' value='" + dr["proprice5"].ToString() + "' name='proprice5_" + dr["proid"].ToString() + "' runat='server' size='2' /></td>";
                        Labelcontent.Text = Labelcontent.Text + "<td><input id='proprice1_" + dr["proid"].ToString() + "' value='" + dr["proprice1"].ToString() + "' name='proprice1_" + dr["proid"].ToString() + "' runat='server' size='2' /></td>";
                        // Member price inputs come one per DB_memberprice row of the product and
                        // are named proprice2_proid_rankid, so only ranks that already have a
                        // price row get an input.
                        sql = "Select * From DB_memberprice where productid=" + dr["proid"].ToString();
                        DataTable dt2 = new DataTable();
                        dt2 = SQLAccess.GreatDs(sql).Tables[0];
                        if (dt2.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dt2.Rows)
                            {
                                Labelcontent.Text = Labelcontent.Text + "<td><input id='proprice2_" + dr["proid"].ToString() + "_" + dr1["rankid"].ToString() + "' value='" + dr1["price"].ToString() + "' name='proprice2_" + dr["proid"].ToString() + "_" + dr1["rankid"].ToString() + "' runat='server' size='2' /></td>";
                            }
                        }
                        Labelcontent.Text = Labelcontent.Text + "<td><input id='proscore2_" + dr["proid"].ToString() + "' value='" + dr["proscore2"].ToString() + "' name='proscore2_" + dr["proid"].ToString() + "' runat='server' size='2' /></td>";
                        Labelcontent.Text = Labelcontent.Text + "<td><input id='proscore1_" + dr["proid"].ToString() + "' value='" + dr["proscore1"].ToString() + "' name='proscore1_" + dr["proid"].ToString() + "' runat='server' size='2' /></td>";
                        Labelcontent.Text = Labelcontent.Text + "<td><input id='proku1_" + dr["proid"].ToString() + "' value='" + dr["proku1"].ToString() + "' name='proku1_" + dr["proid"].ToString() + "' runat='server' size='2' /></td>";
                        Labelcontent.Text = Labelcontent.Text + "<td><select name='propinpai_" + dr["proid"].ToString() + "' id='propinpai_" + dr["proid"].ToString() + "' runat='server'><option value='0'>请选择</option>";
                        // The brand list is queried again for each product; option 0 stands for no
                        // brand chosen, and the brand equal to the product's propinpai is marked
                        // selected.
                        string pinpaisql = "Select * From DB_pinpai where visible=1";
                        DataTable dtpinpai = new DataTable();
                        dtpinpai = SQLAccess.GreatDs(pinpaisql).Tables[0];
                        if (dtpinpai.Rows.Count > 0)
                        {
                            foreach (DataRow drpinpai in dtpinpai.Rows)
                            {
                                if (dr["propinpai"].ToString() == drpinpai["pinpaiid"].ToString())
                                {
                                    Labelcontent.Text = Labelcontent.Text + "<option value='" + drpinpai["pinpaiid"].ToString() + "' selected>" + drpinpai["pinpainame"].ToString() + "</option>";
                                }
                                else
                                {
                                    Labelcontent.Text = Labelcontent.Text + "<option value='" + drpinpai["pinpaiid"].ToString() + "'>" + drpinpai["pinpainame"].ToString() + "</option>";
                                }
                            }
                        }
                        Labelcontent.Text = Labelcontent.Text + "</select></td></tr>";
                    }
                }
            }
            Labelcontent.Text = Labelcontent.Text + "</table>";
        }
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Without pid the click does nothing and no message is shown.
            if (Request.QueryString["pid"] != null)
            {
                string[] proid;
                proid = Request.QueryString["pid"].ToString().Split(',');
                for (int i = 0; i < proid.Length; i++)
                {
                    int iProId;
                    // Skips empty parts, "0" and anything not an int, so "5,0,x" updates only
                    // product 5.
                    if (proid[i].ToString() != "0" && proid[i].ToString() != "" && int.TryParse(proid[i], out iProId))
                    {
                        // Form keys use the raw query-string part, so they match the names Bind
                        // rendered only when it is written as the stored proid ("5", not "05"); an
                        // unmatched key reads null, SqlNumber turns it into 0, and 0 is written.
                        SQLAccess.DoSql("update DB_Shoppro set proprice5=" + SqlNumber(Request.Form["proprice5_" + proid[i]]) + ",proprice1=" + SqlNumber(Request.Form["proprice1_" + proid[i]]) + ",proscore1=" + SqlNumber(Request.Form["proscore1_" + proid[i]]) + ",proscore2=" + SqlNumber(Request.Form["proscore2_" + proid[i]]) + ",proku1=" + SqlNumber(Request.Form["proku1_" + proid[i]]) + ",propinpai=" + SqlNumber(Request.Form["propinpai_" + proid[i]]) + " where proid=" + iProId);
                        string selectsql = "Select * From DB_memberprice where productid=" + iProId;
                        DataTable dt1 = new DataTable();
                        dt1 = SQLAccess.GreatDs(selectsql).Tables[0];
                        if (dt1.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dt1.Rows)
                            {
                                // Only existing DB_memberprice rows are updated; no row is
                                // inserted for a rank that has none.
                                SQLAccess.DoSql("update DB_memberprice set [price]=" + SqlNumber(Request.Form["proprice2_" + proid[i] + "_" + dr1["rankid"].ToString()]) + " where rankid=" + dr1["rankid"].ToString() + " and productid=" + iProId);
                            }
                        }
                    }
                }
                // The alert confirms the update and sends the browser back to
                // goods_batch_select.aspx; Response.End stops the page from rendering after the
                // script.
                Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='goods_batch_select.aspx';</script>");
                Response.End();
            }
        }
		#endregion

		/// <summary>
		/// This class derives from Page, not BaseAdmin, so the session check is done here; Bind
		/// runs only on the first request, and postbacks take their values from Request.Form.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                Bind();
            }
		}
	}
}
