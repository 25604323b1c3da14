/*
 * Lists the orders for the current language in a paged admin grid, narrowed by the search
 * controls, and lets an administrator delete, print, re-status, export and bulk-ship the checked
 * orders. GetSql turns the filter inputs into an " and ..." fragment. GridViewBind,
 * GridView1_Sorting and GetExportData each append it to their own base query, so the grid, the
 * sorted view and the export all see the same filter. After every action GridViewBind reloads the
 * grid and rebuilds the pager. Row actions find checked rows through the "CheckBox1" control and
 * map them, by row index, to order ids in GridView1.DataKeys.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Gift.Model;
using Gift.DAL;
using Gift.Model.ENUM;
using Gift.Utile;

namespace WebSite.admin.order
{
    public partial class orderprocess : BaseAdmin
    {
        /// <summary>
        /// 列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //索引从0开始
            this.GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            // The dropdown holds pages 1..PageCount in order, so its SelectedIndex equals the
            // 0-based PageIndex. An empty string makes GridViewBind use its default query, ordered
            // by order time.
            GridViewBind("");
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            // Only header and data rows are handled. The CheckBox1 null check also skips any such
            // row built without that template control.
            if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox chkHead = new CheckBox();
                chkHead = (CheckBox)e.Row.FindControl("CheckBox1");
                if (chkHead != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        e.Row.Cells[1].Width = 80;
                        // The text in cell 4 is used directly as an SQL IN list. The query returns
                        // distinct pay names, and the loop rewrites the cell as those names joined
                        // by ";". For example, ids "1,3" mapping to names A and B display as
                        // "A;B".
                        DataTable dtp = SQLAccess.GreatDs("select payname from DB_Pay where payid in (" + e.Row.Cells[4].Text + ") group by payname").Tables[0];
                        e.Row.Cells[4].Text = "";
                        foreach (DataRow dr in dtp.Rows)
                        {
                            e.Row.Cells[4].Text = (e.Row.Cells[4].Text != "" ? (e.Row.Cells[4].Text + ";" + dr[0].ToString()) : dr[0].ToString());
                        }
                        // The amount is parsed as a float and formatted to two decimals with
                        // {0:f}. It is prefixed with the value info.info1 returns for "shophuobi"
                        // and suffixed with the yuan sign, so "12.5" displays as prefix + "12.50
                        // 元". Non-numeric text makes Convert.ToSingle throw.
                        e.Row.Cells[5].Text = info.info1("", "shophuobi") + string.Format("{0:f}", Convert.ToSingle(e.Row.Cells[5].Text)) + " 元";
                        // Status codes 0 to 3 become the labels new order, preparing stock,
                        // shipped and completed, and any other value is shown unchanged. The
                        // checks are separate ifs, but each replacement label is non-numeric, so
                        // no later check can match it.
                        if (e.Row.Cells[8].Text.ToString() == "0")
                        {
                            e.Row.Cells[8].Text = "新订单";
                        }
                        if (e.Row.Cells[8].Text.ToString() == "1")
                        {
                            e.Row.Cells[8].Text = "备货中";
                        }
                        if (e.Row.Cells[8].Text.ToString() == "2")
                        {
                            e.Row.Cells[8].Text = "已发货";
                        }
                        if (e.Row.Cells[8].Text.ToString() == "3")
                        {
                            e.Row.Cells[8].Text = "已完成";
                        }
                        // The mouse-out handler restores the row's own background colour, captured
                        // here at bind time.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");
                    }
                    else
                    {
                        if (e.Row.RowType == DataControlRowType.Header)
                        {
                            chkHead.Attributes.Add("onclick", "SelectAll(this.checked)");
                        }
                    }
                    // Column 9 is hidden in both header and data rows, so the header stays aligned
                    // with the data.
                    e.Row.Cells[9].Visible = false;
                }
            }
        }

        /// <summary>
        /// 列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string Sqlsort = "";
            // Sorting uses select * plus the summed cart total and the same filter. GridViewBind
            // runs this statement in place of its default. Pager and search clicks pass "", which
            // falls back to order-time ordering.
            Sqlsort = "select *,(select isnull(sum(sumprice),0) from DB_Car where orderid=o.orderid)  as sumprice from DB_order o where languages=" + info.languages("") + " ";
            Sqlsort += GetSql();
            GridViewBind(Sqlsort + " order by " + e.SortExpression);
        }

        private static string SqlText(string value)
        {
            // Doubling single quotes keeps a value inside a T-SQL string literal. Null becomes an
            // empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private string GetSql()
        {
            // Every clause starts with " and ", so the fragment can follow each caller's
            // "languages=..." condition. With no filters set it stays "".
            string sqlWhere = "";
            if (ordercode.Value != "")
            {
                sqlWhere += " and o.ordercode like '%" + SqlText(ordercode.Value.ToString()) + "%'";
            }
            if (product.Value != "")
            {
                sqlWhere += " and o.orderid in(select orderid from DB_Car c join DB_Shoppro s on c.productid = s.proid  where s.proname like '%" + SqlText(product.Value.ToString()) + "%') ";
            }
            if (states.Value != "")
            {
                int stateValue;
                // A status that does not parse as an integer adds no condition instead of failing.
                if (int.TryParse(states.Value, out stateValue))
                {
                    sqlWhere += " and o.states=" + stateValue.ToString() + " ";
                }
            }

            if (sendDateFrom.Value != "")
            {
                // Both date bounds still keep orders that have no send date.
                sqlWhere += " and (o.sendDate >= '" + SqlText(sendDateFrom.Value) + "' or o.sendDate is null)";
            }
            if (sendDateTo.Value != "")
            {
                // Appending " 23:59" to a bare date makes the upper bound cover that whole day.
                sqlWhere += " and (o.sendDate <= '" + SqlText(sendDateTo.Value) + " 23:59' or o.sendDate is null)";
            }
            // Product type "0" filters by the chosen area only when one is selected, and "1" keeps
            // orders containing proisnew4 products. Any other value adds no product condition.
            if (ddlProductType.SelectedItem.Value == "0")
            {
                if (ddlProfessionAreaType.SelectedItem.Value != "")
                {
                    sqlWhere += " and o.orderid in(select orderid from DB_Car c join DB_Shoppro s on c.productid = s.proid   where s.ProfessionAreaTypeId=" + ddlProfessionAreaType.SelectedItem.Value + ") ";
                }
            }
            else if (ddlProductType.SelectedItem.Value == "1")
            {
                sqlWhere += " and o.orderid in(select orderid from DB_Car c join DB_Shoppro s on c.productid = s.proid   where s.proisnew4=1) ";
            }
            return sqlWhere;
        }

        private void GridViewBind(string Sqlsort)
        {
            // The default query formats senddate with style 111 (yyyy/mm/dd). The subquery totals
            // each order's cart lines into sumprice, giving 0 when there are none.
            string sql = "select orderid, ordercode, memberid, pay, ship, cname, tel, phone, post, address, email, [content], cname1, tel1, phone1, post1, address1, email1, content1, states,  ordertime, paytime, shiptime, languages, totalprice, cardprice, scoreprice, orderscore, cardid, scoretype, SendCompany, SendCode, convert(varchar(10),senddate,111) as senddate, senddate1  ,(select isnull(sum(sumprice),0) from DB_Car where orderid=o.orderid)  as sumprice from DB_order o where languages=" + info.languages("") + " ";
            sql += GetSql();
            sql += " order by o.ordertime desc";
            // A non-empty argument replaces the whole statement, filter included, so callers must
            // pass a complete query.
            if (Sqlsort != "")
            {
                sql = Sqlsort;
            }
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();
            // PageIndex is 0-based, so it is shown plus one.
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";
            if (dt.Rows.Count == 0)
            {
                btnFirst.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                btnLast.Visible = false;
                LblCurrentIndex.Visible = false;
                LblPageCount.Visible = false;
                LblRecordCount.Visible = false;
            }
            else if (GridView1.PageCount == 1)
            {
                btnFirst.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                btnLast.Visible = false;
            }
            // Each pager button's CommandName holds its 1-based target page, and PagerButtonClick
            // subtracts one. On page 3 of 5 (PageIndex 2), previous gets "2", next gets "4" and
            // last gets "5".
            this.btnFirst.CommandName = "1";
            this.btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            this.btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            this.btnLast.CommandName = GridView1.PageCount.ToString();

            // The page dropdown is rebuilt on every bind so it matches the current PageCount.
            ddlCurrentPage.Items.Clear();
            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= GridView1.PageCount; i++)
                {
                    ddlCurrentPage.Items.Add(i.ToString());
                }
                ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
            }
        }

        private System.Data.DataTable GetExportData()
        {
            // One row is produced per order and product label, where the label is the name plus
            // proprice1 in brackets. The group by sums pronum across repeated cart lines. The
            // phone column joins tel1 and phone1 with ";", treating null as empty. Column
            // positions matter: the import reads position 0 as the order number, 8 as the carrier
            // and 9 as the tracking number.
            string sql = "select distinct 订单号, 送货日期,收件人,联系电话, 送货地址,产品名称,sum(pronum) as 数量, 备注,物流,物流单号  from   (  select O.ordercode as 订单号,  S.proname+'(' + convert(varchar(30),S.proprice1) +')' as 产品名称,  O.cname1 as 收件人,isnull(O.tel1,'') + ';' + isnull(phone1,'') as 联系电话, convert(varchar(10),O.senddate,111) as 送货日期, address1 as 送货地址,SendCompany as 物流,SendCode as 物流单号,[content] as 备注 ,C.pronum  from DB_order O join DB_Car C on O.orderid = C.orderid join DB_Shoppro S on C.productid = S.proid  where O.languages=" + info.languages("") + " ";
            sql += GetSql() + " ) a  group by 订单号, 送货日期,收件人, 联系电话,送货地址,产品名称, 物流,物流单号 ,备注 order by 送货日期 ";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
        {
            // Each checked row's order is deleted first, then its cart rows, both by the DataKeys
            // id. The success alert is written however many rows were checked.
            CheckBox myCheckBox;
            int i;
            for (i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                myCheckBox = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (myCheckBox.Checked)
                {
                    SQLAccess.DoSql("delete from DB_order where orderid=" + GridView1.DataKeys[i].Value);
                    SQLAccess.DoSql("delete from DB_car where orderid=" + GridView1.DataKeys[i].Value);
                }
            }
            Response.Write("<script language=javascript>alert('更新成功！');</script>");
            GridViewBind("");
        }

        /// <summary>
        /// 打印订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
        {
            // Starting the list with "0" means it is never empty: checked ids 5 and 9 give
            // "0,5,9". The page then reloads itself and opens ordera.aspx with that list.
            // Response.End stops normal rendering, so only the script is sent.
            string OrderID = "0";
            CheckBox myCheckBox;
            int i;
            for (i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                myCheckBox = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                if (myCheckBox.Checked)
                {
                    OrderID += "," + GridView1.DataKeys[i].Value;
                }
            }
            Response.Write("<script language=javascript>window.location.href='orderprocess.aspx';window.open('ordera.aspx?oid=" + OrderID + "');</script>");
            Response.End();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These client handlers call CheckSelect before the delete and print postbacks.
            ImageButton5.Attributes["onclick"] = "return CheckSelect(true,'del');";
            ImageButton6.Attributes["onclick"] = "return CheckSelect(true,'update');";

            // The permission check runs on every request, before any first-load binding.
            ValidateLoginRule(ERule.order_Process_Index);
            if (!IsPostBack)
            {

                if (Request.QueryString["states"] != "")
                {
                    states.Value = Request.QueryString["states"];
                }
                // The area list must be bound before the first grid bind, because GetSql reads
                // ddlProfessionAreaType.SelectedItem.
                BindProfessionAreaType();
                GridViewBind("");
            }
        }

        private void BindProfessionAreaType()
        {
            DataSet dsProfessionAreaType = new DataSet();
            DALProfessionAreaType theProfessionAreaType = new DALProfessionAreaType();
            dsProfessionAreaType = theProfessionAreaType.GetList("");

            if (dsProfessionAreaType.Tables.Count > 0)
            {
                ddlProfessionAreaType.DataSource = dsProfessionAreaType.Tables[0].DefaultView;
                ddlProfessionAreaType.DataTextField = "Name";
                ddlProfessionAreaType.DataValueField = "Id";
                ddlProfessionAreaType.DataBind();
            }

            // The placeholder is inserted after DataBind so it stays first. Its empty value means
            // no area filter in GetSql.
            ddlProfessionAreaType.Items.Insert(0, new ListItem("所属专区", ""));
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // CommandName is 1-based, as set in GridViewBind.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }

        protected void ibtnSearch_Click(object sender, ImageClickEventArgs e)
        {
            GridViewBind("");
        }

        protected void ibtnExport_Click(object sender, ImageClickEventArgs e)
        {
            // The file name uses the current time with "hh", a 12-hour clock, so 3 am and 3 pm
            // both give "03".
            String strFileName = System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";

            System.Data.DataTable dtExport = GetExportData();

            OperateExcel.ExportCSV(dtExport, strFileName);
        }

        private string BuildExportHTML(System.Data.DataTable dt)
        {
            //字符串变量
            string str_content = string.Empty;
            //记录总数
            int count = dt.Rows.Count;
            //总列数
            int col_count = dt.Columns.Count;
            //每页导出的最大行数
            int page_size = 5000;

            //表头信息
            string title = "";
            // The header line is the column names, each followed by a tab.
            for (int i = 0; i < col_count; i++)
            {
                title += dt.Columns[i].ColumnName + "\t";
            }
            title += "\r\n";

            //行数据
            StringBuilder sb = new StringBuilder();
            int rec_number = 1;
            for (int i = 0; i < count; i++)
            {
                //Excel每列分隔符为\t，行数据以\r\n结束
                for (int j = 0; j < col_count; j++)
                {
                    // Date-typed columns are written as yyyy年MM月dd日, and an empty date becomes
                    // just a tab. All other values are trimmed.
                    if (dt.Columns[j].DataType.Name == "DateTime" || dt.Columns[j].DataType.Name == "SmallDateTime")
                    {
                        if (dt.Rows[i][j].ToString() != string.Empty)
                        {
                            sb.Append(Convert.ToDateTime(dt.Rows[i][j].ToString()).ToString("yyyy年MM月dd日") + "\t");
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

                //按页批量添加
                rec_number++;
                // rec_number starts at 1 and resets on reaching 5000, so the builder is flushed
                // into str_content every 4999 rows.
                if (rec_number == page_size)
                {
                    str_content += sb.ToString();
                    sb.Remove(0, sb.Length);
                    rec_number = 1;
                }
            }
            // The header goes first, then the flushed blocks, then the rows still left in the
            // builder.
            str_content = title + str_content + sb.ToString();
            return str_content;
        }

        protected void ibtnInport_Click(object sender, ImageClickEventArgs e)
        {
            // An empty upload is rejected before anything is saved.
            if (FileUpload1.FileContent.Length <= 0)
            {
                Response.Write("<script>alert('请选择要导入的EXCEL文件！')</script>");
                return;
            }

            try
            {
                String strFileName = System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";

                // The upload is saved under ../uploadTempFile with a timestamped name and read
                // back through OperateExcel.InputCSV.
                FileUpload1.SaveAs(Server.MapPath("../uploadTempFile/" + strFileName ));


                DataTable dtMessage = new DataTable();

                dtMessage = OperateExcel.InputCSV(Server.MapPath("../uploadTempFile/" + strFileName));

                DataRow[] drMessages = dtMessage.Select();

                int RowCount = dtMessage.Rows.Count;

                int TotalCount = dtMessage.Rows.Count;

                if (0 == TotalCount)
                {
                    Response.Write("<script>alert('Excel表为空表,无数据！')</script>");
                    return;
                }

                int ii = 0;

                for (int i = 0; i < TotalCount; i++)
                { 
                    //订单号
                    string ordercode = drMessages[i][0].ToString();
                    // 物流
                    string sendCompany = drMessages[i][8].ToString(); 
                    //物流号码
                    string  sendCode= drMessages[i][9].ToString();

                    // A row with either a carrier or a tracking number sets the order to shipped
                    // (2), but only if it is currently new (0 or null) or preparing stock (1). ii
                    // counts such rows even when the order is already further along, so the
                    // reported count can exceed the number of orders actually changed.
                    if (!string.IsNullOrEmpty(sendCode)  ||  !string.IsNullOrEmpty(sendCompany))
                    { 
                        string dosql = "update DB_order set SendCompany = '"+ SqlText(sendCompany) +"',SendCode='"+ SqlText(sendCode) +"',states=2 where ordercode = '"+ SqlText(ordercode) +"' and ( isnull(states,0)=0 or states=1)";
                        SQLAccess.DoSql(dosql);
                        ii++;
                    }
                }
                Response.Write("<script>alert('成功导入" + ii.ToString() + "条用户信息！')</script>");
                this.Dispose();
                GridViewBind("");
            }
            catch (Exception)
            {
                // Any exception from saving, parsing or updating shows a format alert. Rows
                // already processed are not undone by this code.
                Response.Write("<script>alert('请检查Excel格式是否正确！')</script>");
                this.Dispose();
                GridViewBind("");
            }

        }

        protected void ibtnUpdateStates_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox myCheckBox = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                int stateFlag;
                // The target status comes from the posted "flag" field, and a non-numeric flag
                // skips every row.
                if (myCheckBox.Checked && int.TryParse(Request.Form["flag"], out stateFlag))
                {
                    if (Request.Form["flag"].ToString() == "1" || Request.Form["flag"].ToString() == "2")
                    {
                        DataTable dt1 = SQLAccess.GreatDs("select memberid,ordercode,orderscore,scoreprice,scoretype from DB_Order where orderid=" + GridView1.DataKeys[i].Value).Tables[0];
                        // Points are awarded only while scoretype is 0. The update below sets it
                        // to 1, so a later status change does not award them again.
                        if (dt1.Rows.Count > 0 && dt1.Rows[0]["scoretype"].ToString() == "0")
                        {
                            // For example, with orderscore 100 and scoreprice 30: score1 rises by
                            // 70, score2 falls by 30, score3 rises by 100. Rows[0][0] is memberid.
                            SQLAccess.DoSql("Update DB_Member set score1=score1+" + (Convert.ToInt32(dt1.Rows[0]["orderscore"]) - Convert.ToInt32(dt1.Rows[0]["scoreprice"])) + ",score2=score2-" + Convert.ToInt32(dt1.Rows[0]["scoreprice"]) + ",score3=score3+" + Convert.ToInt32(dt1.Rows[0]["orderscore"]) + " where memberid=" + dt1.Rows[0][0].ToString() + "");
                            // The history row records the awarded orderscore against the order
                            // code.
                            SQLAccess.DoSql("insert into DB_Score (memberid,scorename,scoreprice,content,updatetime,scoretype) values (" + dt1.Rows[0][0].ToString() + ",'订单赠积分：" + dt1.Rows[0]["ordercode"] + "','+" + dt1.Rows[0]["orderscore"] + "','赠积分：" + dt1.Rows[0]["orderscore"] + "','" + System.DateTime.Now + "',0)");
                        }
                    }
                    SQLAccess.DoSql("Update DB_order set states=" + stateFlag.ToString() + ",scoretype=1 where orderid=" + GridView1.DataKeys[i].Value + "");
                }

            }
            Response.Write("<script language='javascript'>alert('更新状态成功!');</script>");
            GridViewBind("");
        }

        protected void ibtnExport0_Click(object sender, ImageClickEventArgs e)
        {
            // This template file has the same ten column headers as the export, ready to be filled
            // in for the shipping import.
            String strFileName = System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xls";

            System.Data.DataTable dtExport = GetExportDataForTemplate();

            OperateExcel.ExportCSV(dtExport, strFileName);
        }

        private System.Data.DataTable GetExportDataForTemplate()
        {
            // top 0 returns no rows, only the column schema.
            string sql = "select top 0 '' as 订单号,  '' as 送货日期, '' as 收件人, '' as 联系电话,'' as 送货地址, '' as 产品名称, '' as 数量, '' as 备注,'' as 物流,'' as 物流单号 from DB_order O join DB_Car C on O.orderid = C.orderid join DB_Shoppro S on C.productid = S.proid";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            return dt;
        }
        
    }
}
