/*
 * Renders a product detail page and adds that product to a shopping cart. On a first request,
 * Page_Load logs the visitor's IP for the product and reads picture sizes from DB_Shopconfig. It
 * can prefix a breadcrumb from the sid value, then calls Bind, which fills the public string
 * fields from DB_Shoppro, DB_Productclass, DB_Shoppic and DB_Spe, and finally bumps the click
 * count. ImageButton1_Click checks the product's flags against the visitor's card or member state
 * and redirects by script when they don't fit. Otherwise it picks a cart owner and inserts or
 * updates a DB_Car row, then goes to account.aspx. SqlNumber, SqlText and UrlArg shape request
 * values before they enter SQL or script text.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.DAL;

namespace WebSite.cn
{
    public partial class products_details : BasePage
    {
        /// <summary>
        /// Picture width and height for registerImage. Page_Load overwrites them from shopwidth1
        /// and shopheight1 before Bind runs, and Bind passes them through Convert.ToSingle, so they
        /// must stay numeric text.
        /// </summary>
        public string h3 = "0";
        public string h4 = "0";
        public string proimg = "";
        public string pic = "";
        public string imgs = "";
        public string images = "";
        public string proname = "";
        public string procode = "";
        public string propinpai = "";
        public string proprice3 = "0"; //市场价
        public string proprice1 = "0";//大家价
        /// <summary>
        /// Holds the raw column text, while proprice1 holds the same value formatted with two
        /// decimals.
        /// </summary>
        public string price = "0";//购物车里的价格
        public string SPriceName = "";
        public string proscore = "0";
        public string classnames = "";
        public string typename = "";
        public string clicps = "";
        public string prosize = "";
        public string prosizea = "";
        public string prosizeb = "";
        public string procolor = "";
        public string procolora = "";
        public string procolorb = "";
        public string clicks = "0";

        /// <summary>
        /// Used only by ImageButton1_Click to load the product model whose flags decide who may add
        /// it to the cart.
        /// </summary>
        private readonly Shoppro theShoppro = new Shoppro();

        /// <summary>
        /// Runs only when a pid is present. If no DB_Shoppro row matches, every field keeps its
        /// default. Each field is built by string concatenation, so Bind must run once per request.
        /// </summary>
        private void Bind()
        {
            DataTable dt = new DataTable();
            DataTable dtc = new DataTable();
            DataTable dt1=new DataTable();

            dt = SQLAccess.GreatDs("select proid,typeid,proname,iscuxao,procode,propinpai,procontent,proprice4,proprice1,prokey,proprice3,propic1,proscore1,propic2,clicks,procontenten,parameter_3,parameter_4,parameter_5,parameter_6,parameter_7,para_3,para_03,para_6,para_06,para_2,para_02,para_4,para_04,para_1,para_01,para_9,para_09,para_5,para_05,proisnew3 from DB_Shoppro where proid=" + SqlNumber(Request.QueryString["pid"])).Tables[0];
            if (dt.Rows.Count > 0)
            {
                proname = dt.Rows[0]["proname"].ToString();
                procode = dt.Rows[0]["procode"].ToString();
                // "{0:f}" gives two decimals in the current culture, e.g. 12.5 becomes "12.50".
                proprice3 = String.Format("{0:f}", dt.Rows[0]["proprice3"]);
                proprice1 = String.Format("{0:f}", dt.Rows[0]["proprice1"]);
                price = dt.Rows[0]["proprice1"].ToString();
                // A boolean column prints as "True" or "False", so it is lowered before the
                // compare. The flag picks which of the two price labels is shown.
                SPriceName = dt.Rows[0]["proisnew3"].ToString().ToLower() == "true" ? "零售价：" : "兑换价：";
                proscore = dt.Rows[0]["proscore1"].ToString();
 
                // The list runs from the product's own class up to the root, e.g. "12|5|1". The
                // loop walks it backwards, so the breadcrumb reads 1 > 5 > 12.
                string myClassid = Displaya(dt.Rows[0]["typeid"].ToString(), "1");
                if (myClassid.ToString() != "")//上级栏目
                {
                    string[] s = myClassid.ToString().Split('|');
                    for (int i = s.Length - 1; i >= 0; i--)
                    {
                        dtc = SQLAccess.GreatDs("select classname,classid from DB_Productclass where classid=" + s[i]).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            // The product's own class is shown as a red span. Its ancestors become
                            // links to products_category.aspx.
                            if (dt.Rows[0]["typeid"].ToString() == s[i].ToString())
                            {
                                classnames = classnames + " > <span class='text_red03'>" + dtc.Rows[0]["classname"].ToString() + "</span>";
                            }
                            else
                            {
                                classnames = classnames + " > <a href='products_category.aspx?typeid=" + dtc.Rows[0]["classid"].ToString() + "'>" + dtc.Rows[0]["classname"].ToString() + "</a>";
                            }

                        }
                    }
                }
                // For a promoted product, proprice4 replaces both the shown price and the cart
                // price, while proprice3 stays as the market price.
                if (Convert.ToBoolean(dt.Rows[0]["iscuxao"]) == true)//是否促销商品
                {
                    proprice1 = String.Format("{0:f}", dt.Rows[0]["proprice4"]);

                    price = dt.Rows[0]["proprice4"].ToString();
                }
                // prokey is a comma list of size choices, and each is keyed by its position. For
                // "S,M", prosizeb becomes "2559:0;2559:1;", and prosizea gets the members '2559:0'
                // and '2559:1' separated by one comma.
                if (dt.Rows[0]["prokey"].ToString() != "")//是否有属性
                {
                   
                    string[] sees = dt.Rows[0]["prokey"].ToString().Split(',');
                    for (int i = 0; i < sees.Length; i++)
                    {
                        prosize = prosize + "<li class=' null' id='ark:2559:" + i + "' title='" + sees[i] + "'><a href='#' onclick='return sellProperty.observe(this);' cpid='2559' pvid='2559:" + i + "'><span>" + sees[i] + "</span></a><i id='ark:2559:" + i + ":i' style='display:none'>selected</i></li>";
                        prosizea = prosizea + " '2559:" + i + "' : {";
                        prosizea = prosizea + "'name' : '" + sees[i].ToString() + "',";
                        prosizea += "'cpid' : '2559',";
                        prosizea = prosizea + "'pvid' : '2559:" + i + "',";
                        prosizea += "'selected' : false,";
                        prosizea += "'instock' :  true ,";
                        prosizea += "'promotionItemMeal':false";
                        // Only the last member closes without a trailing comma, so prosizea joins
                        // into a well-formed object body.
                        if (i==sees.Length-1)
                        {
                            prosizea += "}";
                        }
                        else
                        {
                            prosizea += "},";
                        }
                        prosizeb += "2559:" + i + ";";
                    }
                }
                else
                {
                    // With no prokey, a single one-size choice at index 0 keeps the three size
                    // strings in the same shape.
                    prosize += "<li class=' null' id='ark:2559:0' title='均码'><a href='#' onclick='return sellProperty.observe(this);' cpid='2559' pvid='2559:0'><span>均码</span></a><i id='ark:2559:0:i' style='display:none'>selected</i></li> ";
                    prosizea += " '2559:0' : {";
                    prosizea += "'name' : '均码',";
                    prosizea += "'cpid' : '2559',";
                    prosizea += "'pvid' : '2559:0',";
                    prosizea += "'selected' : false,";
                    prosizea += "'instock' :  true ,";
                    prosizea += "'promotionItemMeal':false";
                    prosizea += "}";
                    prosizeb += "2559:0;";
                }
                // propic1 is the main picture, while the first thumbnail cell below shows propic2
                // and links to pic.aspx.
                images = "../../uploadfile/product/" + dt.Rows[0]["propic1"].ToString();
                proimg = "../../uploadfile/product/" + dt.Rows[0]["propic1"].ToString();
                clicks = dt.Rows[0]["clicks"].ToString();
                // Opens a script block that collects one registerImage call per extra picture. It
                // is closed after the colour section.
                imgs = "<SCRIPT>";
                pic = pic + "<TD id=original_image onmouseover=displayImage('original_image','../../uploadfile/product/" + dt.Rows[0]["propic1"].ToString() + "') class=border_2  width=20%>" + "<TABLE cellSpacing=0 cellPadding=0 border=0>" + "<TR><TD><A  href='pic.aspx?pid=" + dt.Rows[0]["proid"].ToString() + "' target=_blank><IMG   src='../../uploadfile/product/" + dt.Rows[0]["propic2"].ToString() + "' width=60px; border=0></A></TD></TR></TABLE></TD>";

                // Extra pictures come in picid order, numbered cust_image_1 onward. Backslashes in
                // picurl become forward slashes for the displayImage and registerImage paths.
                dt1 = SQLAccess.GreatDs("select * from DB_Shoppic where proid=" + re.replace(Request.QueryString["pid"]) + " order by picid asc").Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    int t = 1;
                    foreach (DataRow dr in dt1.Rows)
                    {
                        pic = pic + "<TD id=cust_image_" + t + "  onmouseover=displayImage('cust_image_" + t + "','../../uploadfile/" + dr["picurl"].ToString().Replace("\\", "/") + "') class=border_1 width=25%>" + "<TABLE cellSpacing=0 cellPadding=0 border=0>" + "<TR><TD><A  href=pic1.aspx?pid=" + dr["proid"] + "&picid=" + dr["picid"] + " target=_blank><IMG  src=../../uploadfile/" + dr["picurl"] + " width=60 border=0></A>" + "</TD></TR></TABLE></TD> ";
                        imgs = imgs + "registerImage('cust_image_" + t + "', '../../uploadfile/" + dr["picurl"].ToString().Replace("\\", "/") + "', '<a href=pic1.aspx?pid=" + dr["proid"] + "&picid=" + dr["picid"] + " target=_blank><img src=../../uploadfile/" + dr["picurl"].ToString().Replace("\\", "/") + "  width=" + Convert.ToSingle(h3) + " height=" + Convert.ToSingle(h4) + " border=0 /></a>', '" + dr["content"] + "');";
                        t = t + 1;

                        // t is raised before the test, so a row break follows the 3rd, 7th, 11th
                        // extra picture. With the main picture cell, each row holds four cells.
                        if ((t % 4) == 0)
                        {
                            pic = pic + "</tr><tr>";
                        }
                    }
                }

                // Each DB_Spe row becomes a colour-style choice keyed "2558:speid". procolorb gets
                // one entry per row whose prop joins every size key with this row's key. For
                // example, prosizeb "2559:0;2559:1;" and speid 7 give ";2559:0;2559:1;2558:7;".
                // The price, discount, point, save and stock values are fixed literals, not read
                // from the row.
                dt1 = SQLAccess.GreatDs("select * from DB_Spe where proid=" + re.replace(Request.QueryString["pid"]) + " order by speid asc").Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    int r = 1;
                    foreach (DataRow dr in dt1.Rows)
                    {
                        // A row with a spepic shows that image as the choice's background and is
                        // marked with the outofstock class. Rows without one get the plain class.
                        if (dr["spepic"].ToString() != "")
                        {
                            procolor = procolor + "<li class='outofstock' id='ark:2558:" + dr["speid"] + "' title='" + dr["spename"].ToString() + "'><a href='#' style=' background-image:url(../uploadfile/" + dr["spepic"].ToString().Replace("\\", "/") + ")' onclick='return sellProperty.observe(this);' cpid='2558' pvid='2558:" + dr["speid"] + "'><span>" + dr["spename"] + "</span></a><i id='ark:2558:" + dr["speid"] + ":i' style='display:none'>selected</i></li> ";
                        }
                        else
                        {
                            procolor = procolor + "<li class=' null' id='ark:2558:" + dr["speid"] + "' title='" + dr["spename"].ToString() + "'><a href='#' onclick='return sellProperty.observe(this);' cpid='2558' pvid='2558:" + dr["speid"] + "'><span>" + dr["spename"].ToString() + "</span></a><i id='ark:2558:" + dr["speid"] + ":i' style='display:none'>selected</i></li>";
                        }
                        procolora = procolora + " '2558:" + dr["speid"].ToString() + "' : {";
                        procolora = procolora + "'name' : '" + dr["spename"].ToString() + "',";
                        procolora += "'cpid' : '2558',";
                        procolora = procolora + "'pvid' : '2558:" + dr["speid"].ToString() + "',";
                        procolora += "'selected' : false,";
                        procolora += "'instock' :  true ,";
                        procolora += "'promotionItemMeal':false";
                        // r counts 1 to the row count, so only the final entry in procolora and
                        // procolorb drops its trailing comma.
                        if (r == dt1.Rows.Count)
                        {
                            procolora += "}";
                        }
                        else
                        {
                            procolora += "},";
                        }
                        procolorb += "{";
                        procolorb += "'detailId' : '" + r + "',";
                        procolorb += "'prop' \t: ';" + prosizeb + "2558:" + dr["speid"].ToString() + ";',";
                        procolorb += "'price' : '59.00',";
                        procolorb += "'discount' : '3.7',";
                        procolorb += "'point' : '29',";
                        procolorb += "'save'\t: '99.00',";
                        procolorb += "'stock' : '10'";
                        if (r == dt1.Rows.Count)
                        {
                            procolorb += "}";
                        }
                        else
                        {
                            procolorb += "},";
                        }
                        r = r + 1;
                    }
                }
                // procolor stays empty only when DB_Spe had no rows. A single fallback choice
                // keyed by the product id is added then, with detailId '0'.
                if (procolor == "")
                {
                    procolor = procolor + "<li class=' null' id='ark:2558:" + dt.Rows[0]["proid"] + "' title='均色'><a href='#' style=' ' onclick='return sellProperty.observe(this);' cpid='2558' pvid='2558:" + dt.Rows[0]["proid"] + "'><span>均色</span></a><i id='ark:2558:" + dt.Rows[0]["proid"] + ":i' style='display:none'>selected</i></li>";
                    procolora = procolora + " '2558:" + dt.Rows[0]["proid"] + "' : {";
                    procolora += "'name' : '均色',";
                    procolora += "'cpid' : '2558',";
                    procolora = procolora + "'pvid' : '2558:" + dt.Rows[0]["proid"] + "',";
                    procolora += "'selected' : false,";
                    procolora += "'instock' :  true ,";
                    procolora += "'promotionItemMeal':false";
                    procolora += "}";
                    procolorb += "{";
                    procolorb += "'detailId' : '0',";
                    procolorb += "'prop' \t: ';" + prosizeb+"2558:"+dt.Rows[0]["proid"]+";',";
                    procolorb += "'price' : '59.00',";
                    procolorb += "'discount' : '3.7',";
                    procolorb += "'point' : '29',";
                    procolorb += "'save'\t: '99.00',";
                    procolorb += "'stock' : '10'";
                    procolorb += "}";
                }
                imgs = imgs + "</SCRIPT>";


            }

        }
        /// <summary>
        /// 由栏目ID向上取得各级栏目ID，以|分隔
        /// </summary>
        public static string Displaya(string classid, string languages)
        {

            // Each call reads one class that matches the language and is visible, then recurses on
            // its parent until parentid is "0". For example, 12 → 5 → 1 → 0 gives "12|5|1". A
            // class that is missing or hidden ends the chain there, and an unmatched starting id
            // gives "".
            string ok = "";
            string st1;

            st1 = "select top 1 parentid,classid from DB_Productclass where classid=" + classid + " and languages=" + languages + " and visible= 1 order by classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(st1).Tables[0];
            if (dt.Rows.Count > 0)
            {
                ok = ok + dt.Rows[0]["classid"].ToString();
                if (dt.Rows[0]["parentid"].ToString() != "0")
                {
                    ok = ok + "|" + Displaya(dt.Rows[0]["parentid"].ToString(), languages);
                }
            }
            return ok.ToString();
        }

        /// <summary>
        /// Checks the product's flags against the visitor, records the cart line in DB_Car and
        /// redirects. Every early exit writes a location script and returns before anything is
        /// stored.
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            var shopModel = theShoppro.GetModel(int.Parse(re.replace(Request.Form["pid"].ToString())));
            Gift.DAL.DALCardType theCardType = new Gift.DAL.DALCardType();

            var productid = Request.Form["pid"];
            var Proprice = Request.Form["price"];
            var str3 = "";
            var num3 = Request.Form["pronum"];
            // Products with proisnew2 need a card whose card type has the same
            // ProfessionAreaTypeId as the product. Without one, the visitor is sent to
            // ProfessionArea.aspx.
            if (shopModel.proisnew2)
            {
                if (UserCardCodeList == null)
                {
                    Response.Write("<script>window.location.href='ProfessionArea.aspx?sid=2';</script>");
                    return;
                }
                else
                {
                    var theModel = theCardType.GetModel(int.Parse(UserCardCodeList[0].UserCardTypeId));
                    if (shopModel.ProfessionAreaTypeId != theModel.ProfessionAreaTypeId)
                    {
                        Response.Write("<script>window.location.href='ProfessionArea.aspx?sid=2';</script>");
                        return;
                    }
                }
            }
            else
            {
                // Products with proisnew4 need a logged-in member. The login redirect carries pid,
                // price, content, pronum and type=2 in the query so the add can resume.
                if (shopModel.proisnew4)
                {
                    if (UserMemberId == null)
                    {
                        Response.Write("<script>window.location.href='login.aspx?msg=1&pid=" + UrlArg(productid) + "&price=" + UrlArg(Proprice) + "&content=" + UrlArg(str3) + "&pronum=" + UrlArg(num3) + "&type=2';</script>");
                        return;
                    }
                }
                else
                {
                    // For a product with neither flag, a card holder is sent to hotpro.aspx?sid=2.
                    if (UserCardCodeList != null)
                    {
                        if (!shopModel.proisnew2)
                        {
                            Response.Write("<script>window.location.href='hotpro.aspx?sid=2';</script>");
                            return;
                        }
                        else
                        {
                            var theModel = theCardType.GetModel(int.Parse(UserCardCodeList[0].UserCardId));
                            if (shopModel.ProfessionAreaTypeId != theModel.ProfessionAreaTypeId)
                            {
                                Response.Write("<script>window.location.href='ProfessionArea.aspx?sid=2';</script>");
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A member adding a proisnew3 product has UserMemberId cleared before the
                        // cart owner is chosen below. Any other product sends the member to
                        // hotpro.aspx?sid=4 with the cart arguments.
                        if (UserMemberId != null)
                        {
                            if (shopModel.proisnew3)
                            {
                                UserMemberId = null;
                            }
                            else if (!shopModel.proisnew4)
                            {
                                Response.Write("<script>window.location.href='hotpro.aspx?sid=4&pid=" + UrlArg(productid) + "&price=" + UrlArg(Proprice) + "&content=" + UrlArg(str3) + "&pronum=" + UrlArg(num3) + "&type=2';</script>");
                                return;
                            }
                        }
                    }
                }
            }
            // A visitor without a tempno cookie gets a new cart number: the shared DB_Temp counter
            // is bumped and its new value is stored in the cookie. Errors are swallowed, so the
            // cookie can stay unset, and temp then falls to "0" below.
            if (re.ReadCookie("tempno") != null && re.ReadCookie("tempno") != "")
            {
            }
            else
            {
                //购物车的临时ID
                try
                {
                    SQLAccess.DoSql("update DB_Temp set tempid=tempid+1");//更新购物车号
                    string tempStr = "select tempid from DB_Temp";
                    DataTable tempTable = SQLAccess.GreatDs(tempStr).Tables[0];
                    re.WriteCookie("tempno", tempTable.Rows[0][0].ToString(), 360);
                }
                catch
                {
                }
            }
            // The posted price is never stored: the update branch reuses the cart row's price, and
            // the insert branch reads the price from DB_Shoppro.
            string price = "0";
            string content = "";
            string pronum = "0";

            price = Request.Form["price"].ToString();
            content = Request.Form["content"].ToString();
            pronum = Request.Form["pronum"].ToString();

            var temp = string.Empty;
            var type = "0";
            // The cart owner is chosen in this order: card code (type 1), then member id (type 2),
            // then the cookie number (type 0). type is passed on to account.aspx.
            if (UserCardCodeList != null)
            {
                temp = UserCardCodeList[0].UserCardCode;
                type = "1";
            }
            else
            {
                if (UserMemberId != null)
                {
                    temp = UserMemberId;
                    type = "2";
                }
                else
                {
                    temp = re.ReadCookie("tempno");
                    type = "0";
                }
            }
            // temp goes into the SQL unquoted, so any value that is not all digits becomes "0",
            // e.g. "A12" → "0".
            if (string.IsNullOrEmpty(temp) || !Regex.IsMatch(temp, "^[0-9]+$"))
            {
                temp = "0";
            }

            var str1 = "";
            // A line counts as the same when product, owner and content text match and flag is 0.
            var sql = "select top 1 carid,pronum,price,score from DB_Car where productid=" + re.replace(Request.Form["pid"].ToString()) + " and temp="+ temp +" and contents='" + SqlText(content) + "' and flag=0";//检查是否已添加相同商品的购物车

            DataTable dt1 = SQLAccess.GreatDs(sql).Tables[0];

            //已存在相同商品的购物车记录时更新数量
            if (dt1.Rows.Count > 0)
            {
                // Replaces the quantity rather than adding to it, and recomputes the totals from
                // the stored price and score. For example, pronum 3 at price 19.9 gives sumprice
                // 59.7. float.Parse throws on a non-numeric pronum.
                str1 = "update DB_Car set pronum=" + num3 + ",sumprice=" + Convert.ToString(float.Parse(num3) * Convert.ToSingle(dt1.Rows[0]["price"])) + ",sumscore=" + Convert.ToString(float.Parse(num3) * float.Parse(dt1.Rows[0]["score"].ToString())) + " where carid=" + dt1.Rows[0]["carid"];
            }
            else
            {
                // A new line takes proprice4 when iscuxao is set and proprice1 otherwise, with
                // proscore1 as the unit score. memberid, state and flag are all stored as 0.
                DataTable proTable = SQLAccess.GreatDs("select iscuxao,proprice1,proprice4,proscore1 from DB_Shoppro where proid=" + SqlNumber(re.replace(Request.Form["pid"].ToString()))).Tables[0];
                price = Convert.ToBoolean(proTable.Rows[0]["iscuxao"]) ? proTable.Rows[0]["proprice4"].ToString() : proTable.Rows[0]["proprice1"].ToString();
                string score = proTable.Rows[0]["proscore1"].ToString();
                str1 = "insert into DB_Car (productid,memberid,pronum,state,flag,price,contents,temp,sumprice,score,sumscore) values (" + SqlNumber(re.replace(Request.Form["pid"].ToString())) + ",0," + Convert.ToString(float.Parse(num3)) + ",0,0," + Convert.ToString(Convert.ToSingle(price)) + ",'" + SqlText(content) + "'," + temp + "," + Convert.ToString(float.Parse(num3) * Convert.ToSingle(price)) + "," + Convert.ToString(Convert.ToSingle(score)) + "," + Convert.ToString(float.Parse(num3) * Convert.ToSingle(score)) + ")";
            }

            SQLAccess.DoSql(str1);
            // Response.End stops the page right after the script redirect, so no page markup
            // follows it.
            Response.Write("<script language='javascript'>window.location.href='account.aspx?type=" + type + "';</script>");
            Response.End();
        }


        /// <summary>
        /// Setup runs only on the first request, so a postback from the add-to-cart button skips
        /// it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                SaveLastBrowesProduct();
                DataTable dt;
                #region 商品属性参数
                //商品属性参数
                var st = "Select top 1 shopwidth1,shopheight1 From DB_Shopconfig";
                // Loaded before Bind because Bind passes h3 and h4 into every registerImage call.
                dt = SQLAccess.GreatDs(st).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    h3 = dt.Rows[0]["shopwidth1"].ToString();
                    h4 = dt.Rows[0]["shopheight1"].ToString();
                }
                #endregion

                // This link is added before Bind appends the category chain, so the breadcrumb
                // starts with the sid type.
                if (Request.QueryString["sid"] != null)
                {
                    dt = SQLAccess.GreatDs("select shuxinid,shuxiname from DB_Shuxintype where shuxinid=" + SqlNumber(Request.QueryString["sid"])).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        classnames = classnames + " > <a href='hotpro.aspx?sid=" + dt.Rows[0][0] + "'>" + dt.Rows[0][1] + "</a>";
                    }
                }
                if (Request.QueryString["pid"] != null)//有商品ID时绑定商品并增加点击数
                {
                    Bind();
                    // The click count is raised after Bind has read it, so the number shown does
                    // not include the current view.
                    SQLAccess.DoSql("update DB_Shoppro set clicks=clicks+1 where proid=" + SqlNumber(Request.QueryString["pid"]));
                }
            }
        }

        private string Proid
        {
            get
            {
                return Request.QueryString["pid"];
            }
        }

        /// <summary>
        /// The NOT EXISTS guard keeps at most one row per product and IP pair from this statement.
        /// It runs before pid is checked.
        /// </summary>
        private void SaveLastBrowesProduct()
        {
            string sql = string.Empty;
            sql = "If NOT EXISTS(select 1 from tblLastBrowesProduct where proid = {0} and ip = '{1}') ";
            sql += "INSERT INTO tblLastBrowesProduct(proid,ip) values({2},'{3}')";
            SQLAccess.DoSql(string.Format(sql, SqlNumber(Proid), SqlText(this.ClientIP),
                SqlNumber(Proid), SqlText(this.ClientIP)));
        }

        private static string SqlNumber(string value)
        {
            // Only all-digit text passes, while null passes through unchanged. Anything else
            // becomes "0", e.g. "12a" and "" both give "0".
            return value == null || Regex.IsMatch(value, "^[0-9]+$") ? value : "0";
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal, e.g. O'Neil → O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string UrlArg(string value)
        {
            // URL-encodes the value for the query string, then escapes it for the single-quoted
            // location.href string in the written script.
            return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
        }

    }
}
