/*
 * Looks up one card by the code typed into cardcode and shows it in GridView1, once the admin
 * passes the Card_Query rule check. GridViewBind runs up to three queries in turn and keeps the
 * first one that returns rows. The row-bound handler then replaces the numeric status in the third
 * column with a label and adds a hover highlight.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Gift.DAL;
using Gift.Model.ENUM;

namespace WebSite.admin.product {
    public partial class CardQuery : BaseAdmin {
        readonly dalCompany theCompany = new dalCompany();
        readonly adminlogin theAdminLogin = new adminlogin();
        readonly DALCardType theCardType = new DALCardType();

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e) {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.DataRow) {
                // Cells[2] holds states as text, so it is compared with each Status value's
                // integer written as a string; a status that matches none of the five keeps its
                // number.
                if (e.Row.Cells[2].Text == ((int)Gift.Model.CardModel.Status.普通开卡).ToString()) {
                    e.Row.Cells[2].Text = "已开卡";
                } else if (e.Row.Cells[2].Text == ((int)Gift.Model.CardModel.Status.已兑换).ToString()) {
                    e.Row.Cells[2].Text = "已使用";
                } else if (e.Row.Cells[2].Text == ((int)Gift.Model.CardModel.Status.已失效).ToString()) {
                    e.Row.Cells[2].Text = "已失效";
                } else if (e.Row.Cells[2].Text == ((int)Gift.Model.CardModel.Status.生产).ToString()) {
                    e.Row.Cells[2].Text = "未生产";
                } else if (e.Row.Cells[2].Text == ((int)Gift.Model.CardModel.Status.会员卡开卡).ToString()) {
                    e.Row.Cells[2].Text = "未激活";
                }
                // On mouse-out the row goes back to the background its own style set, so the grey
                // from mouseover does not stay.
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
            }
        }

        private void GridViewBind(string Sqlsort) {
            // Only cards whose states is 2 can match the first two queries: the first adds the
            // order code from the order-account link, the second the member login from the
            // member-account link. Quotes in the typed code are doubled to fit inside the SQL
            // literal.
            string sql = "select distinct C.CardCode,C.CardPrice,C.states,0 as userType, '订单号为：' +  OA.OrderCode as code   FROM DB_Card C    join tbOrderAccount OA on C.Cardid = OA.Cardid   join DB_Order O on OA.OrderCode = O.OrderCode  where c.CardCode = '" + cardcode.Value.Trim().Replace("'", "''") + "' and C.states=2";
            string sql2 = " select distinct C.CardCode,C.CardPrice,C.states,1 as userType,MA.MemberId  as id,   '用户名为：' +(select memberlogin from DB_Member where MemberId = MA.MemberId) as code  FROM DB_Card C   join tbMemberAccount MA on C.Cardid = MA.Cardid  where c.CardCode = '" + cardcode.Value.Trim().Replace("'", "''") + "' and C.states=2";
            string sql3 = " select *,2 as userType,'' as code from DB_Card  where CardCode = '" + cardcode.Value.Trim().Replace("'", "''") + "'";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            // Order link first, then member link, then the bare card row; userType 0, 1 or 2 tells
            // which query supplied the rows shown.
            if (dt.Rows.Count <= 0) {
                dt = SQLAccess.GreatDs(sql2).Tables[0];
            }
            if (dt.Rows.Count <= 0) {
                dt = SQLAccess.GreatDs(sql3).Tables[0];
            }
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
        }
        protected void Page_Load(object sender, EventArgs e) {
            ValidateLoginRule(ERule.Card_Query);
            if (!IsPostBack) {
                GridViewBind("");
            }
        }

        protected void ibtnSearch_Click(object sender, ImageClickEventArgs e) {
            GridViewBind("");
        }
    }
}
