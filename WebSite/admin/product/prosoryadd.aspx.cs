/*
 * An admin web page that creates or edits an accessory product (protype 1) in DB_Shoppro, together
 * with its per-rank member prices in DB_Memberprice and its spec rows in DB_Spe. Page_Load checks
 * the admin session. On first load it fills the lists through Bind and Display and, when a pid is
 * in the query string, loads the stored product through upbind. Button1 and Button2 upload the big
 * and small pictures, and Button1 can also build a thumbnail with MakeThumbnail. ImageButton1
 * saves prices, specs and the product row, then sends the browser back to prosory.aspx.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;


namespace WebSite.admin.product
{
    public class prosoryadd : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlTableRow cn;
        protected System.Web.UI.HtmlControls.HtmlInputText proname;
        protected System.Web.UI.HtmlControls.HtmlInputText procode;
        protected System.Web.UI.HtmlControls.HtmlTableRow typecn;
        protected System.Web.UI.WebControls.DropDownList typeid;
        protected System.Web.UI.WebControls.DropDownList propinpai;
        protected System.Web.UI.HtmlControls.HtmlInputText proprice5;
        protected System.Web.UI.HtmlControls.HtmlInputText proprice1;
        protected System.Web.UI.HtmlControls.HtmlInputText proprice3;
        protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.HtmlControls.HtmlInputText proscore1;
        protected System.Web.UI.HtmlControls.HtmlInputText proscore2;
        protected System.Web.UI.WebControls.CheckBox iscuxao;
        protected System.Web.UI.WebControls.TextBox proprice4;
        protected System.Web.UI.WebControls.TextBox prodate1;
        protected System.Web.UI.WebControls.TextBox prodate2;
        protected System.Web.UI.WebControls.TextBox promsg;
        protected CuteEditor.Editor WE_NewsContent;
        protected System.Web.UI.WebControls.TextBox bigpic;
        protected System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.TextBox smallpic;
        protected System.Web.UI.HtmlControls.HtmlInputFile file2;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        /// <summary>
        /// Set in Button1_Click to the stored name of the uploaded big picture, and used to build
        /// the source and thumbnail paths.
        /// </summary>
        protected string imageName;
        protected string imagePath;
        protected string imageType;
        private Image newimage;
        /// <summary>
        /// Loaded from the uploaded big picture in Button1_Click and disposed there once the
        /// thumbnail has been written.
        /// </summary>
        private Image image;

        /// <summary>
        /// "0" or "1", written to the product's spe column. Save sets it to "1" when the product
        /// already has spec rows or new ones are posted, and upbind copies the stored value when
        /// rows exist.
        /// </summary>
        public string spe = "0";
        /// <summary>
        /// Built by upbind as HTML: one delete link plus name and price inputs, named
        /// content_{speid} and price_{speid}, for each stored spec row. upcontent reads those
        /// inputs back on save. As a plain field it is empty on each new request until upbind runs.
        /// </summary>
        public string spestr = "";

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null comes back as null, which string concatenation then turns into an
        /// empty literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the trimmed input only if it parses as a decimal with an optional sign and a
        /// decimal point in invariant culture. Otherwise it returns "0". Example: " -12.5 " gives
        /// "-12.5", while "1,000", "1e3" or null give "0".
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (value != null && decimal.TryParse(value.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
            {
                return value.Trim();
            }
            return "0";
        }

        /// <summary>
        /// Inserts one DB_Spe row (product id, spec name, spec price). The id and price pass
        /// through SqlNumber, so a non-numeric price is stored as 0.
        /// </summary>
        private void AddPicture(string str, string strprice, string proid)
        {
            SQLAccess.DoSql("insert into DB_Spe(proid,spename,speprice) values(" + SqlNumber(proid.ToString()) + ",'" + SqlText(str.ToString()) + "'," + SqlNumber(strprice.ToString()) + ")");
        }

        /// <summary>
        /// Fills DataList1 with member ranks and propinpai with brands, and sets both dates to
        /// today. It also handles the spec delete link that upbind renders. Page_Load calls it
        /// before Display and upbind.
        /// </summary>
        private void Bind()
        {
            if (Request.QueryString["pid"] != null)
            {
                // An inner join, so only ranks that already have a DB_Memberprice row for this
                // product appear.
                DataSet ds3 = SQLAccess.GreatDs("select DB_Memberank.rankid,DB_Memberank.rank,DB_Memberprice.productid,DB_Memberprice.price from DB_memberank,DB_Memberprice where DB_Memberprice.rankid=DB_memberank.rankid and DB_memberprice.productid=" + SqlNumber(Request.QueryString["pid"]) + " order by DB_Memberank.rankid asc");//得到所有会员级别价格
                DataList1.DataSource = ds3;
                DataList1.DataBind();
            }
            else//没有产品时，直接显示所有会员级别名
            {
                string strsql = "select * from DB_memberank order by rankid asc";
                DataSet ds = SQLAccess.GreatDs(strsql);
                DataList1.DataSource = ds;
                DataList1.DataBind();
            }

            #region "绑定品牌"
            // Only visible brands in the current language, in pinpaiorder. They are appended so
            // upbind can later select the stored brand id.
            string sqlstr = "select * from DB_Pinpai where visible=1 and languages=" + info.languages("") + " order by pinpaiorder";
            DataTable tenrow = new DataTable();
            tenrow = SQLAccess.GreatDs(sqlstr).Tables[0];
            if (tenrow.Rows.Count > 0)
            {
                foreach (DataRow r in tenrow.Rows)
                {
                    propinpai.Items.Add(new System.Web.UI.WebControls.ListItem(r["pinpainame"].ToString(), r["pinpaiid"].ToString()));
                }
            }

            #endregion

            // ToShortDateString follows the server's current culture. For an existing product
            // upbind overwrites both boxes with the stored dates.
            prodate1.Text = DateTime.Today.ToShortDateString();
            prodate2.Text = DateTime.Today.ToShortDateString();
            // Reached by the "[-]" links from spestr. The spec row is deleted only when action is
            // "del", but the redirect back to the edit page happens whenever all three values are
            // present.
            if (Request.QueryString["sid"] != null && Request.QueryString["pid"] != null && Request.QueryString["action"] != null)//删除附件
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_Spe where speid=" + SqlNumber(Request.QueryString["sid"].ToString()));
                }
                // JavaScriptStringEncode keeps the pid from ending the script's quoted URL string.
                Response.Write("<script language='javascript'>window.location.href='prosoryadd.aspx?pid=" + System.Web.HttpUtility.JavaScriptStringEncode(Request.QueryString["pid"]) + "';</script>");
                // Ends the request here, so Display and upbind do not run for the delete request.
                // The browser then reloads the edit page.
                Response.End();//直接返回
            }

        }
        /// <summary>
        /// Uploads file1 into uploadfile/product, writes the upload message chosen by the returned
        /// index, and puts the stored name in bigpic. With CheckBox1 ticked it also writes "small"
        /// + name in the same folder. The size comes from the shopwidth and shopheight settings.
        /// For example, width 200, height 0 and an 800x600 source use mode W and give a 200x150
        /// thumbnail.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            upload MyUpload = new upload();
            string sid = MyUpload.Up(this.file1, "../../uploadfile/product/");

            // Up returns the index as a string, and it selects the message from Resup.
            Response.Write(MyUpload.Resup[Convert.ToInt32(sid)]);
            this.bigpic.Text = MyUpload.s;
            if (this.CheckBox1.Checked == true)
            {
                this.imageName = MyUpload.s;
                string serverPath = Server.MapPath("../../uploadfile/product");
                // This handle is separate from the one MakeThumbnail opens on the same file.
                image = Image.FromFile(serverPath + "/" + this.imageName);
                if (Convert.ToInt32(info.info1("", "shopwidth")) > 0 && Convert.ToInt32(info.info1("", "shopheight")) > 0)
                {
                    MakeThumbnail(serverPath + "/" + this.imageName, serverPath + "/small" + this.imageName, Convert.ToInt32(info.info1("", "shopwidth")), Convert.ToInt32(info.info1("", "shopheight")), "HW");
                }
                else if (Convert.ToInt32(info.info1("", "shopwidth")) > 0 && Convert.ToInt32(info.info1("", "shopheight")) == 0)
                {
                    // Mode W recomputes the height from the source ratio, so the 120 passed here
                    // has no effect.
                    MakeThumbnail(serverPath + "/" + this.imageName, serverPath + "/small" + this.imageName, Convert.ToInt32(info.info1("", "shopwidth")), 120, "W");
                }
                else if (Convert.ToInt32(info.info1("", "shopwidth")) == 0 && Convert.ToInt32(info.info1("", "shopheight")) > 0)
                {
                    // Mode H recomputes the width, so the 120 passed here has no effect.
                    MakeThumbnail(serverPath + "/" + this.imageName, serverPath + "/small" + this.imageName, 120, Convert.ToInt32(info.info1("", "shopheight")), "H");
                }
                else
                {
                    // With neither setting above zero, the thumbnail is stretched to exactly
                    // 120x120.
                    MakeThumbnail(serverPath + "/" + this.imageName, serverPath + "/small" + this.imageName, 120, 120, "HW");
                }
                // Replaces any small picture already in the box with the generated thumbnail name.
                this.smallpic.Text = "small" + this.imageName;
                image.Dispose();
            }
            // On an edit page, upbind runs again so the spec inputs in spestr are rebuilt for this
            // postback. It also reloads the other fields from the stored row.
            if (Request.QueryString["pid"] != null)
            {
                upbind();
            }

        }
        /// <summary>
        /// Uploads file2 straight in as the small picture, with no resizing.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            upload MyUpload = new upload();
            string sid = MyUpload.Up(this.file2, "../../uploadfile/product/");

            Response.Write(MyUpload.Resup[Convert.ToInt32(sid)]);
            this.smallpic.Text = MyUpload.s;
        }
        /// <summary>
        /// Depth-first walk that adds each child class of ParentID and then that class's own
        /// children. Each level puts another "|-" in front of the parent's prefix. Example: "|--"
        /// at the top gives "|--Name", and a grandchild gives "|-|--Name". Recursion stops at
        /// classes with no children.
        /// </summary>
        private void Display(String ParentID, String Space)
        {

            String CmdStr = "Select * From DB_Productclass Where parentid =" + ParentID + " and languages=" + info.languages("") + " Order By classorder";
            DataTable tenrow = new DataTable();
            tenrow = SQLAccess.GreatDs(CmdStr).Tables[0];
            if (tenrow.Rows.Count > 0)
            {
                foreach (DataRow r in tenrow.Rows)
                {
                    typeid.Items.Add(new System.Web.UI.WebControls.ListItem(Space + r["classname"].ToString(), r["classid"].ToString()));

                    Display(r["classid"].ToString(), "|-" + Space);
                }
            }

        }
        /// <summary>
        /// Saves the form. A new product gets the next id and a code, or an existing one (pid
        /// present) is updated. Member prices and spec rows are written before the product row.
        /// </summary>
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string bigclass;
            // bigclass is the selected category id. The value "0" passes through unchanged.
            if (typeid.SelectedItem.Value.ToString() != "0")
            {
                bigclass = typeid.SelectedItem.Value.ToString();
            }
            else
            {
                bigclass = "0";
            }
            string CmdStr;
            long proid;
            string newcode;
            //-------------------------------------------
            CmdStr = "select * from DB_Shoppro order by proid desc";
            DataTable tenRow = new DataTable();
            // The next id is the highest proid among all products plus 1, or 1 when the table is
            // empty. It is only used on insert.
            tenRow = SQLAccess.GreatDs(CmdStr).Tables[0];
            if (tenRow.Rows.Count > 0)
            {
                proid = Convert.ToInt32(tenRow.Rows[0]["proid"]) + 1;
            }
            else//如果没有信息，输出1
            {
                proid = 1;
            }

            // With an empty code box, a code is built from the shophou setting plus proid
            // zero-padded to five digits. Example: proid 7 gives prefix+"00007", 123 gives
            // prefix+"00123", and 12345 or more gets no padding.
            if (re.replace(procode.Value) == "")
            {
                if (proid < 10)
                    newcode = info.info1("", "shophou") + "0000" + proid.ToString();
                else
                    if (proid < 100 && proid > 9)
                        newcode = info.info1("", "shophou") + "000" + proid.ToString();
                    else
                        if (proid < 1000 && proid > 99)
                            newcode = info.info1("", "shophou") + "00" + proid.ToString();
                        else
                            if (proid < 10000 && proid > 999)
                                newcode = info.info1("", "shophou") + "0" + proid.ToString();
                            else
                                newcode = info.info1("", "shophou") + proid.ToString();
            }
            else
            {
                newcode = re.replace(procode.Value);
            }
            // The text and textprice inputs carry new spec rows. The loops below pair them by
            // index, so both arrays must come in the same order and count.
            String[] text1 = Request.Form.GetValues("text"); //序列号
            String[] price = Request.Form.GetValues("textprice"); //序列价格

            //得到不同会员级别价格

            CmdStr = "select * from DB_memberank order by rankid asc";
            DataTable tenRow1 = new DataTable();
            tenRow1 = SQLAccess.GreatDs(CmdStr).Tables[0];
            if (tenRow1.Rows.Count > 0)
            {
                foreach (DataRow r in tenRow1.Rows)
                {
                    string memberprice;
                    // A posted "-1" means the price is derived from proprice1 times the rank's
                    // score3 as a percentage. Example: proprice1 100 and score3 85 give 85. Any
                    // other value is parsed as a float in the current culture.
                    if (re.replace(Request.Form["proprice2_" + r["rankid"].ToString()]) == "-1")
                    {
                        memberprice = Convert.ToSingle(re.replace(proprice1.Value)) * Convert.ToSingle(r["score3"].ToString()) / 100 + "";
                    }
                    else
                    {
                        memberprice = Convert.ToSingle(re.replace(Request.Form["proprice2_" + r["rankid"].ToString()])) + "";
                    }

                    // Editing only updates existing rows. A rank with no DB_Memberprice row for
                    // this product updates nothing and gets no new row. A new product gets one
                    // insert per rank under the computed proid.
                    if (Request.QueryString["pid"] != null)
                    {
                        SQLAccess.DoSql("update DB_Memberprice set [price]=" + memberprice + " where productid=" + re.replace(Request.QueryString["pid"]) + " and rankid=" + r["rankid"].ToString());
                    }
                    else
                        SQLAccess.DoSql("insert into [DB_Memberprice] (rankid,productid,[price]) values (" + r["rankid"].ToString() + "," + proid + "," + memberprice + ")");
                }
            }
            if (Request.QueryString["pid"] != null)
            {
                // Runs before new spec rows are added. Otherwise the new rows, which have no
                // content_/price_ inputs, would be rewritten with an empty name and price 0.
                upcontent();
                CmdStr = "select * from DB_Spe where proid=" + SqlNumber(Request.QueryString["pid"]);
                DataTable tenRow2 = new DataTable();
                tenRow2 = SQLAccess.GreatDs(CmdStr).Tables[0];
                if (tenRow2.Rows.Count > 0)
                {
                    // spe starts at "0" on each request, so a product left with no spec rows is
                    // saved with spe 0.
                    spe = "1";
                }
                for (int i = 0; i < text1.Length; i++)
                {
                    if (text1[i].ToString() != "")
                    {
                        AddPicture(text1[i], price[i], Request.QueryString["pid"]);
                        spe = "1";
                    }
                }

                // Unlike the insert, this writes procode straight from the box, so an empty box
                // stores an empty code here. The redirect to the list page ends the request.
                SQLAccess.DoSql("update DB_Shoppro set typeid=" + bigclass + ",proname='" + re.replace(proname.Value) + "',procode='" + re.replace(procode.Value) + "',propinpai=" + propinpai.SelectedValue + ",proprice1=" + re.replace(proprice1.Value) + ",proprice5=" + re.replace(proprice5.Value) + ",proprice3=" + re.replace(proprice3.Value) + ",proscore1=" + re.replace(proscore1.Value) + ",proscore2=" + re.replace(proscore2.Value) + ",proprice4=" + re.replace(proprice4.Text) + ",promsg='" + re.replace(promsg.Text) + "',iscuxao=" + (iscuxao.Checked ? "1" : "0") + ",prodate1='" + re.replace(prodate1.Text) + "',prodate2='" + re.replace(prodate2.Text) + "',propic1='" + re.replace(bigpic.Text) + "',propic2='" + re.replace(smallpic.Text) + "',spe=" + spe.ToString() + ",protype=1,procontent='" + WE_NewsContent.Text.Replace("'", "''") + "' where proid=" + SqlNumber(Request.QueryString["pid"]) + "");
                Response.Write("<script language='javascript'>alert('配件信息修改成功');window.location.href='prosory.aspx';</script>");
                Response.End();//直接返回

            }
            else//新增
            {
                for (int i = 0; i < text1.Length; i++)
                {
                    if (text1[i].ToString() != "")
                    {
                        AddPicture(text1[i], price[i], proid.ToString());
                        spe = "1";
                    }

                }

                // Inserts with the explicitly computed proid. proku1 and proku2 both take the
                // shopmoku setting, and proisshow, proisp and visible are 1. updatetime is
                // DateTime.Now in the server's culture format.
                SQLAccess.DoSql("insert into DB_Shoppro ([proid],proname,procode,typeid,propinpai,proprice1,proprice3,proscore1,proscore2,proprice4,iscuxao,prodate1,prodate2,propic1,propic2,proku1,proku2,proisshow,proisp,visible,updatetime,languages,proprice5,promsg,spe,procontent,protype) values (" + proid.ToString() + ",'" + re.replace(proname.Value) + "','" + re.replace(newcode.ToString()) + "'," + bigclass + "," + re.replace(propinpai.SelectedValue) + "," + re.replace(proprice1.Value) + "," + re.replace(proprice3.Value) + "," + re.replace(proscore1.Value) + "," + re.replace(proscore2.Value) + "," + re.replace(proprice4.Text) + "," + (iscuxao.Checked ? "1" : "0") + ",'" + re.replace(prodate1.Text) + "','" + re.replace(prodate2.Text) + "','" + re.replace(bigpic.Text) + "','" + re.replace(smallpic.Text) + "'," + re.replace(info.info1("", "shopmoku")) + "," + re.replace(info.info1("", "shopmoku")) + ",1,1,1,'" + DateTime.Now + "'," + info.languages("") + "," + re.replace(proprice5.Value) + ",'" + re.replace(promsg.Text) + "'," + spe.ToString() + ",'" + WE_NewsContent.Text.Replace("'", "''") + "',1)");
                Response.Write("<script language='javascript'>alert('配件信息添加成功');window.location.href='prosory.aspx';</script>");
                Response.End();//直接返回

            }
        }

        /// <summary>
        /// Sava pictures of thumbnails 
        /// </summary>
        /// <param name="originalImagePath">Source Path</param>
        /// <param name="thumbnailPath">thumbnail Path</param>
        /// <param name="width">width of thumbnail</param>
        /// <param name="height">height of thumbnail</param>
        /// <param name="mode">W:Automatically adjust the height.H:Automatically adjust the width.HW:Specified height-width;Cut:Specified height-width, cropped without distortion</param>
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode)
        {
            // Integer arithmetic truncates. Example, mode H with height 100 on an 800x600 source
            // gives width 800*100/600 = 133. In Cut mode an 800x600 source to a 200x200 target has
            // ratio 1.33 > 1, so a 600x600 region from x = 100 is taken, which is the centred
            // square. Any mode other than W, H or Cut stretches to exactly width x height.
            Image originalImage = Image.FromFile(originalImagePath);

            int towidth = width;
            int toheight = height;

            int x = 0;
            int y = 0;
            int ow = originalImage.Width;
            int oh = originalImage.Height;
            switch (mode)
            {
                case "HW":	//指定高宽缩放（可能变形）	
                    break;
                case "W":	//指定宽，高按比例	
                    toheight = originalImage.Height * width / originalImage.Width;
                    break;
                case "H":	//指定高，宽按比例
                    towidth = originalImage.Width * height / originalImage.Height;
                    break;
                case "Cut":	//指定高宽裁减（不变形）	
                    if ((double)originalImage.Width / (double)originalImage.Height > (double)towidth / (double)toheight)
                    {
                        oh = originalImage.Height;
                        ow = originalImage.Height * towidth / toheight;
                        y = 0;
                        x = (originalImage.Width - ow) / 2;
                    }
                    else
                    {
                        ow = originalImage.Width;
                        // The height parameter equals toheight here, so the crop keeps the
                        // target's aspect ratio.
                        oh = originalImage.Width * height / towidth;
                        x = 0;
                        y = (originalImage.Height - oh) / 2;
                    }
                    break;
                default:
                    break;
            }

            //新建一个bmp图片
            Image bitmap = new System.Drawing.Bitmap(towidth, toheight);

            //新建一个画板
            Graphics g = System.Drawing.Graphics.FromImage(bitmap);

            //设置高质量插值法
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            //设置高质量,低速度呈现平滑程度
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //清空画布并以透明背景色填充
            g.Clear(Color.Transparent);

            //在指定位置并且按指定大小绘制原图片的指定部分
            g.DrawImage(originalImage, new Rectangle(0, 0, towidth, toheight),
                new Rectangle(x, y, ow, oh),
                GraphicsUnit.Pixel);

            // Always saved as JPEG, whatever extension thumbnailPath has.
            try
            {
                //以jpg格式保存缩略图
                bitmap.Save(thumbnailPath, ImageFormat.Jpeg);
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs on success and on failure. Image.FromFile keeps the source file locked
                // until the image is disposed.
                originalImage.Dispose();
                bitmap.Dispose();
                g.Dispose();
            }
        }
        /// <summary>
        /// Without an Adminlogin session, the top window is sent to the login page and the response
        /// ends. Bind and Display must fill propinpai and typeid before upbind, so the stored brand
        /// and category ids can be selected.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            ImageButton1.Attributes["onclick"] = "return CheckFrm();";
            iscuxao.Attributes["onclick"] = "handlePromote(iscuxao);";
            CheckBox1.Attributes["onclick"] = "handleAutoThumb(CheckBox1);";
            if (!IsPostBack)
            {
                Bind();
                Display("268", "|--");
                if (Request.QueryString["pid"] != null)
                {
                    upbind();
                }
            }
        }
        /// <summary>
        /// Copies the first DB_Shoppro row for pid into the form, then builds spestr from its
        /// DB_Spe rows in speid order. The (bool) cast needs iscuxao to hold a non-null boolean.
        /// </summary>
        private void upbind()
        {
            string strsql = "select top 1 * from DB_Shoppro where proid=" + SqlNumber(Request.QueryString["pid"]);
            DataTable prorow = new DataTable();
            prorow = SQLAccess.GreatDs(strsql).Tables[0];
            proname.Value = prorow.Rows[0]["proname"].ToString();
            procode.Value = prorow.Rows[0]["procode"].ToString();
            typeid.SelectedValue = prorow.Rows[0]["typeid"].ToString();
            propinpai.SelectedValue = prorow.Rows[0]["propinpai"].ToString();
            proprice1.Value = prorow.Rows[0]["proprice1"].ToString();
            proprice3.Value = prorow.Rows[0]["proprice3"].ToString();
            proprice5.Value = prorow.Rows[0]["proprice5"].ToString();
            proscore1.Value = prorow.Rows[0]["proscore1"].ToString();
            proscore2.Value = prorow.Rows[0]["proscore2"].ToString();
            iscuxao.Checked = (bool)prorow.Rows[0]["iscuxao"];
            prodate1.Text = prorow.Rows[0]["prodate1"].ToString();
            prodate2.Text = prorow.Rows[0]["prodate2"].ToString();
            bigpic.Text = prorow.Rows[0]["propic1"].ToString();
            smallpic.Text = prorow.Rows[0]["propic2"].ToString();
            promsg.Text = prorow.Rows[0]["promsg"].ToString();
            WE_NewsContent.Text = prorow.Rows[0]["procontent"].ToString();
            string strsql1 = "select * from DB_Spe where proid=" + SqlNumber(Request.QueryString["pid"]) + " order by speid asc";
            DataTable ds1 = new DataTable();
            ds1 = SQLAccess.GreatDs(strsql1).Tables[0];
            if (ds1.Rows.Count > 0)
            {
                foreach (DataRow r in ds1.Rows)
                {
                    string str1 = spestr;
                    // Each link goes back to this page with action=del, which Bind handles.
                    spestr = str1 + "<a href='prosoryadd.aspx?sid=" + r["speid"].ToString() + "&pid=" + Request.QueryString["pid"] + "&action=del'>[-]</a>";

                    string str = spestr;
                    // Stored names and prices are HTML-encoded into the input values. The field
                    // names carry the speid so upcontent can match them on save.
                    spestr = str + "规格名：<input name='content_" + r["speid"].ToString() + "' value='" + Server.HtmlEncode(r["spename"].ToString()) + "' type='text' style='width: 50px' />价格：<input name='price_" + r["speid"].ToString() + "' value='" + Server.HtmlEncode(r["speprice"].ToString()) + "' type='text'  style='width: 50px' /><br />";

                }

                // Only when spec rows exist. Otherwise spe keeps its "0" default.
                spe = prorow.Rows[0]["spe"].ToString();
            }
        }
        /// <summary>
        /// For each stored spec row of pid, writes back the posted content_{speid} name and
        /// price_{speid} price. A missing or non-numeric price becomes 0, and a missing name
        /// becomes an empty string. The where clause also checks proid, so only this product's rows
        /// change.
        /// </summary>
        private void upcontent()
        {
            string strsql1 = "select * from DB_Spe where proid=" + SqlNumber(Request.QueryString["pid"]) + " order by speid asc";
            DataTable ds1 = new DataTable();
            ds1 = SQLAccess.GreatDs(strsql1).Tables[0];
            if (ds1.Rows.Count > 0)
            {
                foreach (DataRow r in ds1.Rows)
                {
                    string price;
                    if (Request.Form["price_" + r["speid"].ToString()] == null)
                    {
                        price = "0";
                    }
                    else
                    {
                        price = Request.Form["price_" + r["speid"].ToString()];
                    }
                    SQLAccess.DoSql("update [DB_Spe] set [spename]='" + SqlText(Request.Form["content_" + r["speid"].ToString()]) + "',speprice=" + SqlNumber(price) + " where speid=" + r["speid"].ToString() + " and proid=" + SqlNumber(Request.QueryString["pid"]));

                }
            }
        }
    }
}
