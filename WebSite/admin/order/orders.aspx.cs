/*
 * Shows one order to an administrator and lets them change it, chosen by the numeric "oid"
 * query-string value. On the first request, Page_Load calls Bind to fill the labels, address
 * fields and cart-row HTML from DB_order and related tables. It then fills and preselects the
 * complaint controls. The "flag" query value decides which operation table is visible and whether
 * the delivery fields can be edited. Each button handler re-reads the order by "oid", writes
 * through SQLAccess or the complaint DAL classes, and reports back with a script alert, a
 * redirect, or both.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.DAL;
using Gift.Model;

namespace WebSite.admin.order
{
    public class orders : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ImageButton ImageButton1;
        protected ImageButton ImageButton2;
        protected Label ordercode;
        protected Label states;
        protected Label memberid;
        protected Label ordertime;
        protected Label pay;
        protected Label lblCardCode;
        protected Label orderno;
        protected TextBox txtCname;
        protected TextBox txtSendTime;
        protected TextBox txtAddress;
        protected TextBox txtTel;
        protected TextBox txtPhone;
        protected Button btnUpdateAddress;
        protected HtmlTable tbOperate;
        protected HtmlSelect states1;
        protected TextBox contents;
        protected Button Button1;
        protected HtmlTable tblCompain;
        protected DropDownList ddlCompainType;
        protected TextBox txtCompain;
        protected Button btnCompain;
        protected TextBox txtProcess;
        protected Button btnProcess;

        /// <summary>
        /// These string fields start as "0" and are overwritten by Bind. The cart sum and the price
        /// adjustments feed the total computed at the end of Bind.
        /// </summary>
        public string sumprice = "0";
        public string payprice = "0";
        public string shiprice = "0";
        public string scoreprice = "0";
        public string cardprice = "0";

        public string totalprice = "0";
        /// <summary>
        /// Accumulates one HTML table row per cart line during Bind. The text values in it are
        /// HTML-encoded.
        /// </summary>
        public string carmsg = "";
        #region 绑定订单

        /// <summary>
        /// Does nothing when no order row matches. int.Parse rejects a non-numeric "oid" before any
        /// query runs, so only an integer reaches the SQL text.
        /// </summary>
        private void Bind()
        {
            string sql = "select orderid, ordercode, memberid, (select memberlogin from DB_Member where memberid=DB_order.memberid) as memberlogin, pay, ship, cname, tel, phone, post, address, email, [content], cname1, tel1, phone1, post1, address1, email1, content1, states,  ordertime, paytime, shiptime, languages, totalprice, cardprice, scoreprice, orderscore, cardid, scoretype, SendCompany, SendCode, convert(varchar(10),senddate,111) as senddate, senddate1   from DB_order where orderid=" + int.Parse(Request.QueryString["oid"]).ToString();
            DataTable dtorder = new DataTable();
            // Only the first table of the returned set is used. Later steps all read row 0 of it.
            dtorder = (SQLAccess.GreatDs(sql)).Tables[0];

            if (dtorder.Rows.Count > 0)
            {
                ordercode.Text = dtorder.Rows[0]["ordercode"].ToString();

                // A non-empty, non-"0" memberid marks a member-balance payment. Any other order is
                // treated as paid by cards linked through tbOrderAccount.
                if (!string.IsNullOrEmpty(dtorder.Rows[0]["memberid"].ToString()) && dtorder.Rows[0]["memberid"].ToString() != "0")
                {
                    lblCardCode.Text = "会员名(" + dtorder.Rows[0]["memberlogin"] + ")通过卡内余额支付";
                }
                else
                {
                    DataTable dtCard = (SQLAccess.GreatDs("select c.* from DB_Order o join tbOrderAccount oa  on o.OrderCode = oa.OrderCode  join DB_Card c on oa.cardid = c.cardid  where o.ordercode='"+ordercode.Text.Replace("'", "''")+"'")).Tables[0];


                    // Counts the cards so that a line break follows every fifth code. For example,
                    // six cards give "c1|c2|c3|c4|c5|\nc6|".
                    int num = 0;
                    foreach (DataRow row in dtCard.Rows)
                    {
                        
                        num++;
                        if (num % 5 == 0)
                        {
                            lblCardCode.Text += row["cardcode"].ToString() + "|\n";
                        }
                        else
                        {
                            lblCardCode.Text += row["cardcode"].ToString() + "|";
                        }
                      
                    }
                  
                }
                // The label named memberid receives the encoded cname column, not the member id.
                memberid.Text = HttpUtility.HtmlEncode(dtorder.Rows[0]["cname"].ToString());
                this.states1.Value = dtorder.Rows[0]["states"].ToString();
                this.contents.Text = dtorder.Rows[0]["content1"].ToString();
                // The order's pay column is placed inside an IN list, so it is expected to hold
                // one payid or a comma-separated list of them.
                string psql = "select * from DB_Pay where payid in (" + dtorder.Rows[0]["pay"].ToString() + ")";
                DataTable dtPay = new DataTable();
                dtPay = SQLAccess.GreatDs(psql).Tables[0];
                this.pay.Text = "";
                foreach (DataRow row in dtPay.Rows)
                {
                    // Joins the pay names with ";" and adds no separator before the first one. Two
                    // rows "A" and "B" give "A;B".
                    this.pay.Text = this.pay.Text != "" ? this.pay.Text + ";" + row["payname"].ToString() : row["payname"].ToString();
                }
                //订单总额

                this.payprice = "0";
                // When scoreprice is "0", the field keeps its initial "0", so the total is
                // unaffected.
                if (dtorder.Rows[0]["scoreprice"].ToString() != "0")
                {
                    this.scoreprice = dtorder.Rows[0]["scoreprice"].ToString();


                }
                else
                {
                }
                // cardprice is taken here only when a card is linked and the matching DB_Card row
                // exists. The unconditional assignment further down replaces it anyway.
                if (dtorder.Rows[0]["cardid"].ToString() != "0" && dtorder.Rows[0]["cardprice"].ToString() != "0")
                {
                    DataTable dtcard = (SQLAccess.GreatDs("select cardcode from DB_Card where cardid=" + dtorder.Rows[0]["cardid"].ToString())).Tables[0];
                    if (dtcard.Rows.Count > 0)
                    {
                        cardprice = dtorder.Rows[0]["cardprice"].ToString();
                    }
                    else
                    {
                    }
                }

                //送货方式
                string sql1 = "select * from DB_Shipping where shippingid=" + dtorder.Rows[0]["ship"].ToString();
                // Shipping cost comes from the shipping row named by the order's ship id. If no
                // row matches, shiprice stays "0".
                DataTable dtship = new DataTable();
                dtship = SQLAccess.GreatDs(sql1).Tables[0];
                if (dtship.Rows.Count > 0)
                {
                    shiprice = dtship.Rows[0]["shippingpay"].ToString();

                }
                orderno.Text = HttpUtility.HtmlEncode(dtorder.Rows[0]["content"].ToString());
                // Delivery fields become editable only for a status-"0" order opened with flag=1.
                // Every other combination locks them and disables the update button.
                if (dtorder.Rows[0]["states"].ToString() == "0")
                {
                    states.Text = "新订单";
                    //如果是处理订单页面过来的

                    if (Request.QueryString["flag"] == "1")
                    {
                        txtAddress.ReadOnly = false;
                        txtCname.ReadOnly = false;
                        txtPhone.ReadOnly = false;
                        txtSendTime.ReadOnly = false;
                        txtTel.ReadOnly = false;
                        btnUpdateAddress.Enabled = true;
                    }
                    else
                    {
                        txtAddress.ReadOnly = true;
                        txtCname.ReadOnly = true;
                        txtPhone.ReadOnly = true;
                        txtSendTime.ReadOnly = true;
                        txtTel.ReadOnly = true;
                        btnUpdateAddress.Enabled = false;
                    }
                }
                else
                {
                    txtAddress.ReadOnly = true;
                    txtCname.ReadOnly = true;
                    txtPhone.ReadOnly = true;
                    txtSendTime.ReadOnly = true;
                    txtTel.ReadOnly = true;
                    btnUpdateAddress.Enabled = false;
                }

                // Maps status codes to display labels. A code outside 0, 1, 2, 3 and 5 leaves the
                // label as it was before.
                if (dtorder.Rows[0]["states"].ToString() == "0")

                    states.Text = "新订单";
                else if (dtorder.Rows[0]["states"].ToString() == "1")

                    states.Text = "备货中";
                else if (dtorder.Rows[0]["states"].ToString() == "2")

                    states.Text = "已发货";

                else if (dtorder.Rows[0]["states"].ToString() == "3")

                    states.Text = "已完成";
                else if (dtorder.Rows[0]["states"].ToString() == "5")
                    states.Text = "已取消";

                ordertime.Text = dtorder.Rows[0]["ordertime"].ToString();
                txtCname.Text = dtorder.Rows[0]["cname1"].ToString();
                txtAddress.Text = dtorder.Rows[0]["address1"].ToString();
                txtTel.Text = dtorder.Rows[0]["tel1"].ToString();
                // sendDate holds the yyyy/mm/dd text produced by convert style 111 in the query,
                // so the box shows a date with no time part.
                txtSendTime.Text = dtorder.Rows[0]["sendDate"].ToString();
                txtPhone.Text = dtorder.Rows[0]["phone1"].ToString();

                // The total therefore always subtracts the order's own cardprice column.
                cardprice = dtorder.Rows[0]["cardprice"].ToString();

                // Only cart rows with flag=1 for this order are listed, joined to their product
                // rows.
                DataTable dtcar = (SQLAccess.GreatDs(@"select sum(DB_Car.pronum) as pronum,DB_Car.price,sum(DB_Car.sumprice ) as sumprice,DB_Car.contents,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.propic2,DB_Shoppro.proid    from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid  where DB_Car.flag=1 and DB_Car.orderid=" + dtorder.Rows[0]["orderid"].ToString() + " group by DB_Car.pronum,DB_Car.price,DB_Car.sumprice,DB_Car.contents,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.propic2,DB_Shoppro.proid ")).Tables[0];

                if (dtcar.Rows.Count > 0)
                {
                    foreach (DataRow row in dtcar.Rows)
                    {
                        // Adds each line's sum in float and reformats it to two decimals. For
                        // example, "0" plus 12.5 gives "12.50", and a further 7.5 gives "20.00".
                        this.sumprice = string.Format("{0:f}", Convert.ToSingle(this.sumprice) + Convert.ToSingle(row["sumprice"]));
                        carmsg = carmsg + "<tr bgcolor='#ffffff'>";
                        carmsg = carmsg + "<td width='25%' align='center'><a href='/cn/products_details.aspx?tid=" + HttpUtility.HtmlEncode(row["typeid"].ToString()) + "&pid=" + HttpUtility.HtmlEncode(row["proid"].ToString()) + "' target=_blank><img src='/uploadfile/product/" + HttpUtility.HtmlEncode(row["propic2"].ToString()) + "' align='middle' border='0' /></a></td> ";
                        carmsg = carmsg + "<td><font style='FONT-WEIGHT: bold' color='#339900'>" + HttpUtility.HtmlEncode(row["proname"].ToString()) + "</font>&nbsp;<br/>" + HttpUtility.HtmlEncode(row["contents"].ToString()) + "</td>";
                        carmsg = carmsg + "<td width='20%' align='middle'>" + String.Format("{0:f}", row["price"]) + " 元</td>";
                        carmsg = carmsg + "<td width='10%' align='middle'>" + row["pronum"].ToString() + "</td>";
                        carmsg = carmsg + "<td width='20%' align='middle'>" + String.Format("{0:f}", row["sumprice"]) + "元</td>";
                        carmsg += "</tr>";
                    }
                }


                // total = goods + payprice + shipping − card − score. payprice was reset to "0"
                // above. For example, 100.00 + 0 + 10 − 30 − 5 gives "75.00".
                this.totalprice = string.Format("{0:f}", Convert.ToSingle(this.sumprice) + Convert.ToSingle(payprice) + Convert.ToSingle(shiprice) - Convert.ToSingle(cardprice) - Convert.ToSingle(scoreprice));

            }

        }
        #endregion

        #region "操作订单"
        /// <summary>
        /// Saves the chosen status and note. For a status of 1 or 2, it first credits points when
        /// the order's scoretype is still 0.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.states1.Value.ToString() == "1" || this.states1.Value.ToString() == "2")
            {
                // Re-reads the score columns from the database rather than using page fields,
                // since this runs on a postback where Bind has not run.
                DataTable dt = SQLAccess.GreatDs("select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + int.Parse(Request.QueryString["oid"])).Tables[0];
                if (dt.Rows.Count > 0 && dt.Rows[0]["scoretype"].ToString() == "0")
                {
                    // Column 0 is memberid. With orderscore 50 and scoreprice 10, score1 rises by
                    // 40, score2 falls by 10 and score3 rises by 50.
                    SQLAccess.DoSql("Update DB_Member set score1=score1+" + (Convert.ToInt32(dt.Rows[0]["orderscore"]) - Convert.ToInt32(dt.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(dt.Rows[0]["scoreprice"]) + ",score3=score3+" + Convert.ToInt32(dt.Rows[0]["orderscore"]) + " where memberid=" + dt.Rows[0][0].ToString() + "");
                    // Logs the award in DB_Score with the current server time as text and
                    // scoretype 0.
                    SQLAccess.DoSql("insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + dt.Rows[0][0].ToString() + ",'订单赠积分：" + dt.Rows[0]["ordercode"].ToString().Replace("'", "''") + "','+" + dt.Rows[0]["orderscore"] + "','赠积分：" + dt.Rows[0]["orderscore"] + "','" + System.DateTime.Now + "',0)");
                }
            }
            // Setting scoretype=1 here means a later change to status 1 or 2 finds scoretype not 0
            // and awards no points again. This runs for every status, including ones that awarded
            // nothing.
            SQLAccess.DoSql("update DB_Order set states=" + int.Parse(states1.Value) + ",content1='" + re.replace(this.contents.Text) + "',scoretype=1 where orderid=" + int.Parse(Request.QueryString["oid"]));
            Response.Write("<script language=javascript>alert('操作成功!');window.location.href='orderprocess.aspx';</script>");
            // Ends the response so that no page markup follows the alert-and-redirect script.
            Response.End();
        }

        #endregion

        #region "选取订单"
        /// <summary>
        /// Moves to the order with the largest orderid below the current one. When none exists, it
        /// reloads the same order.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

            string sql = "select * from DB_order where orderid<" + int.Parse(Request.QueryString["oid"]) + " order by orderid desc";
            DataTable dtorder = new DataTable();
            dtorder = (SQLAccess.GreatDs(sql)).Tables[0];
            if (dtorder.Rows.Count > 0)
            {
                Response.Redirect("orders.aspx?oid=" + dtorder.Rows[0]["orderid"].ToString());
                // Response.Redirect ends the response by default, so this line is only reached if
                // that behaviour is changed.
                Response.End();
            }
            else
            {
                Response.Redirect("orders.aspx?oid=" + Request.QueryString["oid"]);
                Response.End();
            }
        }

        /// <summary>
        /// Mirrors the previous-order handler, taking the smallest orderid above the current one
        /// instead.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            string sql = "select * from DB_order where orderid>" + int.Parse(Request.QueryString["oid"]) + " order by orderid asc";
            DataTable dtorder = new DataTable();
            dtorder = (SQLAccess.GreatDs(sql)).Tables[0];
            if (dtorder.Rows.Count > 0)
            {
                Response.Redirect("orders.aspx?oid=" + dtorder.Rows[0]["orderid"].ToString());
                Response.End();
            }

            else
            {
                Response.Redirect("orders.aspx?oid=" + Request.QueryString["oid"]);
                Response.End();
            }

        }

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Data is bound only on the first GET. Postbacks keep control values from view state,
            // so the button handlers read what the user edited.
            if (!IsPostBack)
            {
                if (Request.QueryString["oid"] != "")
                {
                    Bind();
                   
                    // Must run before BindCompain, which selects an item in the list this method
                    // fills.
                    BindCompainTypeList();
                    BindCompain();

                    // flag=1 shows the status-operation table and flag=2 shows the complaint
                    // table. Any other value hides both.
                    if (Request.QueryString["flag"] == "1")
                    {
                        tbOperate.Visible = true;
                        tblCompain.Visible = false;
                    }else if(Request.QueryString["flag"] == "2")
                    {
                        tbOperate.Visible = false;
                        tblCompain.Visible = true;
                    }else
                    {
                        tbOperate.Visible = false; 
                        tblCompain.Visible = false;
                    }

                   
                }
            }
        }

        #region Add Compain
        /// <summary>
        /// DAL instances created once per page object and shared by the complaint methods below.
        /// </summary>
        private readonly DALOrderCompain theOrderCompain = new DALOrderCompain();
        private readonly DALCompain theCompain = new DALCompain();


        /// <summary>
        /// Fills the complaint-type list from every DAL row and puts a prompt item with value "0"
        /// at index 0. It then preselects the saved type and text for this order, if any.
        /// </summary>
        private void BindCompainTypeList()
        {
            DataSet ds = theCompain.GetList("");
            dbOrder order;
            tbOrderCompain orderCompain;

            if (ds != null && ds.Tables.Count > 0)
            {
                ddlCompainType.DataTextField = "CompainName";
                ddlCompainType.DataValueField = "CompainId";

                ddlCompainType.DataSource = ds.Tables[0].DefaultView;
                ddlCompainType.DataBind();

                ddlCompainType.Items.Insert(0, new ListItem("投诉类别...", "0"));
            }


            // Complaints are keyed by order code, so the order model is loaded first to obtain it.
            order = new Gift.DAL.Order().GetModel(int.Parse(Request.QueryString["oid"])); 
            orderCompain = theOrderCompain.GetModelByOrderCode(order.ordercode);
            if (orderCompain != null)
            {
                // Relies on the stored CompainId being one of the list's values, since FindByValue
                // returns null when nothing matches.
                ddlCompainType.Items.FindByValue(orderCompain.CompainId.ToString()).Selected = true;
                txtCompain.Text = orderCompain.Content;
               
                 
            }

        }

        /// <summary>
        /// Saves the complaint as one record per order code. It adds a record when none exists and
        /// otherwise overwrites type, content and AddDate. Empty or whitespace-only content is
        /// refused.
        /// </summary>
        protected void btnCompain_Click(object sender, EventArgs e)
        {
            dbOrder order;
            tbOrderCompain orderCompain;

            if (txtCompain.Text.Trim() == "")
            {
                Response.Write("<script>alert('投诉内容不能为空!')</script>");
                return;
            }

            order = new Gift.DAL.Order().GetModel(int.Parse(Request.QueryString["oid"])); 
            orderCompain = theOrderCompain.GetModelByOrderCode(order.ordercode);

            if (orderCompain == null)
            {
                orderCompain = new tbOrderCompain();

                // The selected value is stored as given. Choosing the prompt item stores CompainId
                // 0.
                orderCompain.CompainId = int.Parse(ddlCompainType.SelectedItem.Value);
                orderCompain.Content = txtCompain.Text.Trim();
                orderCompain.OrderCode = order.ordercode;
                orderCompain.AddDate = DateTime.Now; 

                theOrderCompain.Add(orderCompain);
            }
            else
            {

                orderCompain.CompainId = int.Parse(ddlCompainType.SelectedItem.Value);
                orderCompain.Content = txtCompain.Text.Trim();
                orderCompain.OrderCode = order.ordercode;
                orderCompain.AddDate = DateTime.Now; 

                theOrderCompain.Update(orderCompain);
            }


        }


        #endregion


        #region process  ompain

        /// <summary>
        /// Loads the existing complaint into the type, content and processing-result controls.
        /// </summary>
        private void BindCompain()
        {
            dbOrder order = new Gift.DAL.Order().GetModel(int.Parse(Request.QueryString["oid"]));
            tbOrderCompain orderCompain = theOrderCompain.GetModelByOrderCode(order.ordercode);

            if (orderCompain != null)
            {
                ddlCompainType.Items.FindByValue(orderCompain.CompainId.ToString()).Selected = true;
                txtCompain.Text = orderCompain.Content;
                txtProcess.Text = orderCompain.Process;
            }


        }

        /// <summary>
        /// Saves the processing result with the same add-or-update rule keyed by order code. It
        /// also writes the current complaint type and content, and stamps ProcessDate rather than
        /// AddDate.
        /// </summary>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            dbOrder order = new Gift.DAL.Order().GetModel(int.Parse(Request.QueryString["oid"]));
            tbOrderCompain orderCompain = theOrderCompain.GetModelByOrderCode(order.ordercode);


            // The order and complaint are fetched before this check, but nothing is written when
            // the result text is empty.
            if (txtProcess.Text.Trim() == "")
            {
                Response.Write("<script>alert('处理结果不能为空!')</script>");
                return;
            }



            if (orderCompain == null)
            {
                orderCompain = new tbOrderCompain();

                orderCompain.CompainId = int.Parse(ddlCompainType.SelectedItem.Value);
                orderCompain.Content = txtCompain.Text.Trim();
                orderCompain.OrderCode = order.ordercode;                
                orderCompain.Process = txtProcess.Text.Trim();
                orderCompain.ProcessDate = DateTime.Now;

                theOrderCompain.Add(orderCompain);
            }
            else
            {

                orderCompain.CompainId = int.Parse(ddlCompainType.SelectedItem.Value);
                orderCompain.Content = txtCompain.Text.Trim();
                orderCompain.OrderCode = order.ordercode;
                orderCompain.Process = txtProcess.Text.Trim();
                orderCompain.ProcessDate = DateTime.Now;

                theOrderCompain.Update(orderCompain);
            }

            Response.Write("<script>alert('保存成功!')</script>");
        }


        #endregion

        /// <summary>
        /// Saves edited delivery details for this order.
        /// </summary>
        protected void btnUpdateAddress_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsing only validates the date. The trimmed text, not the parsed value, is what
                // gets stored.
                DateTime.Parse(txtSendTime.Text);
            }
            catch
            {
                Response.Write("<script>alert('送货日期格式不正确!')</script>");
                return;
            }

            string sql;
            // Single quotes in every text value are doubled before being embedded in the SQL
            // literal, and the order id passes through int.Parse.
            sql = "update DB_Order set address1='" + txtAddress.Text.Trim().Replace("'", "''") + "', cname1='" + txtCname.Text.Trim().Replace("'", "''") + "', sendDate='" + txtSendTime.Text.Trim().Replace("'", "''") + "', tel1='" + txtTel.Text.Trim().Replace("'", "''") + "', phone1='" + txtPhone.Text.Trim().Replace("'", "''") + "' where orderid=" + int.Parse(Request.QueryString["oid"]).ToString();
            SQLAccess.DoSql(sql);
            Response.Write("<script>alert('更新成功!')</script>");
        }
    }
}
