/*
 * Admin page that adds a new product or edits an existing one, depending on whether the pid query
 * value is present. On the first request Page_Load checks the admin right and fills the area list,
 * the member-rank price list, the brand list and the nested category list, then for edits loads
 * the stored product into the form. The two upload buttons put picture names into the bigpic and
 * smallpic boxes, and can make a thumbnail through MakeThumbnail. ImageButton1 then writes one
 * price row per member rank and the product row, and redirects back to this page with the
 * product's pid. Numeric query and form values pass through ToSqlNumber before they are put into
 * SQL text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Gift.DAL;
using Gift.Model.ENUM;

namespace WebSite.admin.product
{
    /// <summary>
    /// Inherits BaseAdmin, which supplies the ValidateLoginRule check called at the start of
    /// Page_Load.
    /// </summary>
    public class goods_add : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlTableRow cn;
        protected HtmlInputText proname;
        protected HtmlInputText procode;
        protected DropDownList ddlProfessionAreaType;
        protected HtmlTableRow typecn;
        protected DropDownList typeid;
        protected DropDownList propinpai;
        protected HtmlInputText proprice1;
        protected DataList DataList1;
        protected HtmlInputText proscore1;
        protected HtmlInputText proscore2;
        protected CheckBox iscuxao;
        protected TextBox proprice4;
        protected TextBox prodate1;
        protected TextBox prodate2;
        protected TextBox promsg;
        protected TextBox bigpic;
        protected HtmlInputFile file1;
        protected Button Button1;
        protected TextBox smallpic;
        protected HtmlInputFile file2;
        protected Button Button2;
        protected CheckBox CheckBox1;
        protected ImageButton ImageButton1;

        /// <summary>
        /// Parses with NumberStyles.Number under the invariant culture, so " 1,234.50 " becomes
        /// "1234.50", while "12abc", an empty string or null become "0"; the result is always a
        /// plain decimal literal with a dot separator.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            decimal number;
            return decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number) ? number.ToString(System.Globalization.CultureInfo.InvariantCulture) : "0";
        }

        private void Bind()
        {
            #region 会员价格
            // For an edit, only ranks that already have a DB_Memberprice row for this product are
            // listed, joined to their price; for a new product every rank is listed, in both cases
            // ordered by rankid.
            if (Request.QueryString["pid"] != null)
            {
                DataSet ds2 = SQLAccess.GreatDs("select DB_Memberank.rankid,DB_Memberank.rank,DB_Memberprice.productid,DB_Memberprice.price from DB_memberank,DB_Memberprice where DB_Memberprice.rankid=DB_memberank.rankid and DB_memberprice.productid=" + ToSqlNumber(Request.QueryString["pid"]) + " order by DB_Memberank.rankid asc");
                DataList1.DataSource = ds2;
                DataList1.DataBind();
            }
            else
            {
                string mysql2 = "select * from DB_memberank order by rankid asc";
                DataSet ds2 = SQLAccess.GreatDs(mysql2);
                DataList1.DataSource = ds2;
                DataList1.DataBind();
            }
            #endregion

            #region 品牌下拉列表
            // Adds only rows with visible=1 whose languages column matches info.languages(""), in
            // pinpaiorder, with pinpaiid as each item's value; when there are no rows the brand
            // list stays empty.
            string mysql = "select * from DB_Pinpai where visible=1 and languages=" + info.languages("") + " order by pinpaiorder";
            DataTable dt2 = new DataTable();
            dt2 = SQLAccess.GreatDs(mysql).Tables[0];
            if (dt2.Rows.Count > 0)
            {
                foreach (DataRow dr in dt2.Rows)
                    propinpai.Items.Add(new ListItem(dr["pinpainame"].ToString(), dr["pinpaiid"].ToString()));
            }
            #endregion

            // Both dates default to today's date in the server culture's short format; for an
            // edit, upbind overwrites them because it runs after Bind.
            prodate1.Text = System.DateTime.Today.ToShortDateString();
            prodate2.Text = System.DateTime.Today.ToShortDateString();

            // The row is deleted from DB_Spe only when action is "del", but with all three values
            // present the browser is sent back to the page with just pid either way; Response.End
            // stops this request, so Display and upbind do not run on it.
            if (Request.QueryString["sid"] != null && Request.QueryString["action"] != null && Request.QueryString["pid"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    SQLAccess.DoSql("delete from DB_Spe where speid=" + ToSqlNumber(Request.QueryString["sid"].ToString()));
                }
                Response.Write("<script language='javascript'>window.location.href='goods_add.aspx?pid=" + ToSqlNumber(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }
        }

        /// <summary>
        /// 绑定产品专区
        /// </summary>
        private void BindProfessionAreaType()
        {
            // Binds Name as the text and Id as the value, then inserts the placeholder with value
            // "0" at index 0 after DataBind so binding cannot remove it; it is the default choice,
            // and ImageButton1 stores 0 when it is left selected.
            DataSet ds1 = new DataSet();
            DALProfessionAreaType dalProfessionAreaType = new DALProfessionAreaType();
            ds1 = dalProfessionAreaType.GetList("");
            if (ds1.Tables.Count > 0)
            {
                this.ddlProfessionAreaType.DataSource = ds1.Tables[0].DefaultView;
                this.ddlProfessionAreaType.DataTextField = "Name";
                this.ddlProfessionAreaType.DataValueField = "Id";
                this.ddlProfessionAreaType.DataBind();
            }
            this.ddlProfessionAreaType.Items.Insert(0, new ListItem("所属专区", "0"));
        }

        protected string imageName;
        protected string imagePath;
        protected string imageType;
        /// <summary>
        /// Holds the uploaded picture that Button1_Click loads, from the load until the Dispose at
        /// the end of that handler.
        /// </summary>
        private System.Drawing.Image image;


        /// <summary>
        /// Uploads file1 to the product folder and writes the entry of Resup picked by Up's return
        /// value, which must parse as an integer. The bigpic box then gets myup.s, and the
        /// thumbnail is made only when CheckBox1 is ticked.
        /// </summary>
        protected void Button1_Click(object sender, System.EventArgs e)
        {
            upload myup = new upload();
            string get = myup.Up(file1, "../../uploadfile/product/");
            Response.Write(myup.Resup[Convert.ToInt32(get)]);
            this.bigpic.Text = myup.s;

            if (CheckBox1.Checked == true)
            {
                imageName = myup.s;
                if (imageName == "")
                {
                    Response.Write("<script language='javascript'>alert('请上传产品图片！');window.history.go(-1);</script>");
                    Response.End();
                }
                string imgPath = Server.MapPath("../../uploadfile/product");
                image = System.Drawing.Image.FromFile(imgPath + "/" + imageName);
                // Only shopwidth is passed as a size; shopheight only chooses the mode. For an
                // 800x600 picture with shopwidth 200 the thumbnail is 200x150; when shopwidth is
                // 0, 120 is passed, giving 120x90.
                if (Convert.ToInt32(info.info1("", "shopwidth")) > 0 && Convert.ToInt32(info.info1("", "shopheight")) > 0)
                {
                    MakeThumbnail(imgPath + "/" + imageName, imgPath + "/small" + imageName, Convert.ToInt32(info.info1("", "shopwidth")), "HW");
                }
                else if (Convert.ToInt32(info.info1("", "shopwidth")) > 0 && Convert.ToInt32(info.info1("", "shopheight")) == 0)
                {
                    MakeThumbnail(imgPath + "/" + imageName, imgPath + "/small" + imageName, Convert.ToInt32(info.info1("", "shopwidth")), "W");
                }
                else if (Convert.ToInt32(info.info1("", "shopwidth")) == 0 && Convert.ToInt32(info.info1("", "shopheight")) > 0)
                {
                    MakeThumbnail(imgPath + "/" + imageName, imgPath + "/small" + imageName, 120, "H");
                }
                else
                {
                    MakeThumbnail(imgPath + "/" + imageName, imgPath + "/small" + imageName, 120, "HW");
                }
                // The name written here matches the "small" file saved just above, and it replaces
                // anything Button2 put into smallpic.
                this.smallpic.Text = "small" + imageName;
                image.Dispose();
            }
        }
        /// <summary>
        /// Uploads file2 to the same folder and puts myup.s into smallpic without resizing it.
        /// </summary>
        protected void Button2_Click(object sender, System.EventArgs e)
        {
            upload myup = new upload();
            string get = myup.Up(file2, "../../uploadfile/product/");
            Response.Write(myup.Resup[Convert.ToInt32(get)]);
            this.smallpic.Text = myup.s;
        }

        /// <summary>
        /// Walks the category tree depth-first: each child of parentid is added in classorder and
        /// its own children follow before its next sibling. The prefix grows by "|-" per level, so
        /// root classes show "|--", their children "|-|--", and the next level "|-|-|--".
        /// </summary>
        private void Display(string parentid, string space)
        {
            string mysql = "Select * From DB_Productclass Where parentid ="  + parentid + " and languages=" + info.languages("") + " Order By classorder";
            DataTable dt2 = new DataTable();
            dt2 = SQLAccess.GreatDs(mysql).Tables[0];
            if (dt2.Rows.Count > 0)
            {
                foreach (DataRow dr in dt2.Rows)
                {			
                    typeid.Items.Add(new ListItem(space + dr["classname"].ToString(), dr["classid"].ToString()));	
					Display(dr["classid"].ToString(), "|-" + space);
                }
            }
        }
        /// <summary>
        /// Client-side CheckFrm, attached in Page_Load, can cancel this postback before it reaches
        /// the server.
        /// </summary>
        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string BTypeID;
            // Both branches leave BTypeID equal to the selected category value, which goes
            // unquoted into the SQL below.
            if (typeid.SelectedItem.Value.ToString() != "0")
            {
                BTypeID = typeid.SelectedItem.Value.ToString();
            }
            else 
            {
                BTypeID = "0";
            }
            string mysql;
            long proid;

            // The next id is the largest proid plus 1, or 1 for an empty table; for edits it is
            // computed, but the update statements use pid instead.
            mysql = "select * from DB_Shoppro order by proid desc";
            DataTable dt;
            dt = new DataTable();
            dt = SQLAccess.GreatDs(mysql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                proid = Convert.ToInt32(dt.Rows[0]["proid"]) + 1;
            }
            else 
            {
                proid = 1;
            }
            String upcode;
            // A code is generated only when re.replace of the entered code returns an empty
            // string: the shophou setting followed by proid zero-padded to five digits, so 7 gives
            // prefix+"00007", 123 gives prefix+"00123", and 12345 or more gets no padding.
            if (re.replace(procode.Value) == "")
            {
                if (proid < 10)
                {
                    upcode = info.info1("", "shophou") + "0000" + proid.ToString();
                }
                else if (proid < 100 && proid >= 10)
                {
                    upcode = info.info1("", "shophou") + "000" + proid.ToString();
                }
                else if (proid < 1000 && proid >= 100)
                {
                    upcode = info.info1("", "shophou") + "00" + proid.ToString();
                }
                else if (proid < 10000 && proid >= 1000)
                {
                    upcode = info.info1("", "shophou") + "0" + proid.ToString();
                }
                else
                {
                    upcode = info.info1("", "shophou") + proid.ToString();
                }
            }
            else
            {
                upcode = re.replace(procode.Value);

            }
            #region 会员价格
            //产生会员价格
            mysql = "select * from DB_memberank order by rankid asc";
            DataTable dt2 = new DataTable();
            dt2 = SQLAccess.GreatDs(mysql).Tables[0];
            if (dt2.Rows.Count > 0)
            {
                // Every rank gets the same price, taken from proprice1. For an edit, the update
                // only changes ranks that already have a row, so ranks without one still have
                // none; for a new product, one row per rank is inserted under the new proid before
                // the product row exists.
                foreach (DataRow dr in dt2.Rows)
                {
                    string productprice = ToSqlNumber(proprice1.Value);
                    if (Request.QueryString["pid"] != null)
                    {
                        SQLAccess.DoSql("update [DB_Memberprice] set [price]=" + productprice + " where productid=" + ToSqlNumber(Request.QueryString["pid"]) + " and rankid=" + dr["rankid"].ToString());
                    }
                    else
                    {
                        SQLAccess.DoSql("insert into [DB_Memberprice] (rankid,productid,[price]) values (" + dr["rankid"].ToString() + "," + proid + "," + productprice + ")");
                    }

                }
            }
            #endregion
            // The edit path stores the code box as entered, not upcode, and resets proprice5 and
            // proprice3 to 0 before redirecting back to the same pid.
            if (Request.QueryString["pid"] != null)
            {
                SQLAccess.DoSql("update DB_Shoppro set typeid=" + BTypeID + ",proname='" + re.replace(proname.Value) + "',procode='" + re.replace(procode.Value) + "',propinpai=" + this.propinpai.SelectedValue + "," +
                    "proprice1=" + ToSqlNumber(proprice1.Value) + ",proprice5=" + "0" + ",proprice3=" + "0" + ",proscore1=" + ToSqlNumber(proscore1.Value) + ",proscore2=" + ToSqlNumber(proscore2.Value) + ",proprice4=" + ToSqlNumber(proprice4.Text) + "," +
                    "promsg='" + re.replace(promsg.Text) + "',iscuxao=" + (iscuxao.Checked == true ? "1" : "0") + ",prodate1='" + re.replace(prodate1.Text) + "',prodate2='" + re.replace(prodate2.Text) + "',propic1='" + re.replace(bigpic.Text) + "',propic2='" + re.replace(smallpic.Text) +"', ProfessionAreaTypeId = "+ddlProfessionAreaType.SelectedItem.Value+ " where proid=" + ToSqlNumber(Request.QueryString["pid"]));
                Response.Write("<script language='javascript'>alert('产品信息修改成功');window.location.href='goods_add.aspx?pid=" + ToSqlNumber(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }
            else
            {
                // The insert supplies proid explicitly, gives proku1 and proku2 the shopmoku
                // setting, sets proisshow, proisp and visible to 1, and stamps updatetime with
                // DateTime.Now in server format.
                SQLAccess.DoSql("insert into DB_Shoppro ([proid],proname,procode,typeid,propinpai,proprice1,proprice3,proscore1,proscore2,proprice4,iscuxao,prodate1,prodate2,propic1,propic2,proku1,proku2,proisshow,proisp,visible,updatetime,languages,proprice5,promsg,ProfessionAreaTypeId) values ("+
                    "" + proid.ToString() + ",'" + re.replace(proname.Value) + "','" + re.replace(upcode.ToString()) + "',"+
                    "" + BTypeID + "," + re.replace(this.propinpai.SelectedValue) + "," + ToSqlNumber(proprice1.Value) + "," + "0" + "," + ToSqlNumber(proscore1.Value) + "," + ToSqlNumber(proscore2.Value) + "," + ToSqlNumber(proprice4.Text) + "," +
                    "" + (iscuxao.Checked == true ? "1" : "0") + ",'" + re.replace(prodate1.Text) + "','" + re.replace(prodate2.Text) + "'," +
                    "'" + re.replace(bigpic.Text) + "','" + re.replace(smallpic.Text) + "'," + re.replace(info.info1("", "shopmoku")) + "," + re.replace(info.info1("", "shopmoku")) + "," +
                    "1,1,1,'" + DateTime.Now + "'," + info.languages("") + ",0,'" + re.replace(promsg.Text) + "'," + ddlProfessionAreaType.SelectedItem.Value 
                    + ")");
                // Redirecting with the new proid makes the next load run in edit mode for this
                // product.
                Response.Write("<script language='javascript'>alert('产品信息添加成功');window.location.href='goods_add.aspx?pid=" + proid.ToString() + "';</script>");
                Response.End();
            }
        }


        /** <summary>
         /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">源图路径（物理路径）</param>
        /// <param name="thumbnailPath">缩略图路径（物理路径）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="mode">生成缩略图的方式(mode为'W'则为指定宽度等比例缩小;mode为'H'则为指定高度等比例缩小;mode为'Cut'则为指定宽度高度裁剪;其它为WxH宽度高度等比例缩小图片)</param> */
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, string mode)
        {
            // The target height is first derived from the width ratio and rounded half away from
            // zero, so "HW" and any unknown mode keep the aspect ratio. For example, 300x152 at
            // width 100 gives 51.
            System.Drawing.Image originalImage = System.Drawing.Image.FromFile(originalImagePath);

            int towidth = width;
            decimal d = decimal.Parse((originalImage.Height * ((double)width / (double)originalImage.Width)).ToString());
            int toheight = (int)Math.Round(d, 0, MidpointRounding.AwayFromZero);

            int x = 0;
            int y = 0;
            int ow = originalImage.Width;
            int oh = originalImage.Height;

            // "W" recomputes the height with integer division, so 300x152 at width 100 gives 50
            // rather than 51. "H" rescales the width from that height, which lands near the given
            // width again: 800x600 at 120 becomes 120x90.
            switch (mode)
            {
                case "HW"://指定高宽缩放（可能变形）                
                    break;
                case "W"://指定宽，高按比例                    
                    toheight = originalImage.Height * width / originalImage.Width;
                    break;
                case "H"://指定高，宽按比例
                    towidth = originalImage.Width * toheight / originalImage.Height;    
                    break;
                // Crops a centred source rectangle that matches the target ratio. For an 800x400
                // source and a 200x150 target, the source is wider, so ow = 400*200/150 = 533 and
                // x = (800-533)/2 = 133.
                case "Cut"://指定高宽裁减（不变形）                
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
                        oh = originalImage.Width * toheight / towidth;
                        x = 0;
                        y = (originalImage.Height - oh) / 2;
                    }
                    break;
                default:
                    break;
            }
            //新建一个bmp图片
            System.Drawing.Image bitmap = new System.Drawing.Bitmap(towidth, toheight);

            //新建一个画板
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);

            //设置高质量插值法
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            //设置高质量,低速度呈现平滑程度
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //清空画布并以透明背景色填充
            g.Clear(Color.Transparent);

            //在指定位置并且按指定大小绘制原图片的指定部分
            g.DrawImage(originalImage, new Rectangle(0, 0, towidth, toheight),
                new Rectangle(x, y, ow, oh),
                System.Drawing.GraphicsUnit.Pixel);

            // The thumbnail is saved as JPEG whatever the file extension is; finally disposes the
            // original, the bitmap and the graphics whether or not Save succeeds.
            try
            {
                bitmap.Save(thumbnailPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                originalImage.Dispose();
                bitmap.Dispose();
                g.Dispose();
            }
        }

        /// <summary>
        /// The client onclick handlers are attached on every request. The login rule is checked
        /// before any binding, and the lists are filled only on the first request so that postbacks
        /// keep the chosen values.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            ImageButton1.Attributes["onclick"] = "return CheckFrm();";
            iscuxao.Attributes["onclick"] = "handlePromote(iscuxao);";
            CheckBox1.Attributes["onclick"] = "handleAutoThumb(CheckBox1);";
            ValidateLoginRule(ERule.YPGL);
            if (!IsPostBack)
            {
                BindProfessionAreaType();
                Bind();
                Display("0", "|--");
                if(Request.QueryString["pid"]!=null)
                {
                    // upbind must run after the lists are filled, since it selects items by value
                    // in typeid, propinpai and ddlProfessionAreaType.
                    upbind();
                }
            }
        }
        /// <summary>
        /// Reads the product named by pid; a row must exist, since every field is read from
        /// Rows[0].
        /// </summary>
        private void upbind()
        {

            string mysql = "select top 1 * from DB_Shoppro where proid=" + ToSqlNumber(Request.QueryString["pid"]);
            DataTable dt2 = new DataTable();
            dt2 = SQLAccess.GreatDs(mysql).Tables[0];
            this.proname.Value = dt2.Rows[0]["proname"].ToString();
            this.procode.Value = dt2.Rows[0]["procode"].ToString();
            this.typeid.SelectedValue = dt2.Rows[0]["typeid"].ToString();
            this.propinpai.SelectedValue = dt2.Rows[0]["propinpai"].ToString();
            this.proprice1.Value = dt2.Rows[0]["proprice1"].ToString();
            this.proprice4.Text = dt2.Rows[0]["proprice4"].ToString();
            this.proscore1.Value = dt2.Rows[0]["proscore1"].ToString();
            this.proscore2.Value = dt2.Rows[0]["proscore2"].ToString();
            // The cast needs the column to hold a boolean. The promotion price box is enabled here
            // only for promoted products, matching the handlePromote handler on the checkbox.
            this.iscuxao.Checked = (bool)(dt2.Rows[0]["iscuxao"]);
            if (Convert.ToBoolean(dt2.Rows[0]["iscuxao"]))
            {
                this.proprice4.Enabled = true;
            }
            this.prodate1.Text = dt2.Rows[0]["prodate1"].ToString();
            this.prodate2.Text = dt2.Rows[0]["prodate2"].ToString();
            this.bigpic.Text = dt2.Rows[0]["propic1"].ToString();
            this.smallpic.Text = dt2.Rows[0]["propic2"].ToString();
            this.promsg.Text = dt2.Rows[0]["promsg"].ToString();
            // Selects the stored area id among the bound items; a stored 0 selects the placeholder
            // inserted by BindProfessionAreaType.
            this.ddlProfessionAreaType.Items.FindByValue(dt2.Rows[0]["ProfessionAreaTypeID"].ToString()).Selected = true;

        }

    }
}
