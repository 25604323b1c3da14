/*
 * Generates a batch of gift cards from the form, previews them in a grid, and then either inserts
 * them into DB_Card or exports them as a CSV file. Page_Load checks the AddCards rule on every
 * request and fills the start date and both dropdowns only on first load. Generate builds a list
 * of dbCard objects and keeps it in ViewState["cardlist"]. Add and Export read that list back, so
 * they find cards only after Generate has run on an earlier postback. Card codes are the typed
 * prefix plus a sequential number, and passwords come from a cryptographic random generator.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Security.Cryptography;
using Gift.Utile;

using System.Collections.Generic;
using Gift.Model;
using Gift.DAL;

namespace WebSite.admin.product
{
    public class card_add : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText cardprice;
        protected HtmlInputText befornumber;
        protected HtmlInputText afternumber;
        protected HtmlInputText txtSartTime;
        protected HtmlInputText endtime;
        protected HtmlInputText lasttime;
        protected DropDownList ddlCardType;
        protected HtmlInputText txtCardCount;
        protected DropDownList ddlCompany;
        protected ImageButton btnGenerate;
        protected GridView GridView1;
        protected ImageButton btnAdd;
        protected ImageButton btnExport;

        private readonly Card theCard = new Card();
        /// <summary>
        /// Used only to fill the company dropdown.
        /// </summary>
        private readonly dalCompany theCompany = new dalCompany();
        /// <summary>
        /// Used only to fill the card type dropdown.
        /// </summary>
        private readonly DALCardType theCardType = new DALCardType();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback check, so the rule is checked for button clicks as well as
            // the first view.
            ValidateLoginRule(Gift.Model.ENUM.ERule.AddCards);
            // Binding only on first load keeps the dropdown selections made by the user; rebinding
            // on a postback would reset them before the click handlers read SelectedItem.
            if (!IsPostBack)
            {
                // The yyyy-MM-dd text is what Generate later reads back with DateTime.TryParse.
                txtSartTime.Value = DateTime.Now.ToString("yyyy-MM-dd");

                //绑定公司
                BindCompanyList();

                //绑定类别
                BindCardTypeList();
            }

        }

        #region 绑定函数
        private void BindCardTypeList()
        {

            // The always-true condition asks for every card type, with no filter.
            DataSet ds = theCardType.GetList(" 1=1");

           //下拉菜单
            ddlCardType.DataTextField = "Name";
            ddlCardType.DataValueField = "Id";

            ddlCardType.DataSource = ds.Tables[0].DefaultView;
            ddlCardType.DataBind();

            // The placeholder has an empty value. Generate parses the card type value with
            // int.Parse, so a real type must be selected. The company placeholder is handled
            // separately and becomes id 0.
            ddlCardType.Items.Insert(0, new ListItem("请选择...", ""));
        }



        private void BindCompanyList()
        {

            // Only companies whose CompanyTypeId is 1 are offered.
            DataSet ds = theCompany.GetList("CompanyTypeId=1");

            ddlCompany.DataTextField = "Name";
            ddlCompany.DataValueField = "Id";

            ddlCompany.DataSource = ds.Tables[0].DefaultView;
            ddlCompany.DataBind();

            ddlCompany.Items.Insert(0, new ListItem("请选择...", ""));
        }
        #endregion
        public string turn(string str)
        {
            str = str.Replace("\n", "+");
            return str;
        }

        /// <summary>
        /// 生成前四位、随机且不重复的编码
        /// </summary>
        /// <returns></returns>
        private string GenerateBeforCode()
        {
            string code = "";
            Random ra = new Random();
            code = ra.Next(1000, 9999).ToString();
            if (theCard.IsExistsBefor(code))
            {
                return GenerateBeforCode();
            }
            else
            {
                return code;
            }
        }

        /// <summary>
        /// Returns a value in [minValue, maxValue), with maxValue excluded. It reads four random
        /// bytes as an unsigned 32-bit number and reduces it modulo the span. For 10000000 and
        /// 99999999 the span is 89999999, so results run from 10000000 to 99999998 and always have
        /// eight digits.
        /// </summary>
        private static int SecureNext(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            uint value = BitConverter.ToUInt32(buffer, 0);
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        protected void ibtnGenerate_Click(object sender, ImageClickEventArgs e)
        {
            // A single generator instance serves every password in the batch.
            RandomNumberGenerator ro = RandomNumberGenerator.Create();

            string beforcode = befornumber.Value;

            List<dbCard> listcard = new List<dbCard>();
            dbCard newcard;

            DateTime starttime;
            DateTime endDateTime;
            DateTime lastDateTime;


            //getStartTime
            if (string.IsNullOrEmpty(txtSartTime.Value))
            {
                starttime = DateTime.Now;
            }
            else if (DateTime.TryParse(txtSartTime.Value, out starttime))
            {
                starttime = DateTime.Parse(txtSartTime.Value);
            }
            else
            {
                starttime = DateTime.Now;
            }


            // An empty or unparsable end date defaults to six months from now.
            if (string.IsNullOrEmpty(endtime.Value))
            {
                endDateTime = DateTime.Now.AddMonths(6);
            }
            else
            {

                if (DateTime.TryParse(endtime.Value, out endDateTime))
                {

                    endDateTime = DateTime.Parse(endtime.Value);
                }
                else
                {
                    endDateTime = DateTime.Now.AddMonths(6);
                }
            }

            // An empty or unparsable final date defaults to eight months from now, later than the
            // end date default.
            if (string.IsNullOrEmpty(lasttime.Value))
            {
                lastDateTime = DateTime.Now.AddMonths(8);
            }
            else
            {
                if (DateTime.TryParse(lasttime.Value, out lastDateTime))
                {

                    lastDateTime = DateTime.Parse(lasttime.Value);
                }
                else
                {
                    lastDateTime = DateTime.Now.AddMonths(8);
                }

            }

            //生成卡号后四位
            string lastcode = "1";
            // Builds "1" followed by (afternumber - 1) zeros. For afternumber 4 the loop runs
            // three times and gives "1000". A value of 0 or 1 leaves "1". Text that is not a
            // number throws here, and more than ten digits makes int.Parse on the next line
            // overflow.
            for (int i = 0; i < (int.Parse(afternumber.Value) - 1); i++)
            {
                lastcode = lastcode + "0";



            }

            int stratnumber = int.Parse(lastcode);
            decimal cardPrice = decimal.Parse(cardprice.Value);
            // The upper bound is exclusive. With prefix "8801", four digits and a count of 3, the
            // codes are 88011000, 88011001 and 88011002. A count above 9000 with four digits runs
            // past 9999, and those codes get a five-digit suffix.
            int endnumber = stratnumber + int.Parse(txtCardCount.Value);
            for (int currnumber = stratnumber; currnumber < endnumber; currnumber++)
            {

                newcard = new dbCard();
                newcard.cardcode = beforcode + currnumber.ToString();
                // Each card gets its own eight-digit password from SecureNext.
                newcard.cardpas = SecureNext(ro, 10000000, 99999999).ToString();
                newcard.cardprice = cardPrice;
                newcard.StartTime = starttime;
                newcard.endtime = endDateTime;
                newcard.lasttime = lastDateTime;
                // The dropdowns are read inside the loop, but every card in the batch gets the
                // same type, company and dates.
                newcard.cardtypeId = int.Parse(ddlCardType.SelectedItem.Value);
                newcard.companyId = ddlCompany.SelectedItem.Value == "" ? 0 : int.Parse(ddlCompany.SelectedItem.Value);
                newcard.CardTypeName = ddlCardType.SelectedItem.Text;
                listcard.Add(newcard);


            }

            // View state carries the batch across postbacks to Add and Export. This requires
            // dbCard to be serializable.
            ViewState["cardlist"] = listcard;
            GridView1.DataSource = listcard;
            GridView1.DataBind();
            // Both actions become available only once a batch exists.
            btnAdd.Visible = true;
            btnExport.Visible = true;

        }
        protected void ibtnAdd_Click(object sender, ImageClickEventArgs e)
        {
            List<dbCard> listcard;
            StringBuilder sb = new StringBuilder();
            // With no stored batch nothing is inserted, but the success alert below is still
            // written.
            if (ViewState["cardlist"] != null)
            {
                listcard = (List<dbCard>)ViewState["cardlist"];

                foreach (dbCard card in listcard)
                {
                    // Every card appends one INSERT, ending in a semicolon, so the whole batch
                    // goes to the database in a single DoSql call. Cards are stored with state 4.
                    sb.Append("INSERT INTO DB_Card(cardcode,cardpas,cardprice,starttime,endtime,lasttime,states,cardtypeId,companyId)");
                    // Single quotes in code and password are doubled. The price and the dates are
                    // written with ToString in the current culture.
                    sb.Append(" VALUES('" + card.cardcode.Replace("'", "''") + "','" + card.cardpas.Replace("'", "''") + "'," + card.cardprice.ToString());
                    sb.Append(" ,'" + card.StartTime.ToString() + "'");
                    sb.Append(" ,'" + card.endtime.ToString() + "','" + card.lasttime.ToString() + "',4," + card.cardtypeId.ToString() + "," + card.companyId.ToString() + ");");
                }

                SQLAccess.DoSql(sb.ToString());
            }

            // The script shows the alert and then sends the browser to OpenCard.aspx.
            Response.Write("<script language='javascript'>alert('礼品卡添加成功');window.location.href='OpenCard.aspx';</script>");
        }

        protected void ibtnExport_Click(object sender, ImageClickEventArgs e)
        {
            // Without a generated batch there is nothing to export, and the request ends quietly.
            if (ViewState["cardlist"] == null)
            {
                return;
            }
            List<dbCard> listcard = (List<dbCard>)ViewState["cardlist"];

            DataTable dtCards = new DataTable();
            // All seven columns are strings, so prices and dates are stored as text that is
            // already formatted.
            dtCards.Columns.Add(new DataColumn("卡号", System.Type.GetType("System.String")));
            dtCards.Columns.Add(new DataColumn("密码", System.Type.GetType("System.String")));
            dtCards.Columns.Add(new DataColumn("金额", System.Type.GetType("System.String")));
            dtCards.Columns.Add(new DataColumn("礼品卡类别", System.Type.GetType("System.String")));
            dtCards.Columns.Add(new DataColumn("专区开始日期", System.Type.GetType("System.String")));
            dtCards.Columns.Add(new DataColumn("专区截止日期", System.Type.GetType("System.String")));
            dtCards.Columns.Add(new DataColumn("礼品商城截止日期", System.Type.GetType("System.String")));


            for (int i = 0; i < listcard.Count; i++)
            {
                DataRow rowNew = dtCards.NewRow();
                rowNew[0] = listcard[i].cardcode;
                rowNew[1] = listcard[i].cardpas;
                rowNew[2] = listcard[i].cardprice.ToString();
                rowNew[3] = listcard[i].CardTypeName;
                // ToShortDateString drops the time part and uses the current culture's date
                // pattern.
                rowNew[4] = listcard[i].StartTime.ToShortDateString();
                rowNew[5] = listcard[i].endtime.ToShortDateString();
                rowNew[6] = listcard[i].lasttime.ToShortDateString();

                dtCards.Rows.Add(rowNew);
            }

            // The name is a timestamp to the second; hh is the 12-hour clock.
            string exportFileName =DateTime.Now.ToString("yyyyMMddhhmmss")+ ".csv";
            OperateExcel.ExportCSV(dtCards, exportFileName);

        }
        private string BuildExportHTML(DataTable dt)
        {
            string resultHtml = string.Empty;
            int rowCount = dt.Rows.Count;
            int colCount = dt.Columns.Count;
            int exportlimitNum = 20000;
            string col = "";
            for (int j = 0; j < colCount; j++)
            {
                col = col + dt.Columns[j].ColumnName + "\t";

            }
            col += "\r\n";
            StringBuilder sb = new StringBuilder();
            int cacheCount = 1;
            for (int i = 0; i < rowCount; i++)
            {

                for (int j = 0; j < colCount; j++)
                {
                    if (dt.Columns[j].DataType.Name == "DateTime" || dt.Columns[j].DataType.Name == "SmallDateTime")
                    {
                        if (dt.Rows[i][j].ToString() != string.Empty)
                        {
                            sb.Append(Convert.ToDateTime(dt.Rows[i][j].ToString()).ToString("yyyy年MM月dd日") + "\t");

                        }
                        else sb.Append("\t");
                    }
                    else
                    {
                        sb.Append(dt.Rows[i][j].ToString().Trim() + "\t");
                    }
                }
                sb.Append("\r\n");
                cacheCount++;
                if (cacheCount >= exportlimitNum)
                {
                    resultHtml += sb.ToString();
                    sb.Remove(0, sb.Length);
                    cacheCount = 1;
                }

            }
            resultHtml = col + resultHtml + sb.ToString();
            return resultHtml;
        }
    }
}
