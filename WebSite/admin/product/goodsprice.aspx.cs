/*
 * Lets a logged-in admin filter visible products by category and brand, then set each product's
 * purchase price and percentage markups for the market price, the shop price and each member rank.
 * Page_Load fills the category tree and brand lists once. ImageButton2_Click queries the matching
 * products and builds an HTML grid into pronames, naming each input after product and rank ids.
 * ImageButton1_Click1 reads those same names back from the posted form, works out each price from
 * the purchase price and its percentage, and writes both to DB_Shoppro and DB_Memberprice. The two
 * handlers are linked only by that naming convention.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.product
{
    public partial class goodsprice : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the HTML grid built by ImageButton2_Click. It starts empty on every request, so
        /// the grid appears only in the response to that click.
        /// </summary>
        public string pronames = "";
        public string ps = "";
        /// <summary>
        /// Read once per page instance from info.info1 and shown in parentheses after every price
        /// header.
        /// </summary>
        public string yuan = info.info1("", "shophuobi");

        /// <summary>
        /// Adds visible brands of the current language in pinpaiorder, showing pinpainame and
        /// posting pinpaiid. It appends to the items already there, which is why it runs only on
        /// the first load.
        /// </summary>
        private void Bind() { 
            string sql="select * from DB_Pinpai where visible=1 and languages="+info.languages("")+" order by pinpaiorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    propinpai.Items.Add(new ListItem(row["pinpainame"].ToString(), row["pinpaiid"].ToString()));
                }
            }
        }


        /// <summary>
        /// 产品分类绑定
        /// </summary>
        private void Display(string parentid, string space)
        {
            string sql;
            DataTable Dt;
            // Each class is added before its children are loaded by recursion with "|-" prefixed,
            // so the list is depth-first and indented: roots show "|--a", their children "|-|--b",
            // grandchildren "|-|-|--c". Recursion stops at a class with no child rows.
            sql="Select * From DB_Productclass Where parentid =" + parentid + " and languages="+info.languages("")+" Order By classorder";
            Dt = new DataTable();
            Dt = SQLAccess.GreatDs(sql).Tables[0];
            if (Dt.Rows.Count > 0)
            {
                foreach (DataRow Dr in Dt.Rows)
                {
                    typeid.Items.Add(new ListItem(space + Dr["classname"].ToString(), Dr["classid"].ToString()??""));
                    Display(Dr["classid"].ToString(), "|-" + space);

                }

            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Without an admin session the whole window is sent to the login page, and
            // Response.End stops the request so no event handler runs.
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // The lists are filled only on the first request. On postback they come back from view
            // state, and filling them again would duplicate every item.
            if (!IsPostBack)
            {
                Display("0", "|--");
                Bind();
            }
           
        }

        protected void ImageButton1_Click1(object sender, ImageClickEventArgs e)
        {
            // All checkboxes share the name proname, so the posted value is the checked proid
            // values joined by commas. With none checked the field is absent.
            if (Request.Form["proname"] != null)
            {
                string proname;
                if (Request.Form["proname"] != null)
                {
                    proname = Request.Form["proname"];
                }
                else
                {
                    proname = "0";
                }
                if (proname != "0")
                {
                    string[] pronameid = proname.ToString().Split(',');
                    long proman;
                    long proman1;
                    long proprice3;
                    long proprice1;
                    for (int i = 0; i <= pronameid.Length - 1; i++)
                    {
                        // The purchase price must parse as a whole number. Each price is the
                        // purchase price plus that percentage of it: 200 with 10 gives 200 +
                        // 200*10/100 = 220, and 200 with -15 gives 170. Convert.ToInt64 rounds the
                        // float result to the nearest whole number, so 99 with 15 gives 113.85,
                        // stored as 114.
                        proman = Convert.ToInt64(Request.Form["proprice5_" + pronameid[i]]);
                        proprice3 = Convert.ToInt64(proman + proman * Convert.ToSingle(Request.Form["proprice3_" + pronameid[i]]) / 100);
                        proprice1 = Convert.ToInt64(proman + proman * Convert.ToSingle(Request.Form["proprice1_" + pronameid[i]]) / 100);
                        // The computed prices go to proprice3 and proprice1 and the entered
                        // percentages go to price1 and price2. The percentages are written with
                        // the invariant culture so the decimal separator is always a dot in the
                        // SQL text.
                        SQLAccess.DoSql("update DB_Shoppro set proprice5=" + proman + ", proprice1=" + proprice1 + ",proprice3=" + proprice3 + ",price1=" + Convert.ToSingle(Request.Form["proprice3_" + pronameid[i]]).ToString(CultureInfo.InvariantCulture) + ",price2=" + Convert.ToSingle(Request.Form["proprice1_" + pronameid[i]]).ToString(CultureInfo.InvariantCulture) + " where proid=" + Convert.ToInt64(pronameid[i]) + "");
                    }
                    // A second pass applies the same rule per member rank using the
                    // price{rankid}_{proid} field. It is an UPDATE, so a product with no
                    // DB_Memberprice row for a rank gets no member price.
                    string sql1 = "select * from DB_memberank order by rankid asc"; 
                    DataTable myDataTable = SQLAccess.GreatDs(sql1).Tables[0];
                    if (myDataTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in myDataTable.Rows)
                        {
                            for (int j = 0; j <= pronameid.Length - 1; j++)
                            {
                                proman = Convert.ToInt64(Request.Form["proprice5_" + pronameid[j]]);
                                proman1 = Convert.ToInt64(proman + proman * Convert.ToSingle(Request.Form["price" + row["rankid"].ToString() + "_" + pronameid[j]]) / 100);
                                SQLAccess.DoSql("update DB_Memberprice set price=" + proman1 + ",price1=" + Convert.ToSingle(Request.Form["price" + row["rankid"].ToString() + "_" + pronameid[j]]).ToString(CultureInfo.InvariantCulture) + " where productid=" + Convert.ToInt64(pronameid[j]) + " and rankid=" + row["rankid"].ToString() + "");
                            }
                        }
                    }
                    // On success the page is reloaded with a fresh GET, so the grid stays empty
                    // until products are listed again.
                    Response.Write("<script language=javascript>alert('修改成功！');window.location.href='goodsprice.aspx';</script>");
                    Response.End();
                }
                else
                {

                    Response.Write("<script language=javascript>alert('未选择产品！');window.history.go(-1);</script>");
                    Response.End();
                }
            }
            else
            {

                Response.Write("<script language=javascript>alert('请选择产品！');window.history.go(-1);</script>");
                Response.End();
            }
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            // Starts from visible products of the current language. A selected value of "0" in
            // either list adds no filter. Otherwise the category filter uses the id list from
            // re.returntype and the brand filter matches propinpai.
            string sql_str = "select * from DB_Shoppro where visible=1 and languages="+info.languages("")+" ";
 
            if (typeid.SelectedValue.ToString() != "0")
            {
                sql_str = sql_str + " and typeid in(" + re.returntype("0", typeid.SelectedValue.ToString(), info.languages("")) + ")";
            }
            if (propinpai.SelectedValue.ToString() != "0")
            {
                sql_str = sql_str + " and propinpai=" + propinpai.SelectedValue.ToString() + "";
            }
            DataTable myDataTable = new DataTable();
            myDataTable = SQLAccess.GreatDs(sql_str).Tables[0];
            if (myDataTable.Rows.Count > 0)
            {
                tables.Visible = true;
                int i = 0;
                pronames += "说明：价格修改是在进货价的基础上进行增加百分之几或减少百分之几，要减少的话请在数字前加-号(负号)。<br/>";
                pronames = pronames + "<table width=100% border='0' cellpadding='0' cellspacing='1'><tr bgcolor='#E2E7EB'><td width=5%></td><td class='title01'>商品名称</td><td class='title01' width=10%>进货价(" + this.yuan + ")</td><td class='title01' width=12%>市场价(" + this.yuan + ")</td><td class='title01' width=12%>本店价(" + this.yuan + ")</td>";
                // Header cells come from every row of DB_memberank, while body cells come from
                // each product's joined DB_Memberprice rows. The columns line up only when every
                // product has one row per rank, in the same order.
                string sql_memberrank = "Select * From DB_memberank";
                DataTable myDataTable1 = SQLAccess.GreatDs(sql_memberrank).Tables[0];
                if (myDataTable1.Rows.Count > 0)
                {
                    foreach (DataRow row1 in myDataTable1.Rows)
                    {
                        pronames = pronames + "<td class='title01' width=12%>" + row1["rank"].ToString() + "(" + this.yuan + ")</td>";
                    }
                }
                pronames += "</tr><tr>";

                foreach (DataRow row in myDataTable.Rows)
                {
                    // The checkbox value and every input name carry proid, plus rankid for member
                    // prices, matching the names ImageButton1_Click1 reads. Each text box starts
                    // with the stored percentage, and the span beside it shows the stored computed
                    // price.
                    pronames = pronames + "<td><input id='Checkbox" + i + "' name='proname' value='" + row["proid"].ToString() + "' type='checkbox' />";
                    pronames = pronames + "<td>" + row["proname"].ToString() + "</td>";
                    pronames = pronames + "<td><input id='proprice5_" + row["proid"].ToString() + "' name='proprice5_" + row["proid"].ToString() + "' value='" + row["proprice5"].ToString() + "' size=2 /></td>";
                    // pricenum is handed the purchase-price input, this percentage box and the
                    // span holding its computed price.
                    pronames = pronames + "<td><input id='proprice3_" + row["proid"].ToString() + "' onkeyup='pricenum(proprice5_" + row["proid"].ToString() + ",this,proprice3value_" + row["proid"].ToString() + ")' name='proprice3_" + row["proid"].ToString() + "' value='" + row["price1"].ToString() + "' size=1 />% <font color=#666666>(<span id=proprice3value_" + row["proid"].ToString() + ">" + row["proprice3"].ToString() + "</span>)</font></td>";
                    pronames = pronames + "<td><input id='proprice1_" + row["proid"].ToString() + "' onkeyup='pricenum(proprice5_" + row["proid"].ToString() + ",this,proprice1value_" + row["proid"].ToString() + ")' name='proprice1_" + row["proid"].ToString() + "' value='" + row["price2"].ToString() + "' size=1 />% <font color=#666666>(<span id=proprice1value_" + row["proid"].ToString() + ">" + row["proprice1"].ToString() + "</span>)</font></td>";
                    DataTable myDataTable2 = SQLAccess.GreatDs("select DB_Memberprice.price,DB_Memberprice.price1,DB_memberank.* from DB_Memberprice,DB_memberank where DB_memberank.rankid=DB_Memberprice.rankid and  productid=" + row["proid"] + "").Tables[0];
                    if (myDataTable2.Rows.Count > 0)
                    {
                        foreach (DataRow row2 in myDataTable2.Rows)
                        {
                            pronames = pronames + "<td><input id='price" + row2["rankid"].ToString() + "_" + row["proid"].ToString() + "' name='price" + row2["rankid"].ToString() + "_" + row["proid"].ToString() + "' onkeyup='pricenum(proprice5_" + row["proid"].ToString() + ",this,pricevalue" + row2["rankid"].ToString() + "_" + row["proid"].ToString() + ")' value='" + row2["price1"].ToString() + "' size=1 />% <font color=#666666>(<span id=pricevalue" + row2["rankid"].ToString() + "_" + row["proid"].ToString() + ">" + row2["price"].ToString() + "</span>)</font></td>";
                        }
                    }

                    
                    // i is used only to number the checkbox ids.
                    i = i + 1;
                    pronames += "</tr>";
                }
                pronames += "</table>";
            }
        }
    }
}
