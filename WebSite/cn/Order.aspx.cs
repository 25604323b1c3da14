/*
 * Creates and displays gift orders. On a non-postback request whose posted action is "add", the
 * posted TempType picks one of three payment paths: recharge cards in the inherited
 * UserCardCodeList, a member account balance, or a gift-card amount plus another payment. Each
 * path fills the recipient fields through InitReseiveClient and writes one DB_Order row with
 * concatenated SQL. It then lowers DB_Shoppro stock by the cart quantities, tags the cart rows
 * with the new orderid and redirects back here with that oid. On that next request BindForm reads
 * the order and its tagged cart rows into public string fields for display.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.DAL;
using Gift.Model;
using Gift.BLL;


namespace WebSite.cn
{
    /// <summary>
    /// All work happens in Page_Load on non-postback requests, and only one payment path or
    /// BindForm runs per request. Each branch that writes a redirect script also calls
    /// Response.End, which stops the request there.
    /// </summary>
    public class order : BasePage
    {
        /// <summary>
        /// TempType "1" needs a non-null UserCardCodeList and "2" needs a non-null UserMemberId.
        /// Any other value, including a missing field, goes to PayByOther with no login check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)//如果是第1次请求,从其他页面跳转而来
            {
                string action = Request.Form["action"];


                // Any action other than "add", including a missing field, falls through to the
                // display branch.
                if (action == "add")
                {
                    //充值卡购买礼品
                    //Request.Form["TempType"]==1 表示充值卡
                    string para = Request.Form["TempType"];
                    if (para == "1")
                    {
                        if (UserCardCodeList != null)
                        {
                            PayByCardInProfessionArea();
                        }
                        else
                        {
                            //请重新登录购买
                            Response.Write("<script language=javascript>alert('购买失败！操作时间过期，请重新登录购买！');window.location.href='ProfessionArea.aspx?sid=2';</script>");
                            // Response.End stops the request here, so no order is created after
                            // the alert script is written.
                            Response.End();
                        }
                    }
                    else if (para == "2")//Request.Form["TempType"]==2 表示会员卡
                    {
                        if (UserMemberId != null)
                        {
                            PayByMemberCard();
                        }
                        else
                        {
                            Response.Write("<script language=javascript>alert('购买失败！操作时间过期，请重新登录购买！');window.location.href='hotpro.aspx?sid=4';</script>");
                            Response.End();
                        }
                    }
                    else
                    {
                        // Guests get here too; PayByOther then stores memberid 0 on the order.
                        PayByOther();
                    }

                }
                else//绑定所有表单内容
                {
                    // Without an oid there is nothing to show, so the visitor is sent to
                    // index.aspx by script.
                    if (Request.QueryString["oid"] != null)
                    {
                        BindForm();
                    }
                    else
                    {
                        Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                        Response.End();
                    }
                }
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Doubling each single quote lets the value sit inside a '...' SQL literal, so O'Neil
            // becomes O''Neil. Null stays null, and null concatenates into the query as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 仅保留ID列表中的数字和逗号
        /// </summary>
        private static string SqlIdList(string value)
        {
            if (value == null) return null;
            // Keeps only digits and commas, so "12, 34;x" becomes "12,34". Input with no digits or
            // commas returns an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if ((ch >= '0' && ch <= '9') || ch == ',') sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 按购物车记录计算商品总金额
        /// </summary>
        private static decimal CartTotal(string carIds)
        {
            // Sums sumprice over the given cart ids. isnull turns no matching rows into 0, and the
            // aggregate without grouping always returns one row, so Rows[0][0] is read as a
            // decimal. carIds must already be a plain number list such as SqlIdList returns.
            DataTable t = SQLAccess.GreatDs("select isnull(sum(sumprice),0) from DB_Car where carid in(" + carIds + ")").Tables[0];
            return Convert.ToDecimal(t.Rows[0][0]);
        }

        //珠海专享活动购买方法
        //处理内容：关闭所用的充值卡，捆绑这些卡产生一张新订单，
        //并根据总金额减去卡面值的方式相应生成订单
        private void PayByCardInProfessionArea()
        {
            // Response.End stops the request here, so the code below only runs when totalprice was
            // posted.
            if (Request.Form["totalprice"] == null)
            {
                //如果总金额为空则返回主页
                Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                Response.End();
            }
            // This can end the request when the recipient name is blank, so it must run before any
            // database write.
            InitReseiveClient();//初始化收货人信息

            string memberId;//定义一个空字符串，记录会员帐号
            // The same orderid goes into the order insert, the cart-row update and the redirect
            // URL.
            string orderid = Gift.BLL.re.maxid("", "DB_Order", "orderid");//记录订单表中最大ID
            string ordercode = Request.Form["ordercode"];//记录订单编号
            // Guests are stored as memberid 0. BindForm later shows an order only when its
            // memberid is 0 or the current member's id.
            if (UserMemberId != null)
            {
                memberId = UserMemberId;
            }
            else
            {
                memberId = "0";
            }

            sumprice = Request.Form["totalprice"];//购买总金额

            string cardIds = "";
            decimal realCardAmount = 0;
            // Adds up each card's face value and builds a quoted code list. For example, cards
            // worth 50 and 100 with codes A1 and B2 give 150 and 'A1','B2' once the trailing comma
            // is cut below.
            for (int i = 0; i < UserCardCodeList.Count; i++)
            {
                realCardAmount += decimal.Parse(UserCardCodeList[i].UserCardPrice);
                cardIds += "'" + SqlQuote(UserCardCodeList[i].UserCardCode) + "',";
            }

            if (cardIds.Length > 0)
                cardIds = cardIds.Substring(0, cardIds.Length - 1);

            cardprice = realCardAmount.ToString();//记录卡总面值            
            // The purchase is refused unless the posted total equals the card total exactly and
            // the cart total in the database does not exceed it. With cards worth 150, a posted
            // 150 and a cart of 140 pass, while a posted 140 or a cart of 160 fail.
            if (decimal.Parse(sumprice) != realCardAmount || CartTotal(SqlIdList(Request.Form["carid"])) > decimal.Parse(sumprice))
            {
                UserCardCodeList = null;//清空列表
                //如果用户购买的总金额不符合卡面值，则返回！
                Response.Write("<script language=javascript>alert('购买失败!');window.location.href='index.aspx';</script>");
                Response.End();
            }

            string pay = string.Empty;
            // This value goes into the order's pay column, and BindForm later looks it up in
            // DB_Pay by payid.
            pay = "15";//填写支付方式

            string closeCard = string.Empty;//记录卡状态，－用于关闭卡
            string tempCardId = string.Empty;
            string tempOrderScore = string.Empty;//临时记录每次购买的积分
            string flag = "-1";

            // With no card list, cardid and the score come from the form. Otherwise both are fixed
            // to "0" and the cards are checked and closed.
            if (UserCardCodeList == null)
            {
                tempCardId = Request.Form["cardid"];
                tempOrderScore = Request.Form["totalscore"];
                flag = "-1";
            }
            else
            {
                foreach (UserCard uc in UserCardCodeList)
                {
                    // Each card is read again by code and password. A missing card, or states
                    // other than 1, clears the list and ends the request before anything is
                    // written.
                    dbCard tb = new Gift.DAL.Card().GetModel(uc.UserCardCode, uc.UserCardPassword);
                    if (tb == null || tb.states != 1)
                    {
                        UserCardCodeList = null;//清空列表
                        //如果卡不存在或不可使用，则返回！
                        Response.Write("<script language=javascript>alert('购买失败!');window.location.href='index.aspx';</script>");
                        Response.End();
                    }
                }
                tempCardId = "0";//cardid指订单使用的充值卡NO
                tempOrderScore = "0";
                flag = "-1";
                tdTotal.Visible = false;
                tdTotalPrice.Visible = false;
                // Sets the listed cards to states 2 with a close time. One tbOrderAccount row per
                // card is appended, and all of it is sent in the same DoSql batch as the order
                // insert.
                closeCard = "update DB_Card set states = 2,closeTime = getdate() where cardcode in (" + cardIds + ");";
                //生成卡使用的历史记录
                StringBuilder sbOrderCards=new StringBuilder();
                for(int i=0;i<UserCardCodeList.Count;i++)
                {
                    // UserCardId goes in unquoted as a number, CardAdded is fixed at 1, and the
                    // posted ordercode ties the row to the order.
                    sbOrderCards.Append(" insert tbOrderAccount(OrderCode,CardId,CardAdded,AddDate) values('" + SqlQuote(ordercode) + "',"+UserCardCodeList[i].UserCardId.ToString()+",1,getdate());");
                }
                //改卡的状态，不改为送出，仅改为使用且不可使用状态！！！
                closeCard += sbOrderCards.ToString();
            }

            //根据总金额 更改生成汇总到订单表中计算应支付销售总额
            totalprice = System.Convert.ToString(Convert.ToSingle(sumprice) - Convert.ToSingle(cardprice));

            // Values follow the column list in order, so flag fills ship and states is 0. Because
            // sumprice was checked to equal the card total, totalprice is 0 here (150 - 150) and
            // cardprice holds the full amount.
            string sql = "insert into DB_Order (orderid,ordercode,memberid,pay,ship,states,cname,tel,phone,post,address,email,content,cname1,tel1,phone1,post1,address1,email1,ordertime,sendDate,languages,totalprice,cardprice,scoreprice,cardid,orderscore) values ("
                    + orderid + ",'" + SqlQuote(ordercode) + "'," + memberId + ",'" + pay + "'," + flag + ",0,'" + SqlQuote(Request.Form["cname"]) + "','"
                    + SqlQuote(Request.Form["tel"]) + "','" + SqlQuote(Request.Form["phone"]) + "','" + SqlQuote(Request.Form["post"]) + "','" + SqlQuote(Request.Form["address"]) + "','"
                    + SqlQuote(Request.Form["email"]) + "','" + SqlQuote(Request.Form["content"]) + "','" + SqlQuote(cname1) + "','" + SqlQuote(tel1) + "','" + SqlQuote(phone1) + "','"
                    + SqlQuote(post1) + "','" + SqlQuote(address1) + "','" + SqlQuote(email1) + "','" + DateTime.Now + "','" + SqlQuote(sendDate) + "',1,'" + totalprice + "',"
                    + cardprice + "," + 0 + "," + tempCardId + "," + tempOrderScore + ")" + closeCard + ";";

            // One call runs the order insert, the card closing and the per-card history rows
            // together.
            SQLAccess.DoSql(sql);

            //修订库存
            SQLAccess.DoSql(" update DB_Shoppro set proku1 = isnull(proku1,0) - db_Car.pronum "
                            + " from DB_Shoppro,db_Car "
                            + " where DB_Shoppro.proid = db_Car.productid "
                            + " and db_Car.carid in(" + SqlIdList(Request.Form["carid"]) + ")"
                            + " ; update DB_Car set flag=1,orderid=" + orderid + " where carid in(" + SqlIdList(Request.Form["carid"]) + ")");

            // After this the browser goes to order.aspx?oid=..., and that request reaches BindForm
            // through the non-add branch.
            Response.Write("<script>('购买成功！')</script>");
            // With the list cleared, resubmitting the same card form fails at the Page_Load check.
            UserCardCodeList = null;
            //创建订单成功！跳转到订单显示页面
            Response.Write("<script language=javascript>window.location.href='order.aspx?oid=" + orderid + "';</script>");
            Response.End();

        }//end PayByCardInProfessionArea()

        //礼品卡支付
        private decimal _payMoneyByCard = 0;
        /// <summary>
        /// Parses cardpaymoney the first time it is read and caches it; a missing or empty field
        /// gives 0. The cache is only used once the value is above 0, so 0 or a negative value is
        /// parsed again on each read. decimal.Parse throws on non-numeric text.
        /// </summary>
        private decimal PayMoneyByCard
        {
            get
            {
                if (_payMoneyByCard > 0) return _payMoneyByCard;
                if (string.IsNullOrEmpty(Request.Form["cardpaymoney"]))
                {
                    return 0;
                }
                else
                {
                    _payMoneyByCard = decimal.Parse(Request.Form["cardpaymoney"]);
                    return _payMoneyByCard;
                }

            }
            set { _payMoneyByCard = value; }
        }

        //现金及网络转账支付
        private decimal _payMoneyByOther = 0;
        /// <summary>
        /// Same lazy parse-and-cache rule as PayMoneyByCard, but for the paymoney field.
        /// </summary>
        private decimal PayMoneyByOther
        {
            get
            {
                if (_payMoneyByOther > 0) return _payMoneyByOther;
                if (string.IsNullOrEmpty(Request.Form["paymoney"]))
                {
                    return 0;
                }
                else
                {
                    _payMoneyByOther = decimal.Parse(Request.Form["paymoney"].ToString());
                    return _payMoneyByOther;
                }

            }
            set { _payMoneyByOther = value; }
        }


        /// <summary>
        /// 初始化客户信息
        /// </summary>
        private void InitReseiveClient()
        {
            // When chk1 is "1", the buyer fields are copied into the recipient fields, and
            // address1 is prefixed with the ddlProvence and ddlArea values. Otherwise the separate
            // recipient fields are used.
            if (Request.Form["chk1"] == "1")
            {
                cname1 = Request.Form["cname"];
                email1 = Request.Form["email"];
                omsg1 = Request.Form["omsg"];
                phone1 = Request.Form["phone"];
                content1 = Request.Form["content"];
                post1 = Request.Form["post"];
                tel1 = Request.Form["tel"];
                address1 = Request.Form["ddlProvence"] + Request.Form["ddlArea"] + Request.Form["address"];
            }
            else
            {
                cname1 = Request.Form["cname1"];
                email1 = Request.Form["email1"];
                omsg1 = Request.Form["omsg1"];
                phone1 = Request.Form["phone1"];
                content1 = Request.Form["content1"];
                post1 = Request.Form["post1"];
                tel1 = Request.Form["tel1"];
                address1 = Request.Form["address1"];
            }

            // A missing senddate defaults to three days after today in yyyy-MM-dd form.
            this.sendDate = Request.Form["senddate"];
            if (string.IsNullOrEmpty(this.sendDate))
                this.sendDate = DateTime.Now.AddDays(3).ToString("yyyy-MM-dd");

            // A blank recipient name sends the visitor to index.aspx and ends the request before
            // any order is written.
            if (string.IsNullOrEmpty(cname1))
            {
                Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                Response.End();
            }
        }

        /// <summary>
        /// 其他方式支付（礼品卡金额及现金）
        /// </summary>
        private void PayByOther()
        {
            //缺省的用户ID为0
            string memberId = "0";//定义一个空字符串，记录会员帐号
            // Unlike the card path, the member id is settled before the totalprice check.
            if (UserMemberId != null)
                memberId = UserMemberId;

            if (Request.Form["totalprice"] == null)
            {
                //如果总金额为空则返回主页
                Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                Response.End();
            }

            InitReseiveClient();//初始化收货人信息

            string orderid;//定义一个空字符串，记录订单号
            orderid = Gift.BLL.re.maxid("", "DB_Order", "orderid");
            string ordercode;
            ordercode = Request.Form["ordercode"];//记录订单编号
            sumprice = Request.Form["totalprice"];//购买总金额
            cardprice = PayMoneyByCard.ToString();
            // The gift-card amount may not exceed the summed face values of the listed cards. With
            // no list the limit is 0, so any positive cardpaymoney fails; cards worth 100 and 50
            // allow up to 150.
            if (PayMoneyByCard > (UserCardCodeList == null ? 0 : UserCardCodeList.Sum(uc => decimal.Parse(uc.UserCardPrice))))
            {
                //如果礼品卡支付金额超过已登录的卡面值，则返回！
                Response.Write("<script language=javascript>alert('购买失败!');window.location.href='index.aspx';</script>");
                Response.End();
            }

            // Because of the value order in the insert below, flag lands in the pay column and
            // scoreprice in the ship column.
            string flag = "6";

            string scoreprice;
            string tempScorePrice;
            string cardid;
            string proscore;

            proscore = "0";
            cardid = "0";
            scoreprice = "0";
            tempScorePrice = "0";
            // Each payment path hides these two cells on this page.
            tdTotal.Visible = false;
            tdTotalPrice.Visible = false;

            //此处需要计算现金总计
            totalprice = Convert.ToString(decimal.Parse(sumprice) - decimal.Parse(cardprice));

            // totalprice is the part not covered by cards: a posted 200 with cardpaymoney 150
            // gives 50, stored as a quoted string. No card is closed and no tbOrderAccount row is
            // written on this path.
            string sql = "insert into DB_Order (orderid,ordercode,memberid,pay,ship,states,cname,tel,phone,post,address,email,content,cname1,tel1,phone1,post1,address1,email1,ordertime,sendDate,languages,totalprice,cardprice,scoreprice,cardid,orderscore) values ("
            + orderid + ",'" + SqlQuote(ordercode) + "'," + memberId + ",'" + flag + "'," + scoreprice + ",0,'" + SqlQuote(Request.Form["cname"]) + "','"
            + SqlQuote(Request.Form["tel"]) + "','" + SqlQuote(Request.Form["phone"]) + "','" + SqlQuote(Request.Form["post"]) + "','" + SqlQuote(Request.Form["address"]) + "','"
            + SqlQuote(Request.Form["email"]) + "','" + SqlQuote(Request.Form["content"]) + "','" + SqlQuote(cname1) + "','" + SqlQuote(tel1) + "','" + SqlQuote(phone1) + "','"
            + SqlQuote(post1) + "','" + SqlQuote(address1) + "','" + SqlQuote(email1) + "','" + DateTime.Now + "','" + SqlQuote(sendDate) + "' ,1,'" + totalprice + "',"
            + cardprice + "," + tempScorePrice + "," + cardid + "," + proscore + ")" + ";";

            SQLAccess.DoSql(sql);

            //修订库存
            string debugSql;
            debugSql = " update DB_Shoppro set proku1 = isnull(proku1,0) - db_Car.pronum "
                            + " from DB_Shoppro,db_Car "
                            + " where DB_Shoppro.proid = db_Car.productid  "
                            + " and db_Car.carid in(" + SqlIdList(Request.Form["carid"]) + ")"
                            + " ; update DB_Car set flag=1,orderid=" + orderid + " where carid in(" + SqlIdList(Request.Form["carid"]) + ")";

            // Stock and cart updates run as a separate call after the order insert, the same as in
            // the card path.
            SQLAccess.DoSql(debugSql);
            Response.Write("<script>('购买成功！')</script>");
            // The card list is cleared here even though this path changed no card state.
            UserCardCodeList = null;

            //创建订单成功！跳转到订单显示页面
            Response.Write("<script language=javascript>window.location.href='order.aspx?oid=" + orderid + "';</script>");
            Response.End();
        }//end PayByOther()

        /// <summary>
        /// 会员卡支付产品
        /// </summary>
        private void PayByMemberCard()
        {

            //缺省的用户ID为0
            string memberId = "0";//定义一个空字符串，记录会员帐号
            // Page_Load only calls this when UserMemberId is set, so memberId is normally that id;
            // it is later parsed with int.Parse.
            if (UserMemberId != null)
                memberId = UserMemberId;

            if (Request.Form["totalprice"] == null)
            {
                //如果总金额为空则返回主页
                Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                Response.End();
            }



            // Runs before the balance deduction, so a blank recipient ends the request without
            // charging the member.
            InitReseiveClient();//初始化收货人信息

            string orderid;//定义一个空字符串，记录订单号
            orderid = Gift.BLL.re.maxid("", "DB_Order", "orderid");
            string ordercode;
            ordercode = Request.Form["ordercode"];//记录订单编号

            // The charge comes from the cart in the database, not the posted total. Below 100 a
            // fee of 10 is added, so a cart of 80 charges 90 and a cart of 120 charges 120.
            decimal cartTotal = CartTotal(SqlIdList(Request.Form["carid"]));
            if (cartTotal < 100)
                sumprice = (cartTotal + 10).ToString();
            else
            {
                sumprice = cartTotal.ToString();
            }
            // cardprice is set equal to sumprice, so totalprice below is always 0.
            cardprice = sumprice;
            string flag = "15";
            //会员支付产品金额  
            int cardcode = theMemberAccount.UserSpendMoney(int.Parse(memberId), decimal.Parse(sumprice));
            if (cardcode < 0)
            {
                Response.Write("<script>alert('余额不足，购买失败！')</script>");
                Response.Write("<script language=javascript>window.location.href='index.aspx';</script>");
                Response.End();
            }

            string scoreprice;
            string tempScorePrice;
            string cardid;
            string proscore;

            proscore = "0";
            cardid = "0";
            scoreprice = "0";
            tempScorePrice = "0";
            tdTotal.Visible = false;
            tdTotalPrice.Visible = false;

            //此处需要计算现金总计
            totalprice = Convert.ToString(decimal.Parse(sumprice) - decimal.Parse(cardprice));

            // Same layout as in PayByOther: flag "15" lands in pay, scoreprice in ship, and the
            // full charge in cardprice.
            string sql = "insert into DB_Order (orderid,ordercode,memberid,pay,ship,states,cname,tel,phone,post,address,email,content,cname1,tel1,phone1,post1,address1,email1,ordertime,sendDate,languages,totalprice,cardprice,scoreprice,cardid,orderscore) values ("
            + orderid + ",'" + SqlQuote(ordercode) + "'," + memberId + ",'" + flag + "'," + scoreprice + ",0,'" + SqlQuote(Request.Form["cname"]) + "','"
            + SqlQuote(Request.Form["tel"]) + "','" + SqlQuote(Request.Form["phone"]) + "','" + SqlQuote(Request.Form["post"]) + "','" + SqlQuote(Request.Form["address"]) + "','"
            + SqlQuote(Request.Form["email"]) + "','" + SqlQuote(Request.Form["content"]) + "','" + SqlQuote(cname1) + "','" + SqlQuote(tel1) + "','" + SqlQuote(phone1) + "','"
            + SqlQuote(post1) + "','" + SqlQuote(address1) + "','" + SqlQuote(email1) + "','" + DateTime.Now + "','" + SqlQuote(sendDate) + "' ,1,'" + totalprice + "',"
            + cardprice + "," + tempScorePrice + "," + cardid + "," + proscore + ")" + ";";

            SQLAccess.DoSql(sql);

            //修订库存
            string debugSql;
            debugSql = " update DB_Shoppro set proku1 = isnull(proku1,0) - db_Car.pronum "
                            + " from DB_Shoppro,db_Car "
                            + " where DB_Shoppro.proid = db_Car.productid  "
                            + " and db_Car.carid in(" + SqlIdList(Request.Form["carid"]) + ")"
                            + " ; update DB_Car set flag=1,orderid=" + orderid + " where carid in(" + SqlIdList(Request.Form["carid"]) + ")";

            // Adjusts stock and tags the cart rows with this orderid so BindForm can list them.
            SQLAccess.DoSql(debugSql);

            Response.Write("<script>('购买成功！')</script>");
            // Clears any card list left from an earlier login, as the other paths do.
            UserCardCodeList = null;
            //创建订单成功！跳转到订单显示页面
            Response.Write("<script language=javascript>window.location.href='order.aspx?oid=" + orderid + "';</script>");
            Response.End();
        }


        /// <summary>
        /// 填充生成订单的页面
        /// </summary>
        private void BindForm()
        {
            // Loads the order only when its memberid is 0 or the current member's id. The oid is
            // cut down to digits and commas before it goes into the query.
            DataTable order = SQLAccess.GreatDs("select orderid,ordercode,pay,ship,cname,tel,phone,post,address,email,content,cardprice,scoreprice,cname1,cardid,orderscore,tel1,phone1,post1,address1,email1,content1,ordertime,sendDate from DB_Order where orderid=" + SqlIdList(Request.QueryString["oid"]) + " and memberid in (0," + (UserMemberId ?? "0") + ")").Tables[0];
            // With no matching row, every display field keeps its default value.
            if (order.Rows.Count > 0)
            {
                this.ocode = order.Rows[0]["ordercode"].ToString();//订单编号
                this.otime = order.Rows[0]["ordertime"].ToString();//日间

                this.cardprice = order.Rows[0]["cardprice"].ToString();
                this.orderscore = order.Rows[0]["orderscore"].ToString();
                //客户同上
                this.omsg = "姓 名 : " + order.Rows[0]["cname"].ToString() + "<br />联系电话 : " + order.Rows[0]["tel"].ToString() + "<br />手 机 :" + order.Rows[0]["phone"].ToString() + "<br /> ";

                // Builds the recipient block shown on the page from the stored recipient fields
                // and senddate.
                this.omsg1 = "姓 名 : " + order.Rows[0]["cname1"].ToString() + "<br />收货地址 : " + order.Rows[0]["address1"].ToString() + "<br />联系电话 : " + order.Rows[0]["tel1"].ToString() + "<br />手 机 : " + order.Rows[0]["phone1"].ToString() + "<br />送货时间 :" + order.Rows[0]["senddate"].ToString() + "<br />";

                this.content1 = order.Rows[0]["content1"].ToString();//备注

                // The stored pay value is used as the payid list. Only the first matching DB_Pay
                // row is shown, as one list item with its name and paycontent.
                DataTable pay = SQLAccess.GreatDs("select payname,pay,paycontent from DB_Pay where payid in (" + order.Rows[0]["pay"].ToString() + ")").Tables[0];
                this.opay = "<ul>";
                if (pay.Rows.Count > 0)
                {
                    this.opay = this.opay + "<li>" + pay.Rows[0][0].ToString() + "<br/>" + pay.Rows[0][2].ToString() + "</li>";
                }
                this.opay = this.opay + "</ul>";

                // Only the shipping name is kept; oship stays empty when no DB_Shipping row
                // matches.
                DataTable ship = SQLAccess.GreatDs("select shippingname,shippingcontent,shippingpay from DB_Shipping where shippingid=" + order.Rows[0]["ship"].ToString()).Tables[0];//送货方式

                if (ship.Rows.Count > 0)
                {
                    this.oship = ship.Rows[0][0].ToString();
                }
                //名称 编号 价格 数量 图片 属性
                DataTable theCar = SQLAccess.GreatDs("select DB_Car.carid,DB_Car.pronum,DB_Car.price,DB_Car.sumprice,DB_Car.contents,DB_Shoppro.typeid,DB_Shoppro.proname,DB_Shoppro.proprice1,DB_Shoppro.propic2,DB_Shoppro.proid  from DB_Car inner join DB_Shoppro on DB_Car.productid=DB_Shoppro.proid where DB_Car.flag=1 and DB_Car.orderid=" + order.Rows[0]["orderid"].ToString()).Tables[0];
                // Lists only cart rows with flag 1 tagged with this orderid, which are the rows
                // the payment paths updated.
                if (theCar.Rows.Count > 0)
                {
                    foreach (DataRow dr in theCar.Rows)
                    {
                        // sumprice starts at "0" and adds each row's sumprice as a float,
                        // formatted with {0:f} each time. For example, rows of 30 and 45.5 give
                        // "75.50".
                        this.sumprice = string.Format("{0:f}", (Convert.ToSingle(this.sumprice) + Convert.ToSingle(dr["sumprice"])));
                        this.carmsg = this.carmsg + "<tr>";
                        // Each row's image and name link to products_details.aspx by typeid and
                        // proid, with the image taken from uploadfile/product.
                        this.carmsg = this.carmsg + "<td bgcolor='#FFFFFF'><a href='products_details.aspx?tid=" + dr["typeid"].ToString() + "&pid=" + dr["proid"].ToString() + "' target=_blank><img src='../uploadfile/product/" + dr["propic2"].ToString() + "' align='left' border='0' width='106px' /></a></td>";
                        this.carmsg = this.carmsg + "<td bgcolor='#FFFFFF'><a href='products_details.aspx?tid=" + dr["typeid"].ToString() + "&pid=" + dr["proid"].ToString() + "' class='blue' target=_blank>" + dr["proname"].ToString() + "</a><br /><br/>" + dr["contents"].ToString() + "</td>";
                        this.carmsg = this.carmsg + "<td bgcolor='#FFFFFF'>" + string.Format("{0:f}", dr["price"]) + "元</td>";
                        this.carmsg = this.carmsg + "<td bgcolor='#FFFFFF'>" + dr["pronum"].ToString() + "</td>";
                        this.carmsg = this.carmsg + "<td bgcolor='#FFFFFF'>" + string.Format("{0:f}", dr["sumprice"]) + " 元</td>";
                        this.carmsg = this.carmsg + "</tr>";
                    }
                }
                // Uses the cardprice stored on the order, read before it may be replaced below.
                // For example, 75.50 - 75.50 gives "0.00".
                this.totalprice = string.Format("{0:f}", (decimal.Parse(this.sumprice) - decimal.Parse(this.cardprice)));//购物总金额

                // When a card list is present, the shown card amount and description come from the
                // listed cards instead of the order row.
                if (UserCardCodeList != null)
                {
                    decimal realCardAmount = 0;
                    string usedCardCode = "";
                    for (int i = 0; i < UserCardCodeList.Count; i++)
                    {
                        realCardAmount += decimal.Parse(UserCardCodeList[i].UserCardPrice);
                        usedCardCode += UserCardCodeList[i].UserCardCode + ",";
                    }
                    // Cuts the trailing comma left by the loop above.
                    usedCardCode = usedCardCode.Substring(0, usedCardCode.Length - 1);
                    payDescription = "礼品卡卡号：" + usedCardCode + " 支付金额：" + realCardAmount.ToString();
                    this.cardprice = realCardAmount.ToString();
                }
                else
                {
                    //未使用充值卡
                    payDescription =  " 账户支付金额：" + string.Format("{0:f}", this.cardprice)+"<br/>";
                }
            }
        }

        /// <summary>
        /// Page controls; each payment path hides tdTotal and tdTotalPrice.
        /// </summary>
        protected HtmlHead Head1;
        protected head head_1;
        protected leftimg leftimg_1;
        protected category category_1;
        protected leftimgs leftimgs_1;
        protected HtmlTableCell tdTotal;
        protected HtmlTableCell tdTotalPrice;
        /// <summary>
        /// Public string state filled by InitReseiveClient, the payment paths and BindForm.
        /// cardprice, orderscore, sumprice and totalprice start at "0" because the code parses some
        /// of them as numbers.
        /// </summary>
        public string address1 = "";
        public string payDescription = "";
        public string cardprice = "0";
        public string carmsg = "";
        public string cname = "";
        public string cname1 = "";
        public string content = "";
        public string email = "";
        public string email1 = "";
        public string ocard = "";
        public string ocode = "";
        public string content1 = "";
        public string omsg = "";
        public string omsg1 = "";
        public string opay = "";
        public string orderscore = "0";
        public string oscore = "";
        public string oship = "";
        public string otime = "";
        public string phone = "";
        public string phone1 = "";
        public string post1 = "";
        public string scoremsg = "未使用积分";
        public string sumprice = "0";
        public string tel = "";
        public string tel1 = "";
        public string totalprice = "0";
        public string ordercode = "";
        public string sendDate = "";
        /// <summary>
        /// Data-access objects created once per page instance; theMemberAccount performs the
        /// balance deduction in PayByMemberCard.
        /// </summary>
        Gift.DAL.OrderAccount theOrderAccount = new Gift.DAL.OrderAccount();
        Gift.DAL.MemberAccount theMemberAccount = new Gift.DAL.MemberAccount();
        Gift.DAL.Member theMember = new Gift.DAL.Member();
        protected bottom bottom_1;
    }
}
