/*
 * Manages card types grouped by profession area. The grid lists the types of the area selected in
 * ddlProfessionArea, the add button creates a type under that area, and a request with action=del
 * and an id deletes one type. The area dropdown must be bound before BindGridView, because the
 * grid query parses its selected value. Pager buttons and the page dropdown work the same way as
 * on the order list: CommandName holds a 1-based page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Model;
using Gift.DAL;
using Gift.Model.ENUM;

namespace WebSite.admin.product
{
    public partial class CardType : BaseAdmin
    {
        readonly DALProfessionAreaType theProfessionAreaType = new DALProfessionAreaType();
        readonly DALCardType theCardType = new DALCardType();
     
        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(ERule.product_CardType_Index);
            if (!IsPostBack)
            {
                // Deletion runs on a first-load GET, before binding, so the list shown afterwards
                // reflects it.
                if (Request.QueryString["action"] == "del")
                {
                    DeleteProfessionArea();
                }

                BindProfessionAreaList();
                BindGridView();
            }
        }

        private void DeleteProfessionArea()
        { 
            // IsDelete returning false means the type is in use, and nothing is deleted. Delete
            // parses the id with int.Parse, which throws on non-numeric input.
            if (!theCardType.IsDelete(Request.QueryString["id"]))
            {
                Response.Write("<script> alert('卡片类别已被使用,无法删除!')</script>");
                return;
            }

            theCardType.Delete(int.Parse(Request.QueryString["id"]));
            Response.Write("<script> alert('删除成功!')</script>"); 
        }

        protected void PagerButtonClick(object sender, EventArgs e)
        {
            GridView1.PageIndex = Convert.ToInt32(((LinkButton)sender).CommandName) - 1;
            BindGridView();
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.PageIndex = ddlCurrentPage.SelectedIndex;
            BindGridView();
        }

        protected void ibtnAdd_Click(object sender, ImageClickEventArgs e)
        {
            // A blank name is ignored without a message.
            if (txtCardType.Text.Trim() == "")
            { 
                return;
            }

            // An existing type with the same trimmed name blocks the add.
            tbCardType theCard = theCardType.GetModelByName(txtCardType.Text.Trim());
            if (theCard != null)
            {
                Response.Write("<script language='javascript'>alert('该礼品卡类别已存在,请重新输入礼品卡类别!');</script>");
                return;
            }
            tbCardType Model = new tbCardType();
            Model.Name = txtCardType.Text.Trim();
            // The new type belongs to whichever area is currently selected.
            Model.ProfessionAreaTypeId = int.Parse(ddlProfessionArea.SelectedItem.Value);
            theCardType.Add(Model);

            Response.Write("<script> alert('添加成功!')</script>");
            txtCardType.Text = "";
            BindGridView();
            return;
        }

        private void BindProfessionAreaList()
        { 
          // The " 1= 1" condition asks for all areas. No placeholder is inserted, so the first
          // area starts selected.
          DataSet dsProfessionAreaType = theProfessionAreaType.GetList(" 1= 1");
          if (dsProfessionAreaType != null && dsProfessionAreaType.Tables.Count > 0)
          {
              ddlProfessionArea.DataTextField = "Name";
              ddlProfessionArea.DataValueField = "Id";
              ddlProfessionArea.DataSource = dsProfessionAreaType.Tables[0].DefaultView;
              ddlProfessionArea.DataBind(); 
          } 
        }

        private void BindGridView()
        { 
            // The selected area id is parsed with int.Parse for the query.
            DataSet dsList =  theCardType.GetList(int.Parse(ddlProfessionArea.SelectedItem.Value));   
            DataTable theData = dsList.Tables[0];
            GridView1.DataSource = theData; 
            GridView1.DataBind(); 
            LblCurrentIndex.Text = "当前第 " + (GridView1.PageIndex + 1).ToString() + "页"; 
            LblPageCount.Text = "共 " + GridView1.PageCount.ToString() + "页"; 
            LblRecordCount.Text = "总计 " + theData.Rows.Count.ToString() + "个记录";
            if (theData.Rows.Count == 0)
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

            btnFirst.CommandName = "1"; 
            // On page 3 of 5, previous becomes "2" and next becomes "4". PagerButtonClick
            // subtracts one from these.
            btnPrev.CommandName = GridView1.PageIndex == 0 ? "1" : GridView1.PageIndex.ToString();
            btnNext.CommandName = GridView1.PageCount == 1 ? GridView1.PageCount.ToString() : (GridView1.PageIndex + 2).ToString();
            btnLast.CommandName = GridView1.PageCount.ToString();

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

        /// <summary>
        /// Changing the area rebinds the grid to that area's card types.
        /// </summary>
        protected void ddlProfessionArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGridView();
        }
    }
}
