/*
 * Admin page that lists profession area types in a paged GridView, adds new ones from a text box,
 * and deletes one when the query string carries action=del and an id. Page_Load checks the login
 * rule on every request, then on first load handles any delete before binding, so the grid shows
 * the list after the deletion. Add and paging postbacks each rebind through BindGridView, which
 * also rebuilds the pager labels, the buttons' target pages and the page drop-down.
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
using Gift.Model.ENUM;
using Gift.Utile;

namespace WebSite.admin.system
{
    public class ProfessionAreaType : BaseAdmin
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtArea;
        protected ImageButton ibtnAdd;
        protected GridView GridView1;
        protected Label LblRecordCount;
        protected Label LblCurrentIndex;
        protected Label LblPageCount;
        protected LinkButton btnFirst;
        protected LinkButton btnPrev;
        protected LinkButton btnNext;
        protected LinkButton btnLast;
        protected DropDownList ddlCurrentPage;

        /// <summary>
        /// Data access object created per page instance; every list, add and delete call on this
        /// page goes through it.
        /// </summary>
        DALProfessionAreaType theProfessionAreaType = new DALProfessionAreaType();

        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(ERule.SHOP_PLUGINS_SET);
            if (!IsPostBack)
            {
                if (Request.QueryString["action"]=="del")
                {
                    DeleteProfessionArea();
                }

                BindGridView();
            }
        }

        private void DeleteProfessionArea()
        {
            // isDelete receives the raw id string; only when it returns true is the id parsed and
            // the row deleted, otherwise a refusal alert is written instead.
            if (!theProfessionAreaType.isDelete(Request.QueryString["id"]))
            {
                Response.Write("<script> alert('专区已被使用,无法删除!')</script>");
            }
            else
            {
                theProfessionAreaType.Delete(int.Parse(Request.QueryString["id"]));
                Response.Write("<script> alert('删除成功!')</script>");
            }
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            // CommandName holds a one-based page number set in BindGridView, so 1 is subtracted;
            // for example "3" selects PageIndex 2.
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            BindGridView();
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Drop-down items are pages 1 to PageCount in order, so the selected index equals the
            // zero-based page index.
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            BindGridView();
        }

        protected void ibtnAdd_Click(object sender, ImageClickEventArgs e)
        {
            tbProfessionAreaType model = new tbProfessionAreaType();
            // The trimmed text becomes the name, and the box is cleared after the add.
            model.Name = txtArea.Text.Trim();
            theProfessionAreaType.Add(model);
            Response.Write("<script> alert('添加成功!')</script>");
            txtArea.Text = "";
            BindGridView();
        }

        private void BindGridView()
        {
            // The filter " 1=1" fetches every row, and the GridView pages the full result itself.
            DataSet ds = theProfessionAreaType.GetList(" 1=1");
            DataTable dt = ds.Tables[0];
            GridView1.DataSource = ds;
            GridView1.DataBind();

            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页";
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页";
            LblRecordCount.Text = "总计 " + dt.Rows.Count.ToString() + "个记录";

            // With no rows, the pager buttons and all three labels are hidden; with exactly one
            // page, only the buttons are hidden.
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

            btnFirst.CommandName = "1";
            // Targets are one-based: Prev uses PageIndex, which is the previous page's number, or
            // 1 on the first page; Next uses PageIndex+2, so PageIndex 1 gives "3".
            btnPrev.CommandName = (GridView1.PageIndex == 0) ? "1"
               : GridView1.PageIndex.ToString();
            btnNext.CommandName = (GridView1.PageCount == 1) ? GridView1.PageCount.ToString()
                : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();
            // Items are rebuilt on every bind so the list tracks the current page count.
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
    }
}
