/*
 * Lists gift cards from DB_Card in a paged GridView and lets an admin change card states, reassign
 * cards to a company, import cards from an uploaded CSV, and export the filtered list or an empty
 * template as CSV. Page_Load binds the filter dropdowns first and then calls GridViewBind, which
 * reads their selected values to build its query. The state-changing and import handlers rerun
 * GridViewBind afterwards, so the grid, pager labels, pager CommandNames and page dropdown match
 * the new data. GridViewBind and ibtnExport_Click build the same filter clauses separately, so a
 * filter change has to be made in both. When CompanyId is non-null, queries and deletes are
 * limited to that company and several admin controls are hidden.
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
using Gift.Utile;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Gift.Model.ENUM;

namespace WebSite.admin.product
{
    public partial class OpenCard : BaseAdmin
    {

        /// <summary>
        /// Supplies the company list for both company dropdowns and maps company names to ids
        /// during CSV import.
        /// </summary>
        private readonly dalCompany theCompany = new dalCompany();
        private readonly Gift.DAL.adminlogin theAdminLogin = new Gift.DAL.adminlogin();
        /// <summary>
        /// Maps the card type name in CSV column 3 to a type id during import.
        /// </summary>
        private readonly DALCardType theCardType = new DALCardType();

        /// <summary>
        /// Handles a delete request given in the query string. Whenever both cid and action are
        /// present, it ends the response with a script redirect to card.aspx, so the grid is never
        /// bound on that request. Only action "del" with an integer cid deletes anything.
        /// </summary>
        private void Bind()
        {
            if (Request.QueryString["cid"] != null && Request.QueryString["action"] != null)
            {
                if (Request.QueryString["action"].ToString() == "del")
                {
                    int cid;
                    if (int.TryParse(Request.QueryString["cid"].ToString(), out cid))
                    {
                        // For example, cid=42 with CompanyId 7 runs "delete from DB_Card where
                        // cardid=42 and companyId = 7", so a company user can only delete its own
                        // cards.
                        SQLAccess.DoSql("delete from DB_Card where cardid=" + cid.ToString() + (CompanyId != null ? " and companyId = " + CompanyId : ""));
                    }
                }
                Response.Write("<script language='javascript'>window.location.href='card.aspx';</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Fills the profession-area filter from every DALProfessionAreaType row, with Name as text
        /// and Id as value. The empty-valued first item is inserted after DataBind so that binding
        /// does not wipe it, and GridViewBind treats that empty value as no filter.
        /// </summary>
        private void BindProfessionAreaType()
        {
            DataSet oDataSet = new DataSet();
            DALProfessionAreaType theProfessionAreaType = new DALProfessionAreaType();
            oDataSet = theProfessionAreaType.GetList("");
            if (oDataSet.Tables.Count > 0)
            {
                this.ddlProfessionAreaType.DataSource = oDataSet.Tables[0].DefaultView;
                this.ddlProfessionAreaType.DataTextField = "Name";
                this.ddlProfessionAreaType.DataValueField = "Id";
                this.ddlProfessionAreaType.DataBind();
            }
            this.ddlProfessionAreaType.Items.Insert(0, new ListItem("所属专区", ""));
        }

        /// <summary>
        /// Same pattern as BindProfessionAreaType for the card-type filter. The local theCardType
        /// hides the field of the same name inside this method.
        /// </summary>
        private void BindCardType()
        {
            DataSet oDataSet = new DataSet();
            DALCardType theCardType = new DALCardType();
            oDataSet = theCardType.GetList("");
            if (oDataSet.Tables.Count > 0)
            {
                this.ddlCardType.DataSource = oDataSet.Tables[0].DefaultView;
                this.ddlCardType.DataTextField = "Name";
                this.ddlCardType.DataValueField = "Id";
                this.ddlCardType.DataBind();
            }
            this.ddlCardType.Items.Insert(0, new ListItem("卡片类别", ""));
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ddlCurrentPage holds the items "1" through PageCount in order, so its SelectedIndex
            // is already the zero-based page index.
            this.GridView1.PageIndex = this.ddlCurrentPage.SelectedIndex;
            this.GridViewBind("");
        }

        /// <summary>
        /// Formats only header and data rows that contain CheckBox1. The state code in cell 6 is
        /// replaced with a readable label, and values matching none of the listed states stay as
        /// the raw number.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox oCheckBox = new CheckBox();
                oCheckBox = (CheckBox)e.Row.FindControl("CheckBox1");
                if (oCheckBox != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)			//数据行
                    {
                        #region 不顯示禁用停用按鈕

                        // Company users get the row's disable and cancel buttons hidden, which
                        // leaves only the commands allowed for their own cards.
                        if (CompanyId != null)
                        {
                            LinkButton lbtnDisable = new LinkButton();
                            lbtnDisable = e.Row.FindControl("lbtnDisable") as LinkButton;
                            lbtnDisable.Visible = false;
                            LinkButton lbtnCancel = new LinkButton();
                            lbtnCancel = e.Row.FindControl("lbtnCancel") as LinkButton;
                            lbtnCancel.Visible = false;
                        }

                        #endregion

                        // The literal 5 shares the label with Open, matching GridViewBind, which
                        // also groups 5 with 1 when the state filter is "1".
                        if (e.Row.Cells[6].Text == ((int)GiftCardStates.Open).ToString() || e.Row.Cells[6].Text == "5")
                        {
                            e.Row.Cells[6].Text = "已开卡";
                        }
                        else if (e.Row.Cells[6].Text == ((int)GiftCardStates.Used).ToString())
                        {
                            e.Row.Cells[6].Text = "已使用";
                        }
                        else if (e.Row.Cells[6].Text == ((int)GiftCardStates.StopUsing).ToString())
                        {
                            e.Row.Cells[6].Text = "已失效";
                        }
                        else if (e.Row.Cells[6].Text == ((int)GiftCardStates.Create).ToString())
                        {
                            e.Row.Cells[6].Text = "未生产";
                        }
                        else if (e.Row.Cells[6].Text == ((int)GiftCardStates.Prepare).ToString())
                        {
                            e.Row.Cells[6].Text = "未激活";
                        }

                        // Captures the row's background color at bind time, so moving the mouse
                        // out restores it after the grey hover color.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else if (e.Row.RowType == DataControlRowType.Header)			//标题行
                    {
                        // The header checkbox passes its checked state to the client-side
                        // SelectAll function, which sets the row checkboxes that the batch
                        // handlers later read.
                        oCheckBox.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }
                }
            }
        }

        /// <summary>
        /// The sort expression is ignored. The grid is rebound with its fixed "order by cardid
        /// desc", and the Sqlsort argument is not used by GridViewBind.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)		//排序事件
        {

            string Sqlsort = "";
            this.GridViewBind(Sqlsort);
        }

        /// <summary>
        /// Builds the filtered card query, binds it to the grid, and then syncs the pager controls.
        /// Example: state "1", cardcodeFrom "1000", no company, no area, and card type 3 produce
        /// "... where 1=1 and states in (1,5) and convert(decimal,cardcode) &gt;= 1000  and
        /// CardTypeId  = 3 order by cardid desc".
        /// </summary>
        private void GridViewBind(string Sqlsort)
        {
            // statesName holds the dropdown's text for every row, not each card's own state.
            string stateSql = " and states = " + ddlStates.SelectedItem.Value;
            if (ddlStates.SelectedItem.Value == "1")
            {
                stateSql = " and states in (1,5)";
            }
            string Sql = "select *,'" + ddlStates.SelectedItem.Text + "' as statesName, (select Name from tbCardType where Id = DB_Card.CardTypeId) as CardTypeName,(select Name from tbCompany where Id=DB_Card.companyId) as companyName "
                        + " from DB_Card where 1=1 " + stateSql;

            // A range bound is appended only when it parses as a decimal. Non-numeric input falls
            // into the empty catch, and that bound is dropped without a message.
            if (cardcodeFrom.Value.Trim() != "")
            {
                try
                {
                    decimal.Parse(cardcodeFrom.Value.Trim());
                    Sql += " and convert(decimal,cardcode) >= " + cardcodeFrom.Value.Trim() + " ";
                }
                catch { }
            }
            if (cardcodeTo.Value.Trim() != "")
            {
                try
                {
                    decimal.Parse(cardcodeTo.Value.Trim());
                    Sql += " and convert(decimal,cardcode) <= " + cardcodeTo.Value.Trim() + " ";
                }
                catch { }
            }

            // A company user's CompanyId always overrides the company dropdown, so they cannot
            // query other companies.
            if (CompanyId != null)			//当为分公司查询时
            {
                Sql += " and companyId = " + CompanyId;
            }
            else
            {
                if (ddlCompany0.SelectedItem.Value.Trim() != "")
                {
                    Sql += " and companyId = " + ddlCompany0.SelectedItem.Value.Trim();
                }
            }

            if (ddlProfessionAreaType.SelectedItem.Value != "")			//所属专区
            {
                Sql += " and CardTypeId in(select id from tbCardType where ProfessionAreaTypeId = " + ddlProfessionAreaType.SelectedItem.Value + ")";
            }
            if (ddlCardType.SelectedItem.Value != "")
            {
                Sql += " and CardTypeId  = " + ddlCardType.SelectedItem.Value;
            }
            Sql += " order by cardid desc";
            DataTable oDateTable = new DataTable();
            // The whole result set is loaded. GridView paging then slices this table, which is why
            // the record count comes from the full table and not from the visible page.
            oDateTable = SQLAccess.GreatDs(Sql).Tables[0];
            this.GridView1.DataSource = oDateTable.DefaultView;
            this.GridView1.DataBind();

            this.LblCurrentIndex.Text = "当前第 " + (this.GridView1.PageIndex + 1).ToString() + "页";
            this.LblPageCount.Text = "共 " + this.GridView1.PageCount.ToString() + "页" ;
            this.LblRecordCount.Text = "总计 "+ oDateTable.Rows.Count.ToString() + "个记录";

            // With no rows, all pager buttons and labels are hidden. With one page, only the
            // navigation buttons are hidden.
            if (oDateTable.Rows.Count == 0)			//当无数据时,设置按钮属性
            {
                this.btnFirst.Visible = false;
                this.btnPrev.Visible = false;
                this.btnNext.Visible = false;
                this.btnLast.Visible = false;
                this.LblCurrentIndex.Visible = false;
                this.LblPageCount.Visible = false;
                this.LblRecordCount.Visible = false;
            }
            else
            {
                if (this.GridView1.PageCount == 1)		//只有一页时按钮失效
                {
                    this.btnFirst.Visible = false;
                    this.btnPrev.Visible = false;
                    this.btnNext.Visible = false;
                    this.btnLast.Visible = false;
                    this.LblCurrentIndex.Visible = true;
                    this.LblPageCount.Visible = true;
                    this.LblRecordCount.Visible = true;
                }
                else
                {
                    this.btnFirst.Visible = true;
                    this.btnPrev.Visible = true;
                    this.btnNext.Visible = true;
                    this.btnLast.Visible = true;
                    this.LblCurrentIndex.Visible = true;
                    this.LblPageCount.Visible = true;
                    this.LblRecordCount.Visible = true;
                }
            }
            //设置下拉框跟按钮状态
            this.btnFirst.CommandName = "1";
            // CommandNames hold 1-based target pages that PagerButtonClick turns back into an
            // index. For example, on the third of five pages (PageIndex 2), Prev gets "2", Next
            // gets "4" and Last gets "5". On the first page, Prev stays "1".
            this.btnPrev.CommandName = this.GridView1.PageIndex == 0 ? "1" : this.GridView1.PageIndex.ToString();
            this.btnNext.CommandName = this.GridView1.PageCount == 1 ? this.GridView1.PageCount.ToString() : (this.GridView1.PageIndex + 2).ToString();
            this.btnLast.CommandName = this.GridView1.PageCount.ToString();

            // Rebuilt on every bind, so the item count always equals the current PageCount.
            this.ddlCurrentPage.Items.Clear();
            for (int i = 1; i <= this.GridView1.PageCount; i++)
            {
                this.ddlCurrentPage.Items.Add(i.ToString());
            }
            if (this.ddlCurrentPage.Items.Count > 0)
            {
                this.ddlCurrentPage.SelectedIndex = this.GridView1.PageIndex;
            }
        }
        /// <summary>
        /// The login-rule check runs only for the head office (CompanyId null). Company users skip
        /// ValidateLoginRule here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (CompanyId == null)
                ValidateLoginRule(ERule.GiftCard);
            if (IsPostBack == false)
            {
                if (CompanyId != null)
                {
                    // Company users lose export, company reassignment, company filter, batch state
                    // change, import and template controls.
                    this.ibtnExport.Visible = false;
                    this.tdUpdateCompany.Visible = false;
                    this.tdCompany.Visible = false;
                    this.tdCompanySelect.Visible = false;
                    this.ddlStates0.Visible = false;
                    this.ibtnOpenCard0.Visible = false;
                    this.FileUpload1.Visible = false;
                    this.btnExport0.Visible = false;
                    this.tdExport.Visible = false;
                }

                // The dropdowns must be bound before GridViewBind, because it reads their
                // SelectedItem values.
                BindProfessionAreaType();
                BindCardType();
                BindCompanyList();
                Bind();
                this.GridViewBind("");
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // Converts the clicked button's 1-based CommandName into a zero-based PageIndex before
            // rebinding.
            this.GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            this.GridViewBind("");
        }

        protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
        {
            this.GridViewBind("");
        }

        #region 卡激活失效取消


        /// <summary>
        /// CommandArgument is the row index on the current page, and DataKeys at that index holds
        /// the cardid. The three commands set states to 1, 3 or 4, and a card whose state is 2 is
        /// never changed. The grid is rebound after each command.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int CardId;
            if (e.CommandName == "open")
            {

                // For example, clicking "open" on the first row where DataKeys[0] is 1057 runs
                // "update DB_Card set states=1 where cardid=1057 and states != 2".
                CardId = int.Parse(this.GridView1.DataKeys[int.Parse(e.CommandArgument.ToString())].Value.ToString());
                SQLAccess.DoSql("update DB_Card set states=1 where cardid=" + CardId.ToString() + " and states != 2");
                Response.Write("<script language=javascript>alert('修改成功！');</script>");
                this.GridViewBind("");
            }
            if (e.CommandName == "disable")
            {
                CardId = int.Parse(this.GridView1.DataKeys[int.Parse(e.CommandArgument.ToString())].Value.ToString());
                SQLAccess.DoSql("update DB_Card set states=3 where cardid=" + CardId.ToString() + " and states!=2");
                Response.Write("<script language=javascript>alert('修改成功！');</script>");
                this.GridViewBind("");
            }
            if (e.CommandName == "cance")
            {
                CardId = int.Parse(this.GridView1.DataKeys[int.Parse(e.CommandArgument.ToString())].Value.ToString());
                SQLAccess.DoSql("update DB_Card set states=4 where cardid=" + CardId.ToString() + " and states!=2");
                Response.Write("<script language=javascript>alert('修改成功！');</script>");
                this.GridViewBind("");
            }
        }

        #endregion

        /// <summary>
        /// Exports the same filtered set as the grid, without ordering and without the password
        /// column, to a CSV whose name is the current timestamp.
        /// </summary>
        protected void ibtnExport_Click(object sender, ImageClickEventArgs e)
        {
            string Sql = @"select cardcode as 卡号,cardprice as 金额, (select [Name] from tbCardType where id= CardTypeId) as 礼品卡类别,
                                convert(varchar(10),starttime,121) as 专区开始日期,
                                convert(varchar(10),endtime,121) as 专区截止日期,
                                convert(varchar(10),lasttime,121) as 礼品商城截止日期,
                                (select [Name] from tbCompany where id= DB_Card.companyId) as 经销商
                    from DB_Card where 1=1 ";
            // Same state rule as GridViewBind: filter value "1" also matches states 5.
            Sql += ddlStates.SelectedItem.Value == "1" ? " and states in (1,5)" : " and states = " + ddlStates.SelectedItem.Value;

            if (cardcodeFrom.Value.Trim() != "")
            {
                try
                {
                    decimal.Parse(cardcodeFrom.Value.Trim());
                    Sql += " and convert(decimal,cardcode) >= " + cardcodeFrom.Value.Trim() + " ";
                }
                catch { }
            }
            if (cardcodeTo.Value.Trim() != "")
            {
                try
                {
                    decimal.Parse(cardcodeTo.Value.Trim());
                    Sql += " and convert(decimal,cardcode) <= " + cardcodeTo.Value.Trim() + " ";
                }
                catch { }
            }

            if (CompanyId != null)			//当为分公司查询时
            {
                Sql += " and companyId = " + CompanyId;
            }
            else
            {
                if (ddlCompany0.SelectedItem.Value.Trim() != "")
                {
                    Sql += " and companyId = " + ddlCompany0.SelectedItem.Value.Trim();
                }
            }


            if (ddlProfessionAreaType.SelectedItem.Value != "")			//所属专区
            {
                Sql += " and CardTypeId in(select id from tbCardType where ProfessionAreaTypeId = " + ddlProfessionAreaType.SelectedItem.Value + ")";
            }
            if (ddlCardType.SelectedItem.Value != "")
            {
                Sql += " and CardTypeId  = " + ddlCardType.SelectedItem.Value;
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(Sql).Tables[0];
            string fn = DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";
            OperateExcel.ExportCSV(dt, fn);
        }

        /// <summary>
        /// Joins the table into tab-separated text with a header line and CRLF row ends. DateTime
        /// columns are written as yyyy-MM-dd, and empty dates become empty cells.
        /// </summary>
        private string BuildExportHTML(DataTable dt)
        {
            string strHTML = string.Empty;
            int rowCount = dt.Rows.Count;
            int colCount = dt.Columns.Count;
            int PelCount = 10000;
            string headerTop = "";
            for (int headerStart = 0; headerStart < colCount; headerStart++)
            {
                headerTop = headerTop + dt.Columns[headerStart].ColumnName + "\t";
            }
            headerTop = headerTop + "\r\n";

            StringBuilder sb = new StringBuilder();
            int pagenum = 1;
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    if (dt.Columns[j].DataType.Name == "DateTime" || dt.Columns[j].DataType.Name == "SmallDateTime")
                    {
                        if (dt.Rows[i][j].ToString() != string.Empty)
                        {
                            sb.Append(Convert.ToDateTime(dt.Rows[i][j].ToString()).ToString("yyyy-MM-dd") + "\t");
                        }
                        else
                            sb.Append("\t");
                    }
                    else
                    {
                        sb.Append(dt.Rows[i][j].ToString().Trim() + "\t");
                    }
                }

                sb.Append("\r\n");
                pagenum++;
                if (pagenum >= PelCount)
                {
                    strHTML += sb.ToString();
                    sb.Remove(0, sb.Length);
                    pagenum = 1;
                }
            }
            strHTML = headerTop + strHTML + sb.ToString();
            return strHTML;
        }

        private void BindCompanyList()
        {
            // Both dropdowns use the same CompanyTypeId=1 list. ddlCompany is the target for batch
            // reassignment, and ddlCompany0 is the search filter and the StoreOut parameter.
            DataSet ds = theCompany.GetList("CompanyTypeId=1");
            this.ddlCompany.DataTextField = "Name";
            this.ddlCompany.DataValueField = "Id";
            this.ddlCompany.DataSource = ds.Tables[0].DefaultView;
            this.ddlCompany.DataBind();
            ddlCompany.Items.Insert(0, new ListItem("请选择...", ""));

            this.ddlCompany0.DataTextField = "Name";
            this.ddlCompany0.DataValueField = "Id";
            this.ddlCompany0.DataSource = ds.Tables[0].DefaultView;
            this.ddlCompany0.DataBind();
            ddlCompany0.Items.Insert(0, new ListItem("请选择...", ""));
        }

        /// <summary>
        /// Reassigns every checked row on the current page to the chosen company, with one update
        /// per card. The empty "please select" item stores company 0.
        /// </summary>
        protected void ibtnUpdateCompany_Click(object sender, ImageClickEventArgs e)
        {
            string company = "";
            if (ddlCompany.SelectedItem.Value == "")
            {
                company = "0";
            }
            else
            {
                company = ddlCompany.SelectedItem.Value;
            }
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox ck = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (ck.Checked)
                {

                    // DataKeys[i] lines up with Rows[i], so only cards shown on the current page
                    // can be updated.
                    SQLAccess.DoSql("update DB_Card set companyId=" + company + " where cardid=" + GridView1.DataKeys[i].Value);

                }
            }
            Response.Write("<script language=javascript>alert('批量更新经销商成功！');</script>");
            this.GridViewBind("");
        }

        /// <summary>
        /// Sets state 1 on each checked card of the current page, again leaving cards in state 2
        /// unchanged.
        /// </summary>
        protected void ibtnOpenCard_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox ck = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (ck.Checked)
                {
                    SQLAccess.DoSql("update DB_Card set states=1 where cardid=" + GridView1.DataKeys[i].Value + " and states!=2");
                }
            }
            Response.Write("<script language=javascript>alert('批量激活成功！');</script>");
            this.GridViewBind("");
        }

        /// <summary>
        /// Saves the upload under a timestamped name, parses it with OperateExcel.InputCSV, and
        /// upserts one DB_Card row per CSV row by cardcode. Columns are read by position: 0 code, 1
        /// password, 2 price, 3 type name, 4 to 6 dates, 7 optional company name.
        /// </summary>
        protected void ibtnInport_Click(object sender, ImageClickEventArgs e)
        {
            if (FileUpload1.FileContent.Length <= 0)
            {
                Response.Write("<script>alert('请选择要导入的EXCEL文件！')</script>");
                return;
            }
            try
            {
                string fn = DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";
                //文件保存目录路径
                FileUpload1.SaveAs(Server.MapPath("../uploadTempFile/" + fn));
                DataTable dt = new DataTable();
                dt = OperateExcel.InputCSV(Server.MapPath("../uploadTempFile/" + fn));
                DataRow[] rows = dt.Select();

                int rightCount = dt.Rows.Count;
                int totalCount = dt.Rows.Count;
                // A CSV with no data rows stops here, before anything is written.
                if (totalCount == 0)
                {
                    Response.Write("<script>alert('Excel表为空表,无数据！')</script>");
                    return;
                }
                else
                {
                    int DrCount = 0;
                    for (int i = 0; i < totalCount; i++)
                    {
                        string cardTypeId = "0";

                        // Unknown type names keep cardTypeId "0".
                        Gift.Model.tbCardType cardType = theCardType.GetModelByName(rows[i][3].ToString());
                        if (cardType != null)
                        {
                            cardTypeId = cardType.CardTypeId.ToString();
                        }
                        // Quotes in the string fields are doubled because they are placed inside
                        // quoted SQL literals.
                        string cardCode = rows[i][0].ToString().Replace("'", "''");
                        string cardPwd = rows[i][1].ToString().Replace("'", "''");
                        // A blank price becomes 0. Any other non-numeric price makes decimal.Parse
                        // throw, which jumps to the outer catch after the earlier rows have
                        // already been written.
                        string cardPrice = rows[i][2].ToString() == "" ? "0" : rows[i][2].ToString();
                        decimal.Parse(cardPrice);
                        string startTime = rows[i][4].ToString().Replace("'", "''");
                        string endTime = rows[i][5].ToString().Replace("'", "''");
                        string lastTime = rows[i][6].ToString().Replace("'", "''");
                        string company = "0";
                        // The company column is read only when the row has more than seven
                        // columns, and an unmatched name leaves company 0.
                        if (rows[i].ItemArray.Length > 7)
                        {
                            Gift.Model.tbCompany theModel = theCompany.GetModelByName(rows[i][7].ToString());
                            if (theModel != null)
                            {
                                company = theModel.Id.ToString();
                            }
                        }

                        // An existing cardcode gets its type, price, dates and company updated,
                        // but its password and state are left as they are. A new cardcode is
                        // inserted with states 4.
                        string sql = @" if exists(select 1 from DB_Card where cardcode = '" + cardCode + @"') 
                                        begin
	                                        update DB_Card 
		                                        set cardtypeid = " + cardTypeId + @" ,cardprice = " + cardPrice + @" ,starttime = '" + startTime + @"' ,endtime = '" + endTime + @"' ,lasttime='" + lastTime + @"', companyid = " + company + @" 
		                                        where cardcode = '" + cardCode + @"'
                                        end
                                        else
                                        begin
	                                        insert into DB_Card(cardtypeId,cardcode,cardpas,cardprice,starttime,endtime,states,companyid,lasttime) values("
                             + cardTypeId + ",'" + cardCode + "','" + cardPwd + "'," + cardPrice + ",'" + startTime + "','" + endTime + "',4," + company + ",'" + lastTime + @"') 
                                        end";
                        SQLAccess.DoSql(sql);
                        DrCount++;
                    }

                    // DrCount counts rows sent to the database, which equals totalCount when the
                    // loop completes.
                    Response.Write("<script>alert('成功导入" + DrCount.ToString() + "条礼品卡记录！')</script>");

                    this.Dispose();

                    this.GridViewBind("");
                }
            }
            catch (Exception ex)
            {
                // Any failure during save, parse or import is written into the response as the
                // full exception text.
                Response.Write("出错了：" + ex.ToString());
            }
        }

        protected void ibtnExport0_Click(object sender, ImageClickEventArgs e)
        {
            // "top 0" returns only column headers, so the CSV is an empty import template. Its
            // column order matches the positions ibtnInport_Click reads, including the password
            // and an empty company column.
            string Sql = @"select top 0 cardcode as 卡号,cardpas as 密码,cardprice as 金额, (select [Name] from tbCardType where id= CardTypeId) as 礼品卡类别,convert(varchar(10),starttime,121) as 专区开始日期, convert(varchar(10),endtime,121) as 专区截止日期,convert(varchar(10),lasttime,121) as 礼品商城截止日期 ,'' as 经销商 from DB_Card where 1=1 ";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(Sql).Tables[0];
            string fn = DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";
            OperateExcel.ExportCSV(dt, fn);
        }

        /// <summary>
        /// Sets each checked card on the current page to the state chosen in ddlStates0, skipping
        /// cards in state 2.
        /// </summary>
        protected void ibtnOpenCard0_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox ck = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (ck.Checked)
                {
                    SQLAccess.DoSql("update DB_Card set states=" + ddlStates0.SelectedItem.Value + " where cardid=" + GridView1.DataKeys[i].Value + " and states!=2");
                }
            }
            Response.Write("<script language=javascript>alert('批量更新状态成功！');</script>");
            this.GridViewBind("");
        }

        protected void ibtnStoreOut_Click(object sender, ImageClickEventArgs e)
        {
            // A company must be chosen in ddlCompany0 before moving on to the store-out page.
            if (String.IsNullOrEmpty(ddlCompany0.SelectedItem.Value))
            {
                Response.Write("<script language=javascript>alert('请选取经销商！');</script>");
            }
            else
            {
                // Passes the raw text of the range boxes, even when GridViewBind ignored them as
                // non-numeric.
                Response.Redirect("../order/StoreOut.aspx?companyid=" + ddlCompany0.SelectedItem.Value + "&cardCodeFrom=" + cardcodeFrom.Value + "&cardCodeTo=" + cardcodeTo.Value);
            }
        }
    }
}
