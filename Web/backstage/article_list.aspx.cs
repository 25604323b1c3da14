/*
 * Shows a paged list of articles for the session's language version, with keyword search, category
 * and type filters, sort column, sort direction and page size all taken from the query string. It
 * also lets the admin delete articles one at a time or in a batch. ArticleBind fills a PageList
 * descriptor and calls the paging manager twice: first with DoCount 1 to read the total, then with
 * DoCount 0 to fetch the rows it binds to the repeater. The two view-state overrides compress the
 * state into a custom hidden field and must stay mirror images of each other. GetCheckBox and
 * DisplayDeleteArticle share one id rule that hides delete controls for a fixed set of ids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Text.RegularExpressions;
using Models;
using BLL;
using Web.Old_App_Code;

namespace Web.backstage
{
    public partial class article_list : System.Web.UI.Page
    {
        #region 声明部分

        protected ArticleManager am = new ArticleManager();
        protected PageList pl = new PageList();
        protected PageListManager plm = new PageListManager();
        /// <summary>
        /// These are the paging defaults, used when p or ps is absent: page 1 with 20 rows.
        /// </summary>
        protected int pageIndex = 1;
        protected int pageSize = 20;
        protected int total = 0;
        protected int pageCount = 0;
        protected int t = 0;
        protected string kw = "";
        /// <summary>
        /// The sort column stays id unless the or parameter passes IsFieldName.
        /// </summary>
        protected string order = "id";
        protected int ot = 1;
        protected int tid = 0;            //栏目的id
        /// <summary>
        /// atId is always added to the filter, whether it comes from the query string or keeps this
        /// default.
        /// </summary>
        protected string atId = "00000000-0000-0000-0000-000000000000";       //文件类型的id

        #endregion

        #region 重载

        protected override void SavePageStateToPersistenceMedium(object pViewState)            //重写ViewState保存方法
        {
            // LosFormatter output is base64, so it is decoded to raw bytes before compression and
            // re-encoded afterwards for the hidden field.
            LosFormatter fmit = new LosFormatter(true, ViewStateCompression.MacKey);
            StringWriter write = new StringWriter();
            fmit.Serialize(write, pViewState);             //得到压缩前的原始Viewstate数据流   
            String vs = write.ToString();
            Byte[] buffer = Convert.FromBase64String(vs);
            buffer = ViewStateCompression.Compress(buffer);      //把var压缩成byte[]
            String vsCompress = Convert.ToBase64String(buffer);
            ClientScript.RegisterHiddenField("__MSPVSTATE", vsCompress);      //把压缩后的Viewstate信息写入隐藏域
        }

        protected override object LoadPageStateFromPersistenceMedium()        //重写ViewState读取方法
        {
            // Reverses the save step in order: read __MSPVSTATE, base64-decode, decompress,
            // base64-encode, then deserialize with a formatter built with the same MacKey. Any
            // change to the save override must be mirrored here.
            string vvs = Request.Form.Get("__MSPVSTATE");    //取出 VIEWSTATE隐藏域中保存Viewstate数据的变量的值
            byte[] buffer = Convert.FromBase64String(vvs);     //从HTML文本中读String转换成byte[]
            buffer = ViewStateCompression.DeCompress(buffer);     //解压成二进制流
            LosFormatter lfmter = new LosFormatter(true, ViewStateCompression.MacKey);
            return lfmter.Deserialize(Convert.ToBase64String(buffer));    //把ViewState信息反序列化成原始的ViewState
        }

        #endregion

        #region 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["admin_user"] == null || HttpContext.Current.Session["language_version"] == null)
            {
                Response.Write("<script type=\"text/javascript\">top.location=\"login.html\";</script>");     //如果非正常登录
                Response.End();
            }
            if (!Page.IsPostBack)
            {
                // t and ps are JavaScript-escaped before going into the string literals; on
                // reload, the client script reselects the matching dropdown items.
                if (Request.QueryString["t"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sa", "<script type=\"text/javascript\">selectIsExitItem(\"selectArticle\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["t"]) + "\");</script>");  //下拉列表框的查询
                if (Request.QueryString["ps"] != null)
                    ClientScript.RegisterStartupScript(this.GetType(), "sPs", "<script type=\"text/javascript\">selectIsExitItem(\"selectPageSize\",\"" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ps"]) + "\");</script>");     //下拉列表的显示条数
                // The batch delete button starts disabled on each first load.
                btnDelete.Attributes.Add("disabled", "disabled");
                ArticleBind();
            }
        }

        private void ArticleBind()
        {
            // Any parse failure, for example p=abc, jumps to the empty catch and leaves the
            // repeater unbound.
            try
            {
                //分页传递的参数
                if (Request.QueryString["p"] != null)
                    pageIndex = int.Parse(Request.QueryString["p"]);
                if (Request.QueryString["ps"] != null)
                    pageSize = Convert.ToInt32(Request.QueryString["ps"]);        //页面大小
                if (Request.QueryString["or"] != null && IsFieldName(Request.QueryString["or"]))
                    order = Request.QueryString["or"];
                if (Request.QueryString["ot"] != null)
                    ot = Convert.ToInt32(Request.QueryString["ot"]);
                if (Request.QueryString["rid"] != null)
                    tid = Convert.ToInt32(Request.QueryString["tid"]);
                pl.TblName = "view_article";
                pl.StrGetFields = "id,articleTilte,typeIdentity,typeName,rootId,author,clickCount,convert(nvarchar(10),createTime,121) as createTime,isShow";
                // order is used as the sort field name, so only values that pass IsFieldName ever
                // reach it.
                pl.FldName = order;
                pl.PageSize = pageSize;
                pl.PageIndex = pageIndex;
                pl.DoCount = 1;               //要返回总数
                pl.OrderType = ot;         //降序
                // A search needs both t and kw. t is written into the filter text as a column
                // name, so it must pass IsFieldName. kw has its single quotes doubled, so O'Neil
                // becomes O''Neil inside like '%...%'.
                if (Request.QueryString["t"] != null && Request.QueryString["kw"] != null && IsFieldName(Request.QueryString["t"]))           //模糊查询
                {
                    kw = Request.QueryString["kw"];
                    if (tid == 0)
                    {
                                                                                                          //未选择分类查询
                        pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and languageVersion='" + Session["language_version"].ToString() + "'";
                    }
                    else
                    {
                                                                                                          //选择了分类查询
                        pl.StrWhere = Request.QueryString["t"] + " like '%" + kw.Replace("'", "''") + "%' and typeIdentity=" + tid + " and languageVersion='" + Session["language_version"].ToString() + "'";
                    }
                }
                else
                {
                    // With no search, only the language filter applies, plus typeIdentity when a
                    // category id is set.
                    if (tid == 0)
                        pl.StrWhere = "languageVersion='" + Session["language_version"].ToString() + "'";
                    else
                        pl.StrWhere = "typeIdentity=" + tid + " and languageVersion='" + Session["language_version"].ToString() + "'";
                }
                if (Request.QueryString["atId"] != null)
                    atId = Request.QueryString["atId"];
                // Matches rows whose parentIdStr contains atId or whose atId equals it, with
                // quotes doubled in both places.
                pl.StrWhere = pl.StrWhere + " and (parentIdStr like '%" + atId.Replace("'", "''") + "%' or atId='" + atId.Replace("'", "''") + "')";
                // With DoCount 1, the call returns a row whose Total column holds the match count.
                // DoCount is then reset to 0 so the second call returns the page of rows itself.
                total = Convert.ToInt32(plm.GetPageList(pl).Rows[0]["Total"]);                //view_article表的查询总数
                pl.DoCount = 0;
                DataTable dt = plm.GetPageList(pl);
                new PageListNo().DelPageSize(dt, total);
                // An empty page hides the batch delete button entirely.
                if (dt.Rows.Count == 0)
                    btnDelete.Visible = false;
                rptArticle.DataSource = dt.DefaultView;
                rptArticle.DataBind();
            }
            catch
            { }
        }

        //字段名只允许字母、数字和下划线
        private static bool IsFieldName(string name)
        {
            // Accepts a letter or underscore followed by letters, digits or underscores. For
            // example, articleTilte passes, while "id desc" and "a;b" fail.
            return name != null && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        //是否具有复选框
        protected string GetCheckBox(object id)
        {
            string str = "";
            try
            {
                // Ids 1 to 15, 36 and 37 get no checkbox. For example, id 20 yields an input with
                // id cb20 and value 20, named Item, which btnDelete_Click reads. An id that cannot
                // be converted also returns an empty string.
                if ((Convert.ToInt32(id) >= 1 && Convert.ToInt32(id) <= 15) || Convert.ToInt32(id) == 36 || Convert.ToInt32(id) == 37)      //Identity为1至15的数据的系统自动生成的
                    str = "";
                else
                    str = "<input id='cb" + id.ToString() + "' name=\"Item\" type=\"checkbox\" onclick=\"ShowDelete();\" value='" + id.ToString() + "' />";
            }
            catch { }
            return str;
        }

        //指定文章是否允许删除
        protected bool DisplayDeleteArticle(object id)
        {
            bool flag = true;
            try
            {
                // Applies the same id rule as GetCheckBox. If the id cannot be converted, the
                // catch leaves the default true.
                if ((Convert.ToInt32(id) >= 1 && Convert.ToInt32(id) <= 15) || Convert.ToInt32(id) == 36 || Convert.ToInt32(id) == 37)
                    flag = false;
                else
                    flag = true;
            }
            catch { }
            return flag;
        }

        //批量刪除提交按钮
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string strIds = Request.Form["Item"];
            // Checked Item boxes post as one comma-joined string. For example, "21,34" deletes two
            // articles and "21" deletes one.
            if (strIds.Contains(","))
            {
                string[] ids = strIds.Split(',');
                foreach (string id in ids)
                {
                    am.DeleteArticle(Convert.ToInt32(id));
                }
            }
            else
                am.DeleteArticle(Convert.ToInt32(strIds));
            // Redirecting to the same path and query reloads the list with its page, filters and
            // sort intact.
            Response.Redirect(HttpContext.Current.Request.Url.PathAndQuery);
        }

        //文章指令事件
        protected void rptArticle_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The current URL is kept so that both outcomes return to the same page and filters.
            string strUrl = HttpContext.Current.Request.Url.PathAndQuery;
            int id = Convert.ToInt32(e.CommandArgument);
            if (e.CommandName == "del")
            {
                // A successful delete redirects straight back. A failed one shows an alert, then
                // reloads the same URL from script.
                if (am.DeleteArticle(id))
                    Response.Redirect(strUrl);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "sd", "<script language=\"javascript\" defer>alert('删除失败！');location.href='" + strUrl + "';</script>");
            }
        }

        #endregion
    }
}
