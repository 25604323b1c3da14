/*
 * Builds an HTML table of card stock for one company, grouped by card type and price, which the
 * page markup emits through the public carmsg string. On first load ViewContent reads companyid
 * and the optional cardCodeFrom and cardCodeTo from the query string. It shows the company name in
 * lblUtil, runs one grouped SQL query and appends one table row per group. It then appends a
 * closing summary row.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Gift.DAL;

namespace WebSite.admin.order
{
    public class StoreOut : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblUtil;

        dalCompany theCompany = new dalCompany();
        public string carmsg=string.Empty;
        /// <summary>
        /// The six placeholders fill one table row: sequence number, card name, price, code range,
        /// card count and a last fixed cell.
        /// </summary>
        public string carmsgFormat = "<tr align='center'>  <td width='5%' height='28' align='middle'>{0}</td>  <td width='30%' height='28' align='middle'>{1}</td>  <td width='30%' height='28' align='middle'>{2}</td>  <td align='middle' width='17%'>{3}</td>   <td width='5%' align='middle' width='12%'>{4}</td>  <td align='middle' width='17%'>{5}</td>  </tr> ";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ViewContent();
            }
        }

        private void ViewContent()
        {
            string companyid = Request.QueryString["companyid"];
            string cardCodeFrom = Request.QueryString["cardCodeFrom"];
            string cardCodeTo= Request.QueryString["cardCodeTo"];
            if (!string.IsNullOrEmpty(companyid))
            {
               // int.Parse throws on a non-numeric companyid; if no company model comes back, the
               // label is just left unchanged.
               var theCompanyInfo= theCompany.GetModel(int.Parse(companyid));
               if (theCompanyInfo != null)
               {
                   lblUtil.Text = theCompanyInfo.Name;
               }
                // The inner select joins each card to its type and its company, and the outer
                // query groups those rows so that each group yields its lowest code, highest code
                // and card count.
                string str = "select min(CardCode) as minCardCode,max(CardCode) as maxCardCode,count(CardCode) as CardCount,CardName,CardPrice,CompanyName from  (  select CardCode,CT.Name as CardName ,C.CardPrice,p.[Name] as CompanyName  from DB_Card C join tbCardType CT on C.CardTypeId = CT.id   Join tbCompany P on C.CompanyId = P.Id  where C.CompanyId = " + int.Parse(companyid);
                decimal codeFrom;
                // A bound that fails to parse under the invariant culture is dropped, so the range
                // stays open on that side; for example cardCodeFrom=1000 adds ">= 1000", compared
                // against CardCode converted to decimal.
                if (!string.IsNullOrEmpty(cardCodeFrom) && decimal.TryParse(cardCodeFrom, NumberStyles.Number, CultureInfo.InvariantCulture, out codeFrom))
                {
                    str = str + " and convert(decimal,C.CardCode) >= " + codeFrom.ToString(CultureInfo.InvariantCulture);
                }
                decimal codeTo;
                if (!string.IsNullOrEmpty(cardCodeTo) && decimal.TryParse(cardCodeTo, NumberStyles.Number, CultureInfo.InvariantCulture, out codeTo))
                {
                    str = str + " and convert(decimal,C.CardCode) <= " + codeTo.ToString(CultureInfo.InvariantCulture);
                }
                str = str  + " ) a   group by CardName,CardPrice,CompanyName ";
                DataTable aa = new DataTable();
                aa = SQLAccess.GreatDs(str).Tables[0];
                int i = 0;
                foreach (DataRow dr in aa.Rows)
                {
                    i = i + 1;
                    // The counter i numbers rows from 1, and the range cell joins the lowest and
                    // highest code with a dash, e.g. "1000-1049" for a group whose lowest code is
                    // 1000 and highest 1049.
                    carmsg += string.Format(carmsgFormat, i.ToString(), dr["CardName"], dr["CardPrice"], dr["minCardCode"] + "-" + dr["maxCardCode"], dr["CardCount"], "selnotec");
                }
            }
            // The summary row is appended even when companyid is missing, so the table then holds
            // only this row.
            carmsg += string.Format(carmsgFormat, "<b>合计</b>", "", "", "", "", "");
        }
    }
}
