/*
 * Admin page for editing the bulletin text that DALBulletin.GetModel returns. Each request first
 * runs the bulletin login-rule check. On first load, the text box is filled from the stored
 * record. Saving adds a new record when none exists and otherwise updates the fetched one.
 */
using System.Web.UI.WebControls;

namespace WebSite.admin.system
{
    using System;
    using System.Web.UI;
    using Gift.DAL;
    using Gift.Model;
    using Gift.Model.ENUM;

    public partial class Bulletin : BaseAdmin
    {
        #region WebControl Fields
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtBody;
        protected System.Web.UI.WebControls.ImageButton ibtnSave;
        #endregion

        DALBulletin theBulletin = new DALBulletin();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Called on every request, postbacks included, before any binding or saving happens.
            ValidateLoginRule(ERule.bulletin);
            // Binding only on the first load keeps the posted text from being overwritten before
            // the save handler reads it.
            if (!IsPostBack)
            {
                BindBulletin();
            }
        }

        private void BindBulletin()
        {
            tbBulletin oBulletin = theBulletin.GetModel();
            if (oBulletin != null)
                txtBody.Text = oBulletin.Bulletin;
        }

        protected void ibtnSave_Click(object sender, ImageClickEventArgs e)
        {
            tbBulletin oBulletin = theBulletin.GetModel();
            // With no stored record, a new one is added; otherwise the fetched record gets the
            // trimmed text and is updated.
            if (oBulletin == null)
            {
                oBulletin = new tbBulletin();
                oBulletin.Bulletin = txtBody.Text.Trim();
                theBulletin.Add(oBulletin);
            }
            else
            {
                oBulletin.Bulletin = txtBody.Text.Trim();
                theBulletin.Update(oBulletin);
            }
            // The alert is written after Add or Update returns, without checking any result from
            // them.
            Response.Write("<script>alert('保存成功!')</script>");
        }
    }
}
