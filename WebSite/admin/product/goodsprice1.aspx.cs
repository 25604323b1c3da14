/*
 * Changes prices in bulk by a percentage. Page_Load fills the member rank choices and the category
 * tree. The click selects the visible products, optionally restricted to the chosen category
 * through re.returntype, and issues one UPDATE per product. Rank "-1" targets proprice3, rank "0"
 * targets proprice1, and any other rank targets that rank's DB_Memberprice row. selectList2 "0"
 * raises the price and any other value lowers it by the percent in price.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Utile;
using CustomList;

namespace WebSite.admin.product
{
    public class goodsprice1 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList typeid;
        protected RadioButtonList selectList1;
        protected RadioButtonList selectList2;
        protected TextBox price;
        protected ImageButton ImageButton1;

        /// <summary>
        /// Returns canonical integer text, or "0" for text that does not parse, before it is placed
        /// in SQL.
        /// </summary>
        private static string ToId(string value)
        {
            int id;
            return int.TryParse(value, out id) ? id.ToString() : "0";
        }

        /// <summary>
        /// Appends the ranks from DB_memberank in rankid order as the choices for selectList1.
        /// </summary>
        private void Bind()
        {
            string str = "select * from DB_memberank order by rankid asc";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(str).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    selectList1.Items.Add(new ListItem(dr["rank"].ToString(), dr["rankid"].ToString()));
                }
            }
        }

        /// <summary>
        /// Recursive category listing that puts each class before its children with a prefix
        /// widened per depth; one query runs per node.
        /// </summary>
        private void Display(string parentid, string space)
        {
            string s = "Select * From DB_Productclass Where parentid =" + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(s).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString() + ""));
                    Display(dr["classid"].ToString(), "|-" + space);
                }
            }
        }
        protected void ImageButton1_Click1(object sender, ImageClickEventArgs e)
        {
            string rankid = re.replace(selectList1.SelectedValue.ToString());
            string Rxz = re.replace(selectList2.SelectedValue.ToString());
            string str = "select * from DB_Shoppro where visible=1";
            if (typeid.SelectedValue.ToString() != "0")
            {
                // The text from re.returntype is placed inside an IN list, so the filter covers
                // every typeid it returns for the chosen class.
                str += " and typeid in(" + re.returntype("0", ToId(typeid.SelectedValue.ToString()), info.languages("")) + ")";
            }
            DataTable dt = SQLAccess.GreatDs(str).Tables[0];
            // When no product matches, no update runs and no alert is shown.
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // "-1" and "0" pick columns in DB_Shoppro itself; every other value is taken
                    // as a rankid in DB_Memberprice.
                    if (rankid.ToString() == "-1")
                    {
                        if (Rxz.ToString() == "0")
                        {
                            // Raises by a percent: with price 10 and proprice3 200, the result is
                            // 200 + 200*10/100 = 220; the lowering branch gives 180.
                            // Convert.ToSingle throws FormatException on non-numeric text, and it
                            // parses again for each product.
                            str = "update DB_Shoppro set proprice3=proprice3+(proprice3*(" + System.Convert.ToSingle(price.Text) + ")/100) where proid=" + dr["proid"].ToString() + "";
                        }
                        else
                        {
                            str = "update DB_Shoppro set proprice3=proprice3-(proprice3*(" + System.Convert.ToSingle(price.Text) + ")/100) where proid=" + dr["proid"].ToString() + "";
                        }
                    }
                    else if (rankid.ToString() == "0")
                    {
                        if (Rxz.ToString() == "0")
                        {
                            str = "update DB_Shoppro set proprice1=proprice1+(proprice1*(" + System.Convert.ToSingle(price.Text) + ")/100) where proid=" + dr["proid"].ToString() + "";
                        }
                        else
                        {
                            str = "update DB_Shoppro set proprice1=proprice1-(proprice1*(" + System.Convert.ToSingle(price.Text) + ")/100) where proid=" + dr["proid"].ToString() + "";
                        }
                    }
                    else
                    {
                        if (Rxz.ToString() == "0")
                        {
                            // Products with no DB_Memberprice row for this rank match zero rows
                            // and are left unchanged.
                            str = "update DB_Memberprice set price=price+(price*(" + System.Convert.ToSingle(price.Text) + ")/100) where productid=" + dr["proid"].ToString() + " and rankid=" + ToId(rankid.ToString()) + "";
                        }
                        else
                        {
                            str = "update DB_Memberprice set price=price-(price*(" + System.Convert.ToSingle(price.Text) + ")/100) where productid=" + dr["proid"].ToString() + " and rankid=" + ToId(rankid.ToString()) + "";
                        }
                    }
                    SQLAccess.DoSql(str);
                }
                // After every product is updated, the alert confirms and the browser goes back to
                // goodsprice.aspx; Response.End stops the page.
                Response.Write("<script language=javascript>alert('修改成功');location.href='goodsprice.aspx';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session the top window is sent to the login page, and Response.End
            // ends the request.
            if (Session["Adminlogin"] == null)//登陆验证
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            // The browser runs CheckFrm() first and submits only when it returns true.
            ImageButton1.Attributes["onclick"] = "return CheckFrm()";
            if (!IsPostBack)
            {
                Bind();
                Display("0", "|--");
            }
        }
    }
}
