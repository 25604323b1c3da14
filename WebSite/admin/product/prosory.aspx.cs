/*
 * Admin product list: it shows visible rows of DB_Shoppro with protype=1 for the current language
 * in a paged GridView. The list is filtered by the hidden ishot value, by a category chosen from
 * the children of class 268, and by a keyword. Page_Load checks the admin session, then on first
 * load binds the grid and fills the category list. That fill step also runs query-string commands
 * (flag toggles, soft delete, copy), each of which ends the request with an alert and a redirect
 * back to this page. Row binding turns two flag columns into toggle links that produce those
 * commands. The pager buttons, the page dropdown and the bulk-update button all rebind through
 * GridViewBind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite.admin.product
{
    public partial class prosory : System.Web.UI.Page
    {
        #region 绑定产品分类的DropDownList

        /// <summary>
        /// Fills the typeid dropdown with visible child classes of class 268 for the current
        /// language, in classorder, using classname as text and classid as value. Items.Add
        /// appends, so this must run only on the first request, as Page_Load does. On that request
        /// GridViewBind runs first, so the grid's category filter reads the dropdown before these
        /// items are added.
        /// </summary>
        private void Bind()
        {
            string s = "select * from DB_Productclass where visible=1 and languages=" + info.languages("") + " and parentid=268 order by classorder";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(s).Tables[0];
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    typeid.Items.Add(new ListItem(dr["classname"].ToString(), dr["classid"].ToString()));
                }
            }

            #region 删除
            // Commands run only when both pid and action are present. A pid that does not parse as
            // an int returns from Bind at once, after the dropdown is filled but before any
            // update.
            if ((Request.QueryString["pid"] != null) && (Request.QueryString["action"] != null))
            {
                int pid;
                if (!int.TryParse(Request.QueryString["pid"].ToString(), out pid))
                {
                    return;
                }

                // The "yes" actions come from links drawn for a flag that is currently True, so
                // each one clears the flag to 0; the matching "no" action sets it to 1. The suffix
                // picks the column: 1 proisshow, 2 proisnew1, 3 proisnew2, 4 proisnew3, 5
                // proisnew4.
                if (Request.QueryString["action"].ToString() == "yes1")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisshow=0 where proid=" + pid);
                    // Response.End stops the request here, so no later action check runs. The
                    // script redirects to the bare prosory.aspx, so reloading the page does not
                    // repeat the update.
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "no1")
                {
                    SQLAccess.DoSql("update DB_Shoppro set proisshow=1 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "yes2")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew1=0 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "no2")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew1=1 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "yes3")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew2=0 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "no3")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew2=1 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "yes4")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew3=0 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "no4")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew3=1 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "yes5")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew4=0 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                if (Request.QueryString["action"].ToString() == "no5")
                {

                    SQLAccess.DoSql("update DB_Shoppro set proisnew4=1 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                // Deletion only sets visible=0. The row stays in the table but drops out of this
                // list, because GridViewBind filters on visible=1.
                if (Request.QueryString["action"].ToString() == "del")
                {

                    SQLAccess.DoSql("update DB_Shoppro set visible=0 where proid=" + pid);
                    Response.Write("<script language='javascript'>alert('更新成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }

                #endregion

                #region 复制
                // Copy duplicates one product with its member prices. The DB_Memberprice rows are
                // inserted first, and each one calls re.maxid for DB_Shoppro. The product row
                // itself is inserted afterwards with re.maxid again, so every one of these calls
                // sees the same DB_Shoppro contents.
                if (Request.QueryString["action"].ToString() == "copy")
                {
                    DataTable dt1 = SQLAccess.GreatDs("select * from DB_Shoppro where proid=" + pid).Tables[0];
                    // If pid matches no product, nothing is inserted, but the success alert below
                    // is still shown.
                    if (dt1.Rows.Count > 0)
                    {
                        DataTable dt2 = SQLAccess.GreatDs("select * from DB_Memberprice where productid=" + dt1.Rows[0]["proid"].ToString()).Tables[0];
                        if (dt2.Rows.Count > 0)
                        {
                            // One new DB_Memberprice row is inserted per price row of the source
                            // product, keeping its rankid and price.
                            foreach (DataRow dr in dt2.Rows)
                            {
                                SQLAccess.DoSql("insert into DB_Memberprice (rankid,productid,price) values (" + dr["rankid"].ToString() + "," + re.maxid("", "DB_Shoppro", "proid") + "," + dr["price"].ToString() + ")");
                            }
                        }
                        // Text and date columns are passed through re.replace and wrapped in
                        // quotes; numeric and flag columns are inserted as their raw string
                        // values. protype is written as the literal 1 rather than copied.
                        // proisnew4 is not in the column list, so it is not taken from the source
                        // row.
                        SQLAccess.DoSql("insert into DB_Shoppro (proid,proname,procode,typeid,propinpai,proprice1,proprice2,proprice3,proscore1,proscore2,proprice4,iscuxao,prodate1,prodate2,propic1,propic2,procontent,proweight1,proweight2,proku1,proku2,proisnew1,proisnew2,proisnew3,proisshow,proisp,prokey,promsg,promark,prosize,procolor,visible,pronameen,procontenten,updatetime,languages,clicks,proorder,protype) values (" + re.maxid("", "DB_Shoppro", "proid") + ",'" + re.replace(dt1.Rows[0]["proname"].ToString()) + "','" + re.replace(dt1.Rows[0]["procode"].ToString()) + "'," + dt1.Rows[0]["typeid"].ToString() + "," + dt1.Rows[0]["propinpai"].ToString() + "," + dt1.Rows[0]["proprice1"].ToString() + "," + dt1.Rows[0]["proprice2"].ToString() + "," + dt1.Rows[0]["proprice3"].ToString() + "," + dt1.Rows[0]["proscore1"].ToString() + "," + dt1.Rows[0]["proscore2"].ToString() + "," + dt1.Rows[0]["proprice4"].ToString() + "," + dt1.Rows[0]["iscuxao"] + ",'" + re.replace(dt1.Rows[0]["prodate1"].ToString()) + "','" + re.replace(dt1.Rows[0]["prodate2"].ToString()) + "','" + re.replace(dt1.Rows[0]["propic1"].ToString()) + "','" + re.replace(dt1.Rows[0]["propic2"].ToString()) + "','" + re.replace(dt1.Rows[0]["procontent"].ToString()) + "','" + re.replace(dt1.Rows[0]["proweight1"].ToString()) + "','" + re.replace(dt1.Rows[0]["proweight2"].ToString()) + "'," + dt1.Rows[0]["proku1"].ToString() + "," + dt1.Rows[0]["proku2"].ToString() + "," + dt1.Rows[0]["proisnew1"] + "," + dt1.Rows[0]["proisnew2"] + "," + dt1.Rows[0]["proisnew3"] + "," + dt1.Rows[0]["proisshow"] + "," + dt1.Rows[0]["proisp"] + ",'" + re.replace(dt1.Rows[0]["prokey"].ToString()) + "','" + re.replace(dt1.Rows[0]["promsg"].ToString()) + "','" + re.replace(dt1.Rows[0]["promark"].ToString()) + "','" + re.replace(dt1.Rows[0]["prosize"].ToString()) + "','" + re.replace(dt1.Rows[0]["procolor"].ToString()) + "'," + dt1.Rows[0]["visible"] + ",'" + re.replace(dt1.Rows[0]["pronameen"].ToString()) + "','" + re.replace(dt1.Rows[0]["procontenten"].ToString()) + "','" + re.replace(dt1.Rows[0]["updatetime"].ToString()) + "'," + dt1.Rows[0]["languages"].ToString() + "," + dt1.Rows[0]["clicks"].ToString() + "," + dt1.Rows[0]["proorder"].ToString() + ",1)");
                    }
                    Response.Write("<script language='javascript'>alert('复制成功！');window.location.href='prosory.aspx';</script>");
                    Response.End();
                }
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// The page dropdown holds page numbers 1..PageCount in order, so its zero-based
        /// SelectedIndex equals the GridView page index. For example, choosing "3" gives PageIndex
        /// 2.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            GridViewBind("");
        }

        /// <summary>
        /// Rows without a CheckBox1 control, such as footer and pager rows, are left unchanged.
        /// Header and data rows hide cells 8 and 9. Data rows use cell 7 as the type id and cell 8
        /// as the product id; they read both before the cells are hidden, because hiding only
        /// affects rendering.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if ((e.Row.RowType == DataControlRowType.Header) || (e.Row.RowType == DataControlRowType.DataRow))
            {
                CheckBox cbSelect = new CheckBox();
                cbSelect = (CheckBox)e.Row.FindControl("CheckBox1");
                HyperLink hl = (HyperLink)e.Row.FindControl("HyperLink1");

                if (cbSelect != null)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        // The front-end detail link is built from fun.geturl1 plus the category
                        // re.webinfo2 returns for this row's type id and language, the type id
                        // itself, and the product id.
                        hl.NavigateUrl = fun.geturl1("") + "products_details.aspx?categoryid=" + re.webinfo2("", e.Row.Cells[7].Text, info.languages("")) + "&typeid=" + e.Row.Cells[7].Text + "&pid=" + e.Row.Cells[8].Text;

                        e.Row.Cells[1].Width = 150;


                        // Cell 5 holds the proisshow flag rendered as "True" or "False". It is
                        // replaced with a yes/no image link whose yes1/no1 action flips it through
                        // Bind. Any text other than "True" is treated as false.
                        if (e.Row.Cells[5].Text == "True")
                        {
                            e.Row.Cells[5].Text = "<a href=prosory.aspx?action=yes1&amp;pid=" + e.Row.Cells[8].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[5].Text = "<a href=prosory.aspx?action=no1&amp;pid=" + e.Row.Cells[8].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }


                        // Cell 6 does the same for proisnew1 through the yes2/no2 actions.
                        if (e.Row.Cells[6].Text == "True")
                        {
                            e.Row.Cells[6].Text = "<a href=prosory.aspx?action=yes2&amp;pid=" + e.Row.Cells[8].Text + "><img src='../images/yes.gif' border='0' /></a>";
                        }
                        else
                        {
                            e.Row.Cells[6].Text = "<a href=prosory.aspx?action=no2&amp;pid=" + e.Row.Cells[8].Text + "><img src='../images/no.gif' border='0' /></a>";
                        }

                        // The price cell is prefixed with the value info.info1 returns for the
                        // shophuobi key.
                        e.Row.Cells[4].Text = info.info1("", "shophuobi") + e.Row.Cells[4].Text;
                        // The hover script saves the row's own BACKGROUND-COLOR style for
                        // onmouseout. If the row has no such style, the restore sets an empty
                        // color.
                        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + e.Row.Style["BACKGROUND-COLOR"] + "\"");
                        e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#efefef\"");

                    }
                    else if (e.Row.RowType == DataControlRowType.Header)
                    {
                        // The header checkbox calls the page script SelectAll with its checked
                        // state.
                        cbSelect.Attributes.Add("onclick", "SelectAll(this.checked)");
                    }

                    e.Row.Cells[8].Visible = false;
                    e.Row.Cells[9].Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds a filter query from the same inputs as GridViewBind and passes it to
        /// GridViewBind. ishot values 1 to 4 add proisnew1 to proisnew4 = 1. A category other than
        /// "0" adds the type list from re.returntype. A keyword is matched against proname or
        /// procode.
        /// </summary>
        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            string strsql = "";
            strsql = "select * from DB_Shoppro where visible=1 and langauges=" + info.languages("") + " ";

            if (ishot.Value.ToString() == "1")
            {
                strsql = strsql + " and proisnew1=1";
            }

            if (ishot.Value.ToString() == "2")
            {
                strsql = strsql + " and proisnew2=1";
            }

            if (ishot.Value.ToString() == "3")
            {
                strsql = strsql + " and proisnew3=1";
            }

            if (ishot.Value.ToString() == "4")
            {
                strsql = strsql + " and proisnew4=1";
            }

            if (typeid.SelectedValue.ToString() != "0")
            {
                strsql = strsql + " and typeid in(" + re.returntype("0", typeid.SelectedValue.ToString(), info.languages("")) + ")";
            }

            if (re.replace(keyname.Value.ToString()) != "")
            {
                strsql = strsql + " and (proname like '%" + re.replace(keyname.Value.ToString()) + "%' or procode like '%" + re.replace(keyname.Value.ToString()) + "%')";
            }

            GridViewBind(strsql);
        }

        /// <summary>
        /// Builds the list query and binds the whole result. The GridView pages the result in
        /// memory, so PageCount follows its PageSize. An ishot value of "1" to "4" keeps only rows
        /// whose proisnew1 to proisnew4 is 1, and any other value adds no flag filter. A category
        /// other than "268", the parent used to fill the dropdown, restricts typeid to the list
        /// re.returntype builds for it. A non-empty keyword after re.replace is matched as a
        /// substring of proname or procode.
        /// </summary>
        private void GridViewBind(string Sqlsort)
        {
            string strsql = "select * from DB_Shoppro where visible=1 and languages=" + info.languages("") + " and protype=1 ";


            if (ishot.Value.ToString() == "1")
            {
                strsql = strsql + " and proisnew1=1";
            }

            if (ishot.Value.ToString() == "2")
            {
                strsql = strsql + " and proisnew2=1";
            }

            if (ishot.Value.ToString() == "3")
            {
                strsql = strsql + " and proisnew3=1";
            }

            if (ishot.Value.ToString() == "4")
            {
                strsql = strsql + " and proisnew4=1";
            }

            if (typeid.SelectedValue.ToString() != "268")
            {
                strsql = strsql + " and typeid in(" + re.returntype(typeid.SelectedValue.ToString(), typeid.SelectedValue.ToString(), info.languages("")) + ")";
            }

            if (re.replace(keyname.Value.ToString()) != "")
            {
                strsql = strsql + " and (proname like '%" + re.replace(keyname.Value.ToString()) + "%' or procode like '%" + re.replace(keyname.Value.ToString()) + "%')";
            }

            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(strsql).Tables[0];
            GridView1.DataSource = dt.DefaultView;
            GridView1.DataBind();


            // Page labels are one-based, and the record count is the total number of matching
            // rows, not just those on this page.
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";


            // With no rows, all four pager buttons and all three labels are hidden. With exactly
            // one page, only the buttons are hidden and the labels stay.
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
            else
            {
                if (GridView1.PageCount == 1)
                {
                    btnFirst.Visible = false;
                    btnPrev.Visible = false;
                    btnNext.Visible = false;
                    btnLast.Visible = false;
                }
            }

            // CommandNames are one-based page numbers that PagerButtonClick turns back into
            // indexes. For example, on PageIndex 2 of 5 pages, Prev gets "2" (index 1), Next gets
            // "4" (index 3) and Last gets "5". On the first page Prev gets "1", so it stays on
            // that page.
            btnFirst.CommandName = "1";
            btnPrev.CommandName = (GridView1.PageIndex == 0) ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = (GridView1.PageCount == 1) ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();

            // The page list is rebuilt on every bind so it matches the new PageCount. Its
            // selection is then set to the current page.
            this.ddlCurrentPage.Items.Clear();

            if (GridView1.PageCount > 0)
            {
                for (int i = 1; i <= GridView1.PageCount; i++)
                {
                    this.ddlCurrentPage.Items.Add(i.ToString());
                }
                this.ddlCurrentPage.SelectedIndex = GridView1.PageIndex;
            }
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            GridViewBind("");
        }

        /// <summary>
        /// Applies the action chosen in selectid to every checked row on the current grid page,
        /// using DataKeys[i] as that row's product id. The actions are: 0 saves the TextBox1 sort
        /// order, where text that does not parse becomes 0; 1 soft-deletes; 2 and 3 set proisshow
        /// to 1 and 0; 4 to 11 set proisnew1 to proisnew4 to 1, then 0, in pairs. The alert and
        /// redirect run even when no row is checked.
        /// </summary>
        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("CheckBox1");
                TextBox tbc = (TextBox)GridView1.Rows[i].FindControl("TextBox1");

                if (cb.Checked)
                {
                    if (selectid.Value.ToString() == "0")
                    {
                        int order;
                        int.TryParse(tbc.Text.Trim(), out order);
                        SQLAccess.DoSql("update DB_Shoppro set proorder=" + order + " where proid=" + GridView1.DataKeys[i].Value + "");
                    }

                    if (selectid.Value.ToString() == "1")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set visible=0 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "2")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisshow=1 where proid=" + GridView1.DataKeys[i].Value);
                    }


                    if (selectid.Value.ToString() == "3")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisshow=0 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "4")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew1=1 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "5")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew1=0 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "6")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew2=1 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "7")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew2=0 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "8")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew3=1 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "10")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew4=1 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "11")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew4=0 where proid=" + GridView1.DataKeys[i].Value);
                    }

                    if (selectid.Value.ToString() == "9")
                    {
                        SQLAccess.DoSql("update DB_Shoppro set proisnew3=0 where proid=" + GridView1.DataKeys[i].Value);
                    }
                }
            }
            Response.Write("<script language=javascript>alert('更新成功!');window.location.href='prosory.aspx';</script>");
            Response.End();
        }

        /// <summary>
        /// Without an admin session, the top window is sent to the login page, and Response.End
        /// keeps the rest of the handler from running.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
          
            // The bulk button first runs the client-side CheckSelect. If that script returns
            // false, the browser cancels the postback.
            ImageButton2.Attributes["onclick"] = "return CheckSelect(true,'update');";

            if (!IsPostBack)
            {
                GridViewBind("");
                Bind();
            }
        }
        
        /// <summary>
        /// The sender must be a LinkButton whose CommandName holds a one-based page number set in
        /// GridViewBind. The number minus one becomes PageIndex; for example, "4" gives index 3.
        /// </summary>
        protected void PagerButtonClick(object sender, EventArgs e)
        {
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            GridViewBind("");
        }
    }
}
