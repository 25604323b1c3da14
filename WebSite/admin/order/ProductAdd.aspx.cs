/*
 * Adds products to an existing order's cart while keeping their total within a remaining balance.
 * The balance first comes from the "remanants" query string and, after a successful add, is kept
 * in ViewState, so each add on the same page spends from what the previous one left. The grid
 * lists every DB_Shoppro product. The "add" row command reads the price and quantity from the
 * clicked row, checks the balance, stores a tbCar row for the query string's orderCode through
 * Car.Add, and reloads the opener window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Model;
using Gift.DAL;

namespace WebSite.admin.order
{
    public partial class ProductAdd : System.Web.UI.Page
    {
        /// <summary>
        /// 余额
        /// </summary>
        protected decimal RemanantsAmount
        {
            // ViewState holds nothing until the setter runs, so the first read parses the query
            // string; a missing or malformed "remanants" throws here.
            get
            {
                if (this.ViewState["remamantsAmount"] == null)
                {
                    return decimal.Parse(Request.QueryString["remanants"]);
                }
                else
                {
                    return (decimal)this.ViewState["remamantsAmount"];
                }
            }
            set
            {
                this.ViewState["remamantsAmount"] = value;
            }
        }

        /// <summary>
        /// Returns null when orderCode is absent, and that value is copied into each cart row
        /// unchanged.
        /// </summary>
        private string OrderCode
        {
            get { return Request.QueryString["orderCode"]; }
        }

        private int ProfessionTypeId
        {
            get
            {
                return int.Parse(Request.QueryString["typeId"]);
            }
        }

        /// <summary>
        /// A new page instance is built for every request, so every postback uses a new Car.
        /// </summary>
        private readonly Car theCar = new Car();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindProductList();
            }
        }
        /// <summary>
        /// 绑定商品列表
        /// </summary>
        private void BindProductList()
        {
            // Lists all products with no filter; the row template is expected to supply lblAmount,
            // txtNum and a HyperLink in the first cell.
            DataTable dt = SQLAccess.GreatDs("select proid,proname,proprice1,proprice3,propic2  from DB_Shoppro").Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "add")
            {
                decimal subAmount = new decimal(0);
                // CommandArgument is taken as the grid row index and parsed again for each control
                // lookup below.
                Label amountProduct = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lblAmount") as Label;
                TextBox txtNum = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("txtNum") as TextBox;
                // Example: balance 100, price 30, quantity 3 gives 10, so the add goes ahead;
                // quantity 4 gives -20 and is rejected. A quantity that is not a number throws
                // instead.
                subAmount = RemanantsAmount - decimal.Parse(amountProduct.Text) * int.Parse(txtNum.Text);
                if (subAmount >= 0)
                {
                    tbCar theCar1 = new tbCar();
                    theCar1.OrderCode = OrderCode;
                    theCar1.ProdNumber = int.Parse(txtNum.Text);
                    theCar1.ProdPrice = decimal.Parse(amountProduct.Text);
                    // The product id is parsed from the text of the first control in cell 0, which
                    // must be a HyperLink whose text is the id.
                    theCar1.ProductId = int.Parse(((HyperLink)GridView1.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Controls[0]).Text);
                    theCar1.UpdateDate = System.DateTime.Now;
                    theCar.Add(theCar1);

                    // From this point the query string balance is no longer read; later adds start
                    // from this reduced value.
                    RemanantsAmount = subAmount;
                    // The opener is reloaded so its page shows the new cart line, while this
                    // window stays open for more adds.
                    Response.Write("<script  language='javascript'>alert('添加成功！');window.opener.location.reload(); </script>");
                }
                else
                {
                    Response.Write("<script  language='javascript'>alert('余额不够，请选择其它商品！');</script>");
                }
            }
        }
    }

}
