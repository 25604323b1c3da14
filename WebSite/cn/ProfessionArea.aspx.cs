/*
 * Drives the gift-card zone page, where a visitor enters a card number and password to browse and
 * buy zone products. A validated card is appended to UserCardCodeList, which is inherited from the
 * base page, and only cards of the first card's type are accepted. If the request names a product
 * (pid), the card type must match that product's zone type. The product then goes into the DB_Car
 * cart row keyed by the first card's code, and the browser moves on to the account page. Paging
 * and the product list read UserCardCodeList to show the summed card balance and to filter
 * products by card type. The exit link clears the list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.cn
{
    public partial class ProfessionArea : BasePage
    {
        private readonly Gift.DAL.Card theCard = new Gift.DAL.Card();
        private readonly Gift.DAL.OrderAccount theOrderAccount = new Gift.DAL.OrderAccount();
        private readonly Gift.DAL.Shoppro theShoppro = new Gift.DAL.Shoppro();

        public string sLoginMessage = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Recorded on every request, postbacks included, so the latest page path and query are
            // always in the session.
            Session["backHref"] = Request.Url.PathAndQuery;
            if (!IsPostBack)
            {
                // The prompt to enter a card appears only when a msg query value is present and no
                // card is held yet.
                if (!string.IsNullOrEmpty(Request.QueryString["msg"]) && UserCardCodeList == null)
                {
                    sLoginMessage = "<font color='red' size='3'>提示：请输入礼品卡卡号和密码，到专区选取您要兑换的商品！</font>";
                }

                if (UserCardCodeList != null)
                {
                    lbtnExit.Visible = true;
                }
                else
                {
                    lbtnExit.Visible = false;
                }

                // A product request without isView hides the category and product list, leaving
                // the login form to pick up that product.
                if (!string.IsNullOrEmpty(Request.QueryString["pid"]) && string.IsNullOrEmpty(Request.QueryString["isView"]))
                {
                    category_1.Visible = false;
                    productsList.Visible = false;
                }
                else
                {
                    BuildProductList();
                }
            }
        }

        protected void txtSubmit_Click(object sender, EventArgs e)
        {
            //判断验证码
            if (Session["checkCode"] == null || string.Compare(txtValidate.Text.Trim(), Session["checkCode"].ToString()) != 0)
            {
                Response.Write("<script language='javascript'>alert('验证码不正确！请重新输入！');window.location.href='ProfessionArea.aspx';</script>");
                // Response.End ends the request here, so the card lookup below never runs after a
                // wrong code. The same holds for every Response.End in this method.
                Response.End();
            }

            // Returns null when no card matches the trimmed number and password, which leads to
            // the final else branch.
            Gift.Model.dbCard cardModel = theCard.GetModel(txtCardCode.Text.Trim(), txtPassword.Text.Trim());
            if (cardModel != null)
            {
                // Clearing the member id keeps the card list as the identity used for the cart
                // below.
                UserMemberId = null;

                //未激活
                if (cardModel.states == 0)
                {
                    Response.Write("<script language='javascript'>alert('该卡还未激活，请先开卡后才能使用！');window.location.href='ProfessionArea.aspx';</script>");
                    Response.End();
                }
                    //已使用
                else if (cardModel.states == 2)
                {
                    Response.Write("<script language='javascript'>alert('该卡已被使用！');window.location.href='ProfessionArea.aspx';</script>");
                    Response.End();
                }
                    //已失效
                else if (cardModel.states == 3)
                {
                    Response.Write("<script language='javascript'>alert('该卡已失效！');window.location.href='ProfessionArea.aspx';</script>");
                    Response.End();
                }
                    //已发放
                else if (cardModel.states == 4)
                {
                    Response.Write("<script language='javascript'>alert('该卡还未激活,请先开卡后才能使用！');window.location.href='ProfessionArea.aspx';</script>");
                    Response.End();
                }
                else if (cardModel.endtime < DateTime.Now.Date)
                {
                    if (cardModel.lasttime >= DateTime.Now.Date)
                    {
                        Response.Write("<script language='javascript'>alert('该卡的专区有效时间已过,只能到礼品商城兑换商品！');window.location.href='ProfessionArea.aspx';</script>");
                        Response.End();
                    }
                    else
                    {
                        Response.Write("<script language='javascript'>alert('该卡已失效！');window.location.href='ProfessionArea.aspx';</script>");
                        Response.End();                       
                    }
                }
                else if (cardModel.states == 1)
                {
                    productsList.CurrentPageIndex = 0;

                    #region 礼品卡

                    //如果存在礼品卡列表信息
                    if (UserCardCodeList != null)
                    {
                        Gift.Model.UserCard userCard = new Gift.Model.UserCard();

                        Gift.DAL.Card cardBll = new Gift.DAL.Card();

                        //如果该类型是同类卡,则添加到列表中,否则提示
                        if (UserCardCodeList[0].UserCardTypeId == cardModel.cardtypeId.ToString())
                        {
                            bool bExis = false;
                            foreach (Gift.Model.UserCard u in UserCardCodeList)
                            {
                                if (u.UserCardCode == txtCardCode.Text.Trim())
                                {
                                    bExis = true;
                                }
                            }
                            // Entering the same card number twice is silently ignored, and
                            // processing continues as if it had been added.
                            if (!bExis)
                            {
                                userCard.UserCardId = cardModel.cardid.ToString();
                                userCard.UserCardCode = txtCardCode.Text.Trim();
                                userCard.UserCardPassword = txtPassword.Text.Trim();
                                userCard.UserCardPrice = cardModel.cardprice.ToString();
                                userCard.UserCardTypeId = cardModel.cardtypeId.ToString();

                                //添加到列表中
                                UserCardCodeList.Add(userCard);
                            }

                        }
                        else
                        {
                            Response.Write("<script language='javascript'>alert('只能添加同类卡！');window.location.href='ProfessionArea.aspx';</script>");
                            Response.End();
                        }
                    }
                        #endregion

                        #region 没有礼品卡列表信息则实例化然后添加信息
                    else
                    {
                        UserCardCodeList = new List<Gift.Model.UserCard>();

                        Gift.Model.UserCard userCard = new Gift.Model.UserCard();

                        userCard.UserCardId = cardModel.cardid.ToString();
                        userCard.UserCardCode = txtCardCode.Text.Trim();
                        userCard.UserCardPassword = txtPassword.Text.Trim();
                        userCard.UserCardPrice = cardModel.cardprice.ToString();
                        userCard.UserCardTypeId = cardModel.cardtypeId.ToString();

                        //添加到列表中
                        UserCardCodeList.Add(userCard);
                    }
                    #endregion

                    divLogin.Visible = false;
                    lbtnExit.Visible = true;

                    #region 同卡类型购买
                    // The card has already been added to the list before this check. The lookup
                    // maps the product's ProfessionAreaTypeId to a card type, and Rows[0] throws
                    // if the product has no matching type.
                    if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
                    {
                        DataTable dt = new DataTable();

                        dt = SQLAccess.GreatDs(" select CT.id from tbCardType CT join DB_Shoppro S on CT.ProfessionAreaTypeId = S.ProfessionAreaTypeId where S.proid=" + int.Parse(Request.QueryString["pid"])).Tables[0];

                        if (cardModel.cardtypeId != int.Parse(dt.Rows[0]["id"].ToString()) )
                        {
                            // A card of another type is sent back to the product list instead of
                            // buying; the pid is passed on as sid.
                            Response.Redirect("ProfessionArea.aspx?page=1&sid="+Request.QueryString["pid"]);
                            return;
                        }
                    }
                    #endregion

                    if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
                    {
                        if (re.ReadCookie("tempno") == null || re.ReadCookie("tempno") == "")
                        {
                            // Bumps the shared DB_Temp counter and keeps its new value as the
                            // tempno cookie. Any error is swallowed, which leaves the cookie
                            // unset.
                            try
                            {
                                SQLAccess.DoSql("update DB_Temp set tempid=tempid+1");
                                string sql1 = "select tempid from DB_Temp";
                                DataTable dt1 = SQLAccess.GreatDs(sql1).Tables[0];
                                //写入记录                             
                                re.WriteCookie("tempno", dt1.Rows[0][0].ToString(), 360);
                            }
                            catch
                            {
                            }
                        }
                        //判断购物车中是否已经存在该商品 
                        string proid = "0";
                        string price = "0";
                        string sContent = "";
                        string pronum = "0";
                        proid = int.Parse(Request.QueryString["pid"]).ToString();
                        DataTable proTable = SQLAccess.GreatDs("select iscuxao,proprice1,proprice4 from DB_Shoppro where proid=" + proid).Tables[0];
                        // Uses proprice4 when iscuxao is true, and proprice1 otherwise.
                        price = (Convert.ToBoolean(proTable.Rows[0]["iscuxao"]) ? proTable.Rows[0]["proprice4"] : proTable.Rows[0]["proprice1"]).ToString();
                        // The content query value must be present, or ToString throws. Single
                        // quotes are doubled so the text fits inside a SQL string literal.
                        sContent = Request.QueryString["content"].ToString().Replace("'", "''");
                        // decimal.Parse rejects a missing or non-numeric pronum with an exception.
                        // A valid value is written back in its parsed form.
                        pronum = decimal.Parse(Request.QueryString["pronum"]).ToString();

                        string sUserCode = string.Empty;
                        // Identity precedence is the first card's code, then the member id, then
                        // the tempno cookie, with "0" if all are empty.
                        if (UserCardCodeList != null)
                        {
                            sUserCode = UserCardCodeList[0].UserCardCode;
                        }
                        else if (UserMemberId != null)
                        {
                            sUserCode = UserMemberId;
                        }
                        else
                        {
                            sUserCode = re.ReadCookie("tempno");
                        }

                        if (string.IsNullOrEmpty(sUserCode))
                        {
                            sUserCode = "0";
                        }
                        sUserCode = sUserCode.Replace("'", "''");

                        // A cart line matches only on the same product, owner code, content text
                        // and flag 0, so different content gives a separate line.
                        string sql = "select top 1 carid,pronum,price,score from DB_Car where productid=" + proid + " and temp='" + sUserCode + "' and contents='" + sContent + "' and flag=0";
                        string sqlstr;
                        DataTable dt2 = SQLAccess.GreatDs(sql).Tables[0];
                        if (dt2.Rows.Count > 0)
                        {
                            // The new quantity replaces the old one instead of adding to it, and
                            // the totals are recomputed from the stored unit price and score. For
                            // example, pronum 3 at price 12.5 gives a sumprice of 37.5.
                            sqlstr = "update DB_Car set pronum=" + pronum + ",sumprice=" + System.Convert.ToString((System.Convert.ToSingle(pronum) * System.Convert.ToSingle(dt2.Rows[0]["price"]))) + ",sumscore=" + System.Convert.ToString((System.Convert.ToSingle(pronum) * System.Convert.ToSingle(dt2.Rows[0]["score"]))) + " where carid=" + dt2.Rows[0]["carid"].ToString() + "";
                        }
                        else
                        {
                            // A new line takes the current unit price, memberid 0 and zero score,
                            // so sumscore starts at 0.
                            sqlstr = "insert into DB_Car (productid,memberid,pronum,state,flag,price,contents,temp,sumprice,score,sumscore) values (" + proid + ",0," + pronum + ",0,0," + price + ",'" + sContent + "','" + sUserCode + "'," + System.Convert.ToString((System.Convert.ToSingle(pronum) * System.Convert.ToSingle(price))) + ",0,0)";
                        }
                        SQLAccess.DoSql(sqlstr);
                        Response.Write("<script language='javascript'>window.location.href='account.aspx?type=1&sid=2';</script>");
                        Response.End();
                    }
                    // Reached only when no product was requested; it sends the browser back to the
                    // first page of the list.
                    Response.Redirect("ProfessionArea.aspx?page=1&sid=2");

                }
                else
                {
                    // Catches any state not handled above (not 0 through 4 and not 1) and reports
                    // it as used.
                    Response.Write("<script language='javascript'>alert('该卡已被使用！');window.location.href='ProfessionArea.aspx?sid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["sid"]) + "';</script>");
                    Response.End();
                }

            }
            else
            {
                Response.Write("<script language='javascript'>alert('卡号或密码不正确！');window.location.href='ProfessionArea.aspx?sid=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["sid"]) + "';</script>");
                Response.End();

            }
        }

        /// <summary>
        /// 卡类型id
        /// </summary>
        /// <param name="iCardTypeId"></param>
        private void BuildProductList(int iCardTypeId)
        {
            // Binds nothing when the returned DataSet has no tables, which leaves the list as it
            // was.
            DataSet ds = theShoppro.GetListByCardTypeId(iCardTypeId);
            if (ds.Tables.Count > 0)
            {
                productsList.DataSource = ds.Tables[0].DefaultView;
                productsList.DataBind();
            }
        }

        private void BuildProductList()
        {
            // Lists products for the typeid query value, without any card-type filter.
            DataSet ds = theShoppro.GetListForProfession(Request.QueryString["typeid"]);
            if (ds.Tables.Count > 0)
            {
                productsList.DataSource = ds.Tables[0].DefaultView;
                productsList.DataBind();
            }
        }

        protected void PageChanged(object sender, DataGridPageChangedEventArgs e)
        {
            productsList.CurrentPageIndex = e.NewPageIndex;

            // While cards are held, the balance shown is the sum of their prices, for example 100
            // + 200 gives 300. The list is then filtered by the first card's type.
            if (UserCardCodeList != null)
            {
                decimal iCardTotalPrice = 0;

                for (int i = 0; i < UserCardCodeList.Count; i++)
                {
                    iCardTotalPrice += decimal.Parse(UserCardCodeList[i].UserCardPrice);
                }

                lblMoneyMessage.Text = "您的礼品卡余额为:" + iCardTotalPrice.ToString() + ",请选取您要购买的商品！";

                // The card is looked up again with the stored number and password to get its type.
                // A null result would make the next line throw.
                Gift.Model.dbCard _dbCard = theCard.GetModel(UserCardCodeList[0].UserCardCode, UserCardCodeList[0].UserCardPassword);

                BuildProductList(_dbCard.cardtypeId);
            }
            else
            {
                BuildProductList();
            }
        }

        protected void productsList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only data rows are touched; header, footer and separator items are left alone.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label price = (Label)e.Item.FindControl("price");
                Label Label1 = (Label)e.Item.FindControl("Label1");
                // A zero price, written as "0" or "0.00", is replaced with the text of Label1 from
                // the same row.
                if (price.Text == "0" || price.Text == "0.00")
                {
                    price.Text = Label1.Text;
                }
                System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Item.FindControl("Image2");
                if (img.ImageUrl.ToString() == "")
                {
                    // An empty image URL falls back to a default file under uploadfile/banner,
                    // whose name comes from info.info1.
                    img.ImageUrl = "../uploadfile/banner/" + info.info1("", "shopmopic");
                }
            }
        }

        protected void lbtnExit_Click(object sender, EventArgs e)
        {
            // Dropping the list also hides the summed balance and the card-type filter on later
            // requests.
            UserCardCodeList = null;
            Response.Redirect("index.aspx");
        }
    }
}
