/*
 * Back-office form for adding or editing one friendly link in the current language version.
 * Page_Load turns away visitors who lack the admin or language session value. On first load it
 * then either fills the form from the stored row (ot=ed with an id) or hides the logo preview
 * (ot=ad). btnSubmit_Click copies the form into fl and asks flm to modify or add the link, and
 * writes an uploaded logo to disk only after that call succeeds. Each outcome is reported by a
 * startup alert script, and GetTitle picks the heading from the same query-string test.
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
using System.Text;
using System.Data.OleDb;
using System.IO;
using Models;

namespace Web.backstage
{
    public partial class frend_link : System.Web.UI.Page
    {
        protected Models.FrendLink fl = new Models.FrendLink();
        protected BLL.FrendLinkManager flm = new BLL.FrendLinkManager();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are required because the submit handler reads language_version
            // without a null check.
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                // Setting top.location sends the whole window to the login page even when this
                // page sits inside a frame, and Response.End stops the rest of the request.
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["ot"] != null)
                {
                    // Editing needs both ot=ed and an id; ot=ed without an id matches neither
                    // branch and leaves an empty form.
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        FrendLinkBind();
                    else if (Request.QueryString["ot"] == "ad")
                        imgLogo.Style.Add("display", "none");
                }
            }
        }

        /// <summary>
        /// 获取标题头
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetTitle()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // With no ot parameter the builder stays empty; any other ot, including ed without
                // an id, gives the add heading.
                if (Request.QueryString["ot"] != null)
                {
                    if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                        sb.Append("编辑链接");
                    else
                        sb.Append("添加链接");
                }
            }
            catch
            { }
            return sb;
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void FrendLinkBind()
        {
            try
            {
                // A non-numeric id makes Convert.ToInt32 throw, and the empty catch below leaves
                // the form blank.
                DataTable dt = flm.GetFrendLinkById(Convert.ToInt32(Request.QueryString["id"]));
                if (dt.Rows.Count > 0)
                {
                    txtLinkName.Value = dt.Rows[0]["linkName"].ToString();
                    txtLinkUrl.Value = dt.Rows[0]["linkUrl"].ToString();
                    // An empty linkLogo column hides the preview image rather than showing it with
                    // no source.
                    if (dt.Rows[0]["linkLogo"].ToString() != "")
                    {
                        imgLogo.Src = dt.Rows[0]["linkLogo"].ToString();
                        imgLogo.Style.Add("display", "block");
                    }
                    else
                        imgLogo.Style.Add("display", "none");
                    txtSortOrder.Value = dt.Rows[0]["sortOrder"].ToString();
                }
            }
            catch
            { }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string str_url = HttpContext.Current.Request.Url.PathAndQuery;
            try
            {
                fl.LinkName = txtLinkName.Value;
                fl.LinkUrl = txtLinkUrl.Value;
                fl.LanguageVersion = Session["language_version"].ToString();
                // The stored path is the logo folder plus a current-time stamp and the upload's
                // extension, so a.png becomes that stamp followed by .png.
                if (fileLinkLogo.PostedFile.FileName != "")
                    fl.LinkLogo = "/cn/frend_link_logo/" + DateTime.Now.ToString("yyyyMMddHHssmmffffff") + System.IO.Path.GetExtension(fileLinkLogo.PostedFile.FileName);
                // A blank or non-numeric sort order throws here, before any database call, and the
                // catch reports failure.
                fl.SortOrder = Convert.ToInt32(txtSortOrder.Value);
               
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                {
                    fl.Id = Convert.ToInt32(Request.QueryString["id"]);
                    // The row is read before the update, so its linkLogo is the path stored before
                    // this save, which is the file deleted below.
                    DataTable dt = flm.GetFrendLinkById(Convert.ToInt32(Request.QueryString["id"]));
                    if (flm.ModifyFrendLink(fl))
                    {
                        // Files change only after the database update succeeds, so a failed update
                        // leaves the old logo in place.
                        if (fileLinkLogo.PostedFile.FileName != "")
                        {
                            if(dt.Rows.Count>0 && dt.Rows[0]["linkLogo"].ToString() != "")
                                File.Delete(Server.MapPath(dt.Rows[0]["linkLogo"].ToString()));
                            fileLinkLogo.PostedFile.SaveAs(Server.MapPath(fl.LinkLogo));
                        }
                        // The script runs when the page reloads, showing the alert and then moving
                        // to the list page.
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新成功！\");location.href=\"frend_link_list.aspx\";</script>");
                    }
                    else
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                }
                else
                {
                    if (flm.AddFrendLink(fl))
                    {
                        if (fileLinkLogo.PostedFile.FileName != "")
                            fileLinkLogo.PostedFile.SaveAs(Server.MapPath(fl.LinkLogo));
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加成功！\");location.href=\"frend_link_list.aspx\";</script>");
                    }
                    else
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
                }
            }
            catch
            {
                // This repeats the main branch's ed-with-id test so the failure message matches
                // the attempted action.
                if (Request.QueryString["ot"] == "ed" && Request.QueryString["id"] != null)
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"更新失败！\");</script>");
                else
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script language=\"javascript\" defer>alert(\"添加失败！\");</script>");
            }
        }
    }
}
