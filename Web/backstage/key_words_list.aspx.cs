using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Old_App_Code;

namespace Web.backstage
{
    /// <summary>
    /// 关键词列表
    /// </summary>
    public partial class key_words_list : System.Web.UI.Page
    {
        protected BLL.KeyWordsManager kwm = new BLL.KeyWordsManager();
        protected Models.PageList pl = new Models.PageList();
        protected BLL.PageListManager plm = new BLL.PageListManager();

        protected int pageIndex = 1;//当前页
        protected int pageSize = 20;//每页显示记录
        protected int total = 0;//总数

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");
                Response.End();
            }
            if (!this.IsPostBack)
                KeyWordsBind();
        }

        private void KeyWordsBind()
        {
            try
            {
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);

                pl.TblName = "tb_keyWords";
                pl.StrGetFields = "id,keyWord,clickCount,isShow";
                pl.FldName = "id";
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;
                pl.OrderType = 1;
                pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dt, total);
                rptKeyWords.DataSource = dt.DefaultView;
                rptKeyWords.DataBind();
            }
            catch { }
        }

        protected void rptKeyWords_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string url = HttpContext.Current.Request.Url.PathAndQuery;
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                if (kwm.DeleteKeyWords(id))
                    Response.Redirect(url);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
            }
            else
            {
                //显示或隐藏
                Models.KeyWords kw = new Models.KeyWords();
                kw.Id = id;
                kw.IsShow = e.CommandName == "show" ? 1 : 0;
                kwm.ModifyKeyWordsIsShow(kw);
                Response.Redirect(url);
            }
        }
    }
}
