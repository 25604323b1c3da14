/*
 * Admin page that builds an exchange order paid entirely by gift cards. An order code is either
 * generated, taken from the query string, or picked from unfinished orders. Cards are checked and
 * attached to that code, and their prices are summed per profession area into ViewState["amount"],
 * with card passwords kept in ViewState["cardPassword"]. Products are added to a temporary cart
 * only while the chosen area still has balance. Submit rechecks the cards and creates the order
 * only when the card total equals the cart total, then moves the cart to the real order. Most
 * handlers need GetAndBindProfessionArea to have run on an earlier request so that ViewState is
 * filled.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security.AntiXss;
using System.Collections.Generic;
using System.Text;
using Gift.DAL;
using Gift.Model;


using CuteEditor;

namespace WebSite.admin.order
{
    /// <summary>
    /// 订单文件,选择未完成订单继续添加商品，或者添加新订单
    /// </summary>
    public class OrderAdd : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ImageButton ibtnNewOrder;
        protected DropDownList ddlNoComplateOrder;
        protected Label lblOrderCode;
        protected TextBox txtCardCode;
        protected TextBox txtCardPassword;
        protected ImageButton ibtnAdd;
        protected DropDownList ddlCards;
        protected ImageButton ibtnDelete;
        protected Label lblCardDescription;
        protected Label lblCardInfo;
        protected RadioButtonList rbtlProfessionList;
        protected DropDownList ddlProductList;
        protected TextBox txtNum;
        protected ImageButton ibtnAddProduct;
        protected GridView GridView1;
        protected TextBox txtUserName;
        protected TextBox txtTel;
        protected TextBox txtPhone;
        protected TextBox txtPost;
        protected global::WebSite.Controls.AddressArea AddressArea1;
        protected TextBox txtAddress;
        protected TextBox txtSendDate;
        protected TextBox txtRemark;
        protected ImageButton ibtnSubmit;

        /// <summary>
        /// Data-access helpers, created anew for each page instance because a new page object
        /// serves each request.
        /// </summary>
        private readonly OrderAccount theOrderAccount = new OrderAccount();
        private readonly DALCardType theCardType = new DALCardType();
        private readonly Card theCard = new Card();
        private readonly dalCar theDalCar = new dalCar();
        private readonly Car theCar = new Car();

        /// <summary>
        /// Not kept across postbacks; GetAndBindProfessionArea refills it on the current request,
        /// and BindProfessionAreaType finds area names only after that has run in the same request,
        /// otherwise the radio list stays empty.
        /// </summary>
        private List<tbProfessionAreaType> lstProfessionType = new List<tbProfessionAreaType>();
        private readonly DALProfessionAreaType theProfessionAreaType = new DALProfessionAreaType();
        private readonly MemberAccount theMemberAccount = new MemberAccount();

        public string carid = "0";
        public string cname = string.Empty;
        private readonly Order theOrder = new Order();

        public string istrue = "0";

        public string email = "";
        public string carinfo = "";
        public string totalprice = "0";
        public string shipmsg = "";

        public string address = "";
        public string phone = "";
        public string post = "";
        public string tel = "";

        public string totalscore = "0";
        public string score1 = "0";
        public string score2 = "0";
        public string score3 = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Initial fill happens on the first GET only; on postbacks the controls keep their
            // contents through ViewState.
            if (!IsPostBack)
            {
                BindNoComplateOrder();

                // The yyyy-MM-dd text is what ibtnSubmit_Click later reads back with
                // DateTime.Parse.
                txtSendDate.Text = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
                txtNum.Text = "1";

                //绑定商品列表
                ddlProductList.Items.Add(new ListItem("没有供您选择的商品!"));
            }
        }

        /// <summary>
        /// 绑定未完成的订单列表
        /// </summary>
        private void BindNoComplateOrder()
        {
            // Both text and value are OrderCode. The prompt item inserted at index 0 has an empty
            // value, which ddlNoComplateOrder_SelectedIndexChanged treats as no selection. With a
            // null DataSet or no tables, the list is left untouched and gets no prompt.
            DataSet ds = theOrderAccount.GetNoComplateAccountList();
            if (ds != null && ds.Tables.Count > 0)
            {
                this.ddlNoComplateOrder.DataTextField = "OrderCode";
                this.ddlNoComplateOrder.DataValueField = "OrderCode";
                this.ddlNoComplateOrder.DataSource = ds.Tables[0].DefaultView;
                this.ddlNoComplateOrder.DataBind();
                this.ddlNoComplateOrder.Items.Insert(0, new ListItem("选择未完成订单编号...", ""));
            }
        }

        /// <summary>
        /// 生成订单号
        /// </summary>
        private void GenerateOrderCode()
        {
            // A query-string orderCode takes precedence over generating a new one. The encoded
            // string stored in the label is what every later handler reads back as the order key.
            if (!string.IsNullOrEmpty(Request.QueryString["orderCode"]))
            {
                this.lblOrderCode.Text = HttpUtility.HtmlEncode(Request.QueryString["orderCode"]);
                // Only an existing code can already have cards attached, so only this branch loads
                // them here.
                GetAndBindProfessionArea();
            }
            else
            {
                this.lblOrderCode.Text = theOrderAccount.GenerateOrderCode();
            }
        }

        /// <summary>
        /// 获取并绑定专区类型 
        /// </summary>
        private void GetAndBindProfessionArea()
        {
            // Rebuilds everything card-related from the stored account list: the description text,
            // ddlCards, lstProfessionType (one entry per card, so areas can repeat) and both
            // ViewState hashtables. The call to BindProfessionAreaType at the end then rebuilds
            // the area radio list.
            this.lblCardDescription.Text = "";
            int totalAmount = 0;
            List<dbCard> lstCard = theOrderAccount.GetCardAccountList(this.lblOrderCode.Text.Trim());
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            System.Collections.Hashtable htts = new System.Collections.Hashtable();

            ddlCards.Items.Clear();

            for (int i = 0; i < lstCard.Count; i++)
            {
                tbProfessionAreaType professionAreaType = new tbProfessionAreaType();

                professionAreaType = theProfessionAreaType.GetModelByCardTypeId(lstCard[i].cardtypeId);

                lstProfessionType.Add(professionAreaType);
                // The displayed total goes through int.Parse of each price's text, so it requires
                // prices whose string form is a whole number; text such as "100.50" throws here.
                totalAmount = totalAmount + int.Parse(lstCard[i].cardprice.ToString());
                this.lblCardDescription.Text = this.lblCardDescription.Text
                                               + "账户：" + lstCard[i].cardcode + "；  所属专区："
                                               + professionAreaType.Name + "；" +
                                               "  金额：" + lstCard[i].cardprice +
                                               "；<br/>";


                // Per-area total keyed by area Id. Example: cards of 100 and 50 in area 3 give
                // ht[3] = 150; the first card stores its price directly, and later ones add
                // through decimal.Parse of the stored value's text.
                if (ht[professionAreaType.Id] == null)
                {
                    ht.Add(professionAreaType.Id, lstCard[i].cardprice);
                }
                else
                {

                    ht[professionAreaType.Id] = decimal.Parse(ht[professionAreaType.Id].ToString()) + lstCard[i].cardprice;
                }

                // Card code to password, used by ibtnSubmit_Click to fetch each card again. A
                // repeated code overwrites the earlier entry.
                htts[lstCard[i].cardcode] = lstCard[i].cardpas;

                // Item text and value are both the card code, which ibtnDelete_Click passes to
                // DeleOrderAccount.
                this.ddlCards.Items.Add(new ListItem(lstCard[i].cardcode));
            }

            // Saved in ViewState so later postbacks (adding a product, saving a row, submitting)
            // can read the area totals and passwords without reloading the cards.
            ViewState["amount"] = ht;
            ViewState["cardPassword"] = htts;

            this.lblCardDescription.Text = this.lblCardDescription.Text + "                       总额：" +
                                           totalAmount;
            this.BindProfessionAreaType();
        }

        /// <summary>
        /// 绑定专区类
        /// </summary>
        private void BindProfessionAreaType()
        {
            // Lists one radio item per area key, with text "Name(remaining/total)" and the area Id
            // as its value. Example: total 150 with 40 already spent in the cart gives
            // "Name(110/150)". Hashtable key order is unspecified, so the order of the items can
            // vary.
            rbtlProfessionList.Items.Clear();

            if (ViewState["amount"] != null)
            {
                Hashtable ht = new Hashtable();
                ht = (Hashtable) ViewState["amount"];

                StringBuilder htString = new StringBuilder();
                string hashString = string.Empty;

                foreach (int keyValue in ht.Keys)
                {
                    for (int i = 0; i < lstProfessionType.Count; i++)
                    {
                        // lstProfessionType may hold the same area several times; the break keeps
                        // a single item per key.
                        if (keyValue == lstProfessionType[i].Id)
                        {
                            decimal spendTotal = theCar.GetSpendMoney(lblOrderCode.Text, keyValue);
                            hashString = "" + lstProfessionType[i].Name + "("
                                         + (decimal.Parse(ht[keyValue].ToString()) - spendTotal)
                                         + "/" + ht[keyValue] + ")";

                            ListItem liStatus = new ListItem(hashString, keyValue.ToString());
                            this.rbtlProfessionList.Items.Add(liStatus);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires an order code. Looks the card up by code and password, then tests in order: the
        /// rejected states 0, 2, 3 and 4, then a start date after today, then an end date before
        /// today. Only state 1 within the date range attaches the card. Any other state value falls
        /// through with no message.
        /// </summary>
        protected void ibtnAdd_Click(object sender, ImageClickEventArgs e)
        {
            if (string.IsNullOrEmpty(this.lblOrderCode.Text.Trim()))
            {
                this.Response.Write("<script  language='javascript'>alert('请添加新订单!');</script>");
                return;
            }

            //验证卡号
            dbCard dbCardModel = theCard.GetModel(this.txtCardCode.Text.Trim(), this.txtCardPassword.Text.Trim());

            if (dbCardModel != null)
            {
                if (dbCardModel.states == 0)
                {
                    this.lblCardDescription.Text = "该卡还未激活，请先开卡后才能使用！";
                    return;
                }
                else if (dbCardModel.states == 2)
                {
                    this.lblCardDescription.Text = "该卡已被使用！";
                    return;
                }
                else if (dbCardModel.states == 3)
                {
                    this.lblCardDescription.Text = "该卡已失效！";
                    return;
                }
                else if (dbCardModel.states == 4)
                {
                    this.lblCardDescription.Text = "该卡还未激活,请先开卡后才能使用！";
                    return;
                }
                else if (dbCardModel.StartTime > DateTime.Now.Date)
                {
                    this.lblCardDescription.Text = "该卡还未生效！";
                    return;
                }
                else if (dbCardModel.endtime < DateTime.Now.Date)
                {
                    // A lasttime that has not passed yet selects the message saying the area
                    // period is over but the gift mall can still be used; otherwise the card is
                    // reported expired.
                    if (dbCardModel.lasttime >= DateTime.Now.Date)
                    {
                        this.lblCardDescription.Text = "该卡的专区有效时间已过,只能到礼品商城兑换商品！";
                    }
                    else
                    {
                        this.lblCardDescription.Text = "该卡已失效！";
                    }
                    return;
                }
                else if (dbCardModel.states == 1)
                {
                    theOrderAccount.AddCardToCardAccount(this.lblOrderCode.Text.Trim(), dbCardModel.cardid);
                    // Reloads from storage so the new card shows up in the totals and in ddlCards.
                    GetAndBindProfessionArea();
                    return;
                }
            }
            else
            {
                this.lblCardDescription.Text = "卡号或密码不正确！";
            }
        }


        /// <summary>
        /// 绑定临时商品列表
        /// </summary>
        private void BindProductList()
        {
            // Does nothing without an order code; otherwise the grid shows the temporary cart rows
            // stored for this order.
            if (!string.IsNullOrEmpty(this.lblOrderCode.Text.Trim()))
            {
                DataTable dt = theCar.GetListByOrderCode(this.lblOrderCode.Text.Trim());

                this.GridView1.DataSource = dt.DefaultView;
                this.GridView1.DataBind();
            }
        }

        /// <summary>
        /// CommandArgument is the row index. ViewState["editRowIndex"] and ViewState["num"] track
        /// the one row in edit mode. The product id is read from the HyperLink text in the first
        /// cell of the row.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string aaa = "";
            if (e.CommandName == "edi")
            {
                //编辑按纽
                if (this.ViewState["editRowIndex"] != null)
                {
                    // Before another row opens, the row being edited is put back to read-only and
                    // its quantity is restored from ViewState["num"], so an unsaved change is
                    // dropped.
                    int rowIndex = int.Parse(this.ViewState["editRowIndex"].ToString());
                    LinkButton lbtEdit = GridView1.Rows[rowIndex].FindControl("lbtEdit") as LinkButton;
                    LinkButton lbtSave =
                        GridView1.Rows[rowIndex].FindControl("lbtSave") as LinkButton;
                    LinkButton lbtCancel = GridView1.Rows[rowIndex].FindControl("lbtCancel") as LinkButton;
                    TextBox txtNum = GridView1.Rows[rowIndex].FindControl("txtNum") as TextBox;

                    lbtEdit.Visible = true;
                    lbtSave.Visible = false;
                    lbtCancel.Visible = false;

                    txtNum.Text = this.ViewState["num"].ToString();
                    txtNum.Enabled = false;
                }

                LinkButton lbtEdit1 =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtEdit") as LinkButton;
                LinkButton lbtSave1 =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtSave") as LinkButton;
                LinkButton lbtCancel1 = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtCancel") as LinkButton;
                TextBox txtNum1 = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("txtNum") as TextBox;

                lbtEdit1.Visible = false;
                lbtSave1.Visible = true;
                lbtCancel1.Visible = true;

                txtNum1.Enabled = true;

                // Stored as text and parsed again on the next edit; save and cancel leave it set,
                // so the next edit resets that row once more.
                this.ViewState["editRowIndex"] = e.CommandArgument.ToString();
                this.ViewState["num"] = txtNum1.Text;
            }
            else if (e.CommandName == "sav")
            {
                //保存按纽
                LinkButton lbtEdit =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtEdit") as LinkButton;
                LinkButton lbtSave =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtSave") as LinkButton;
                LinkButton lbtCancel = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtCancel") as LinkButton;
                TextBox txtNum = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("txtNum") as TextBox;
                Label lblPrice = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lblPrice") as Label;
                Label lblProfessionTypeId = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lblProfessionTypeId") as Label;
                // The product id, which is also the key passed to Delete and Update.
                int id = int.Parse(((HyperLink)GridView1.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Controls[0]).Text);

                // Only the exact text "0" deletes the cart row; "00" or other text goes on to the
                // update path.
                if (txtNum.Text.Trim() == "0")
                {
                    theCar.Delete(this.lblOrderCode.Text.Trim(), id, aaa);
                }
                else
                {
                    #region 验证商品金钱是否少于所占专区金钱

                    decimal money = new decimal(0);

                    // money = area total − new quantity × unit price − tempPrice, where tempPrice
                    // is what GetSumPriceByProdId returns for this product, area and order.
                    // Example: area 200, tempPrice 80, quantity 3 at 30 gives 200 − 90 − 80 = 30,
                    // which passes.
                    if (ViewState["amount"] != null)
                    {
                        Hashtable ht = new Hashtable();
                        ht = ViewState["amount"] as Hashtable;

                        //每一专区已在购物清单下的金额总计
                        decimal tempPrice = theCar.GetSumPriceByProdId(
                            int.Parse(((HyperLink)GridView1.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Controls[0]).Text),
                            int.Parse(lblProfessionTypeId.Text), this.lblOrderCode.Text.Trim());

                        //专区余额计算
                        money = decimal.Parse(ht[int.Parse(lblProfessionTypeId.Text)].ToString())
                                  - (int.Parse(txtNum.Text) * decimal.Parse(lblPrice.Text)) - tempPrice;

                        // A negative balance returns before Update, so the row stays in edit mode.
                        if (money < 0)
                        {
                            Response.Write("<script>alert('余额不够！');</script>");
                            return;
                        }                                
                        // Only the order code, quantity, price and product id are set for Update.
                        tbCar carModel = new tbCar();
                        carModel.OrderCode = this.lblOrderCode.Text.Trim();
                        carModel.ProdNumber = int.Parse(txtNum.Text);
                        carModel.ProdPrice = decimal.Parse(lblPrice.Text);
                        carModel.ProductId = id;  
                        theCar.Update(carModel);
                    }
                    #endregion


                }

                // Also reached when ViewState["amount"] is null; then nothing was updated, but the
                // row still leaves edit mode and the success alert still shows.
                lbtEdit.Visible = true;
                lbtSave.Visible = false;
                lbtCancel.Visible = false;
                txtNum.Enabled = false;

                Response.Write("<script>alert('保存成功！'); </script>");
                // The grid and area summary are rebound so the remaining balances include the
                // saved change.
                BindProductList();
                GetAndBindProfessionArea();
            }
            else if (e.CommandName == "can")
            {
                //取消按纽

                LinkButton lbtEdit =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtEdit") as LinkButton;
                LinkButton lbtSave =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtSave") as LinkButton;
                LinkButton lbtCancel =
                    GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("lbtCancel") as LinkButton;
                TextBox txtNum = GridView1.Rows[int.Parse(e.CommandArgument.ToString())].FindControl("txtNum") as TextBox;

                lbtEdit.Visible = true;
                lbtSave.Visible = false;
                lbtCancel.Visible = false;

                // The quantity text is not restored here, only locked.
                txtNum.Enabled = false;
            }
            else if (e.CommandName == "del")
            {
                //删除还未保存到正式订单中的临时购物单
                int id = int.Parse(((HyperLink)GridView1.Rows[int.Parse(e.CommandArgument.ToString())].Cells[0].Controls[0]).Text);
                theCar.Delete(this.lblOrderCode.Text.Trim(), id, aaa);
                Response.Write("<script>alert('删除成功！'); </script>");
                BindProductList();
                GetAndBindProfessionArea();
            }


            // Restores the area chosen in ibtnAddProdut_Click, since rebinding clears the
            // selection. This requires that area to still be in the list, because FindByValue
            // returns null otherwise.
            if (ViewState["professionAreaSelectID"] != null)
            {
                rbtlProfessionList.Items.FindByValue(ViewState["professionAreaSelectID"].ToString()).Selected = true;
            }
        }

        protected void ibtnSubmit_Click(object sender, ImageClickEventArgs e)
        {
            // Requires an order code from ibtnNewOrder_Click or
            // ddlNoComplateOrder_SelectedIndexChanged.
            if (lblOrderCode.Text == "")
            {
                this.Response.Write("<script  language='javascript'>alert('请选择添加新订单或者选择未完成的订单!');</script>");
                return;
            }

            //初始化订单
            dbOrder orderModel = new dbOrder();
            dbCar carModel = new dbCar();
            tbCar allCarModel = new tbCar();
            //订单中所有商品的总价            
            decimal productTotalPrice = theCar.GetSpendTotalPrice(lblOrderCode.Text.Trim());

            // Both casts rely on a prior GetAndBindProfessionArea; without it ht is null and the
            // loop below throws.
            Hashtable ht = (Hashtable) ViewState["amount"];
            Hashtable cardpas = (Hashtable) ViewState["cardPassword"];
            //礼品卡的总金额
            decimal cardAmount = new decimal(0);
            foreach (int keyValue in ht.Keys)
            {
                cardAmount += decimal.Parse(ht[keyValue].ToString());
            }

            // Every card is fetched again and must still be in state 1, so a card used elsewhere
            // after it was attached blocks the submit before any amounts are compared.
            foreach (string keyValue in cardpas.Keys)
            {
                dbCard model = theCard.GetModel(keyValue, cardpas[keyValue].ToString());
                if (model == null || model.states != 1)
                {
                    this.Response.Write("<script  language='javascript'>alert('此卡已被使用，请重新添加!');</script>");
                    return;
                }
            }

            //礼品卡总金额小于商品价格
            if (productTotalPrice <= 0)
            {
                this.Response.Write("<script  language='javascript'>alert('您还没有选取要购买商品!');</script>");
            }
            else if (cardAmount - productTotalPrice > 0)
            {
                // Only exact equality creates the order. Example: cards 150 + 50 = 200 and a cart
                // of 180 give a leftover alert of 20; a cart of 230 gives the over-amount alert; a
                // cart of exactly 200 creates the order.
                this.Response.Write("<script  language='javascript'>alert('您还有余额("
                                    + (cardAmount - productTotalPrice).ToString() + ")未使用!');</script>");
            }
            else if (cardAmount - productTotalPrice < 0)
            {
                this.Response.Write("<script  language='javascript'>alert('您的商品价格大于礼品卡金额!');</script>");
            }
            else
            {
                //生成订单
                string maxid = re.maxid("","DB_Order", "orderid");
                // The parsed value becomes the new order id, and AddTempToReal below uses the same
                // id to move the cart.
                orderModel.orderid = int.Parse(maxid);
                orderModel.ordercode = lblOrderCode.Text.Trim();
                orderModel.pay = 15;
                orderModel.states = 0;
                orderModel.cname = AdminUser;
                orderModel.cname1 = txtUserName.Text.Trim();
                orderModel.tel1 = txtTel.Text.Trim();
                orderModel.phone1 = txtPhone.Text.Trim();
                orderModel.post1 = txtPost.Text.Trim();
                orderModel.address1 = AddressArea1.GetProvenceArea() + txtAddress.Text.Trim();
                // A blank send date defaults to two days ahead; any other text goes through
                // DateTime.Parse, which throws if it cannot be read.
                orderModel.Senddate = txtSendDate.Text.Trim()==""?DateTime.Now.AddDays(2):DateTime.Parse(txtSendDate.Text.Trim());
                orderModel.ordertime = DateTime.Now;
                orderModel.languages = 1;
                // Only the equality branch reaches this point, so cardprice and totalprice hold
                // the same amount.
                orderModel.cardprice = cardAmount;
                orderModel.totalprice = productTotalPrice.ToString();
                orderModel.content = txtRemark.Text.ToString();

                //创建订单
                theOrder.Add(orderModel);
                //暂时的购物车添加成正式购物车
                theDalCar.AddTempToReal(this.lblOrderCode.Text.Trim(), orderModel.orderid);

                //删除未完成订单
                theOrderAccount.UpdateComplateAccount(lblOrderCode.Text.Trim());
                // Runs after Add, AddTempToReal and UpdateComplateAccount have returned, in that
                // order; the script then sends the browser to order.aspx.
                Response.Write(
                    "<script  language='javascript'>alert('提交订单成功!请记住订单编号(" + orderModel.ordercode +
                    ")以便查询!');window.location.href='order.aspx'</script>");
            }
        }

        protected void ddlNoComplateOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The prompt item's empty value is ignored. Otherwise the card and recipient inputs
            // are cleared, the send date is reset, and the chosen code becomes the current order.
            // AddressArea1 and txtRemark keep their contents.
            if (!string.IsNullOrEmpty(this.ddlNoComplateOrder.SelectedItem.Value))
            {
                this.txtCardCode.Text = "";
                this.txtCardPassword.Text = "";
                this.lblCardDescription.Text = "";
                this.rbtlProfessionList.Items.Clear();
                this.txtAddress.Text = "";
                this.txtSendDate.Text = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
                
                this.txtPhone.Text = "";
                this.txtPost.Text = "";
                this.txtTel.Text = "";
                this.txtUserName.Text = "";

                this.lblOrderCode.Text = this.ddlNoComplateOrder.SelectedItem.Value;

                BindProductList();
                // Reloads the cart grid and the card totals for the adopted order, which also
                // rebuilds the area radios.
                GetAndBindProfessionArea();
            }
        }

        protected void rbtlProfessionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlProductList.Items.Clear();
            // The area id passes through int.Parse, so only digits are placed into the query text.
            int professionAreaTypeId = int.Parse(this.rbtlProfessionList.SelectedItem.Value);
            // Lists products of the area with proisnew2 = 1 and proku1 above 0 (null counts as 0),
            // sorted by name. Each value is "proid, price", for example "12, 35.00", which
            // ibtnAddProdut_Click splits on the comma. The text is "name(price)".
            string sql = @"select convert(varchar(10),proid) + ', ' + convert(varchar(10),proprice1) as id ,proname + '('+convert(varchar(10),proprice1)+')' as name ,proprice1,propic2  from DB_Shoppro where proisnew2=1 and isnull(proku1,0)>0  and ProfessionAreaTypeId= " + professionAreaTypeId + " order by proname";
            DataTable dt = SQLAccess.GreatDs(sql).Tables[0];

            ddlProductList.DataTextField = "name";
            ddlProductList.DataValueField = "id";
            ddlProductList.DataSource = dt.DefaultView;
            ddlProductList.DataBind();

            if (ddlProductList.Items.Count<=0)
            {
                // Value "0" is what ibtnAddProdut_Click checks to reject the placeholder.
                ddlProductList.Items.Add(new ListItem("没有供您选择的商品!","0"));
            }
        }

        protected void ibtnAddProdut_Click(object sender, ImageClickEventArgs e)
        {
            // Checks run in order: an area is chosen, a real product is chosen, and the quantity
            // is an integer. Zero and negative integers pass the quantity check.
            if (this.rbtlProfessionList.SelectedItem == null)
            {
                this.Response.Write("<script  language='javascript'>alert('请选择专区类别!');</script>");
                return;
            }

            if (ddlProductList.SelectedItem.Value == "0")
            {
                this.Response.Write("<script  language='javascript'>alert('请添加要兑换的商品!');</script>");
                return;
            }

            try
            {
                // Used only as a check and the result is discarded; the quantity is parsed again
                // below.
                int.Parse(this.txtNum.Text);
            }
            catch
            {
                this.Response.Write("<script  language='javascript'>alert('数量必须为整数!');</script>");
                return;
            }

            char[] seqSplit = new char[1];
            seqSplit[0] = ',';

            //剩余金额
            decimal remainingMoney = new decimal(0);
            Hashtable ht = (Hashtable)ViewState["amount"];
            // Splitting "12, 35.00" gives "12" and " 35.00"; decimal.Parse accepts the leading
            // space by default.
            string[] selectItemArray = ddlProductList.SelectedItem.Value.Split(seqSplit);     

            decimal totalAccount = decimal.Parse(ht[int.Parse(rbtlProfessionList.SelectedItem.Value)].ToString());
            string radioValue = rbtlProfessionList.SelectedItem.Value;
            //当前商品总价
            decimal selectedItemAccount = decimal.Parse(selectItemArray[1]) * (int.Parse(txtNum.Text));
            //剩余金额
            remainingMoney = totalAccount - theCar.GetSpendMoney(lblOrderCode.Text, int.Parse(radioValue)) - selectedItemAccount;
            // Remembered so GridView1_RowCommand can reselect this area after rebinding.
            ViewState["professionAreaSelectID"] = rbtlProfessionList.SelectedItem.Value;

            //余额是否大于0
            if (remainingMoney >= 0)
            {
                try
                {
                    tbCar carModel = new tbCar();
                    carModel.OrderCode = this.lblOrderCode.Text.Trim();
                    carModel.ProdNumber = int.Parse(this.txtNum.Text);
                    carModel.ProdPrice = decimal.Parse(selectItemArray[1]);
                    carModel.ProductId = int.Parse(selectItemArray[0]);
                    carModel.UpdateDate = DateTime.Now;
                    this.theCar.Add(carModel);
                    this.Response.Write("<script  language='javascript'>alert('添加成功！');</script>");
                    // Refresh order: the grid, then the card summary (which already rebuilds the
                    // radios), then the radios again, then reselect the area, because rebuilding
                    // clears the selection.
                    BindProductList();
                    GetAndBindProfessionArea();
                    BindProfessionAreaType();
                    rbtlProfessionList.Items.FindByValue(radioValue).Selected = true;
                }
                catch
                {
                    // Any exception while adding or rebinding reloads the page from scratch, which
                    // drops the current order code and controls.
                    this.Response.Redirect("OrderAdd.aspx");
                }

            }
            else
            {
                this.Response.Write("<script  language='javascript'>alert('余额不够，请选择其它商品！');</script>");
            }

        }

        protected void ibtnDelete_Click(object sender, ImageClickEventArgs e)
        {
            // Returns quietly when no card is listed or the selected value is empty.
            if (this.ddlCards.SelectedItem == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.ddlCards.SelectedItem.Value))
            {
                return;
            }

            //删除礼品卡
            theOrderAccount.DeleOrderAccount(this.lblOrderCode.Text.Trim(), this.ddlCards.SelectedItem.Value);
            GetAndBindProfessionArea();
        }

        protected void ibtnNewOrder_Click(object sender, ImageClickEventArgs e)
        {
            // With an orderCode in the query string, GenerateOrderCode already calls
            // GetAndBindProfessionArea, so the card summary is built twice on that path; the
            // second build replaces the first.
            GenerateOrderCode();
            BindProductList();
            GetAndBindProfessionArea();
            // Runs the radio rebuild again after GetAndBindProfessionArea has already done it; the
            // result is the same list.
            BindProfessionAreaType();
        }
    }


}
