/*
 * Shows the admin list of brands for the session's language version, with paging, sorting, keyword
 * search and deletion. Page_Load sends visitors without an admin session to the login page, then
 * binds the first view. BrandBind turns query-string values into a PageList and calls
 * PageListManager twice: once for the total count, once for the page rows. Both delete paths read
 * the brand row before deleting it so that its logo file can be removed afterwards. ViewState is
 * kept compressed in a custom hidden field, and the load and save overrides must stay exact
 * mirrors of each other.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Web.backstage
{
    public partial class brand_list : System.Web.UI.Page
    {
        protected BLL.BrandManager bm = new BLL.BrandManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();

        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        protected string order = "sortOrder";
        protected int ot = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.End stops the request here, so nothing below runs for a visitor who is not
            // logged in.
            if (Session["admin_user"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!IsPostBack)
            {
                // Re-selects the search-field and page-size dropdowns on the client.
                // JavaScriptStringEncode keeps the query value inside the JS string literal.
                if (Request.QueryString["t"] != null)
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "ssf", "<script type=\"text/javascript\">selectIsExitItem(\"selectBrand\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");
                if (Request.QueryString["ps"] != null)
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");
                btnDelete.Attributes.Add("disabled", "disabled");
                BrandBind();
            }
        }

        //品牌绑定
        private void BrandBind()
        {
            try
            {
                // Any parse failure here falls into the empty catch, and the repeater is then left
                // unbound.
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);
                // The sort column is put into the SQL as a field name, so it is only accepted when
                // it is a plain identifier; otherwise sortOrder stays.
                if (Request.QueryString["or"] != null && IsFieldName(Request.QueryString["or"]))
                    this.order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);
                //填充分页信息
                pl.TblName = "tb_brand";
                pl.StrGetFields = "id,brandName,brandLogo,brandUrl,sortOrder,convert(nvarchar(10),createTime,121) as createTime";
                pl.FldName = this.order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                // With DoCount 1 the call returns a single row whose Total column holds the
                // matching row count; it is reset to 0 below to fetch the page rows.
                pl.DoCount = 1;
                pl.OrderType = ot;
                //搜索条件
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsFieldName(Request.QueryString["t"]))
                {
                    kw = Request.QueryString["kw"];
                    // The field name is regex-checked and apostrophes in the keyword are doubled.
                    // For example t=brandName and kw=ab'c give "brandName like '%ab''c%' and
                    // languageVersion='…'".
                    pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                else
                    pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                //查询数据
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new Web.Old_App_Code.PageListNo().DelPageSize(dt, total);
                if (dt.Rows.Count == 0)
                {
                    btnDelete.Visible = false;
                }
                rptBrand.DataSource = dt.DefaultView;
                rptBrand.DataBind();
            }
            catch
            {
            }
        }

        //字段名校验
        private static bool IsFieldName(string name)
        {
            // Example: "sortOrder" and "_x1" match; "id desc" and "1id" do not.
            return Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$");
        }

        //删除
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Item holds the checked ids posted as a comma-separated string, such as "3,7". A
                // single id has no comma and takes the else branch.
                string idList = Request.Form["Item"];
                if (idList.Contains(","))
                {
                    Array arrid = idList.Split(',');
                    foreach (string eId in arrid)
                    {
                        // The row is read before deletion because the logo path is needed
                        // afterwards. The file is removed only if DeleteBrand returns true, the
                        // path is non-empty and the file exists.
                        DataTable dtBrand = bm.GetBrandById(Convert.ToInt32(eId));
                        if (bm.DeleteBrand(Convert.ToInt32(eId)))
                            if (dtBrand.Rows.Count > 0)
                                if (dtBrand.Rows[0]["brandLogo"].ToString() != "")
                                    if (File.Exists(Server.MapPath(dtBrand.Rows[0]["brandLogo"].ToString())))
                                        File.Delete(Server.MapPath(dtBrand.Rows[0]["brandLogo"].ToString()));
                    }
                }
                else
                {
                    DataTable dtBrand = bm.GetBrandById(Convert.ToInt32(idList));
                    if (bm.DeleteBrand(Convert.ToInt32(idList)))
                        if (dtBrand.Rows.Count > 0)
                            if (dtBrand.Rows[0]["brandLogo"].ToString() != "")
                                if (File.Exists(Server.MapPath(dtBrand.Rows[0]["brandLogo"].ToString())))
                                    File.Delete(Server.MapPath(dtBrand.Rows[0]["brandLogo"].ToString()));
                }
            }
            catch
            {
            }
            // Runs even after a failure caught above, so the list always reloads from the same URL
            // with its paging and search parameters.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        //Repeater按钮事件
        protected void rptBrand_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // Taken before the try so the catch can still send the browser back to the same list.
            string urlString = HttpContext.Current.Request.Url.PathAndQuery;
            try
            {
                int rid = Convert.ToInt32(e.CommandArgument);
                DataTable dtBrand = bm.GetBrandById(rid);
                // Only the "del" command does anything; other command names fall through without
                // effect.
                if (e.CommandName == "del")
                {
                    if (bm.DeleteBrand(rid))
                    {
                        if (dtBrand.Rows.Count > 0)
                            if (dtBrand.Rows[0]["brandLogo"].ToString() != "")
                                if (File.Exists(Server.MapPath(dtBrand.Rows[0]["brandLogo"].ToString())))
                                    File.Delete(Server.MapPath(dtBrand.Rows[0]["brandLogo"].ToString()));
                        Response.Redirect(urlString);
                    }
                    else
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + urlString + "';</script>");
                }
            }
            catch
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + urlString + "';</script>");
            }
        }

        #region 视图状态压缩
        // Read the state from the persistence medium
        protected override object LoadPageStateFromPersistenceMedium()
        {
            // Reverses SavePageStateToPersistenceMedium: base64-decode, decompress, then re-encode
            // to base64, because LosFormatter deserializes from its own base64 text.
            string vsString = Request.Form.Get("__MSPVSTATE");
            byte[] vsBytes = Convert.FromBase64String(vsString);

            vsBytes = Web.Old_App_Code.ViewStateCompression.DeCompress(vsBytes);

            // Must use the same MacKey as the save path, or deserialization of the saved state
            // fails.
            LosFormatter lof = new LosFormatter(true, Web.Old_App_Code.ViewStateCompression.MacKey);
            return lof.Deserialize(Convert.ToBase64String(vsBytes));
        }

        // Write the ViewState to the persistence medium
        protected override void SavePageStateToPersistenceMedium(object pViewState)
        {
            // Serialize the state
            LosFormatter lof = new LosFormatter(true, Web.Old_App_Code.ViewStateCompression.MacKey);
            StringWriter sw = new StringWriter();
            lof.Serialize(sw, pViewState);

            string vsString = sw.ToString();
            // LosFormatter output is base64 text, so it is decoded to raw bytes before compression
            // and re-encoded afterwards.
            byte[] vsBytes = Convert.FromBase64String(vsString);

            vsBytes = Web.Old_App_Code.ViewStateCompression.Compress(vsBytes);
            string vsCrunchedString = Convert.ToBase64String(vsBytes);

            // The field name must match the one read in LoadPageStateFromPersistenceMedium.
            Page.ClientScript.RegisterHiddenField("__MSPVSTATE", vsCrunchedString);
        }
        #endregion
    }
}
