// Stand-in for the CustomList paged list control (CustomList.CustomList), which no package registry serves:
// a DataList (templates, DataSource/DataBind, ItemDataBound) that shows one page of its data, PageSize items,
// page CurrentPageIndex, with "previous / next" links under it that raise PageChanged. The pages bind it only in
// PageChanged, so it raises PageChanged itself when a page first loads (for page ?page=n, 1-based, else the first).
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomList
{
    public class CustomList : DataList, IPostBackEventHandler
    {
        public event DataGridPageChangedEventHandler PageChanged;

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 0 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        private int PageCount
        {
            get { return ViewState["PageCount"] == null ? 0 : (int)ViewState["PageCount"]; }
            set { ViewState["PageCount"] = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int page;
            if (!Page.IsPostBack && PageChanged != null)
                PageChanged(this, new DataGridPageChangedEventArgs(this, int.TryParse(Page.Request.QueryString["page"], out page) && page > 0 ? page - 1 : 0));
        }

        public override void DataBind()
        {
            object source = DataSource is IListSource ? ((IListSource)DataSource).GetList() : DataSource;
            if (source is ICollection)
            {
                PagedDataSource page = new PagedDataSource();
                page.DataSource = (IEnumerable)source;
                page.AllowPaging = true;
                page.PageSize = Math.Max(1, PageSize);
                page.CurrentPageIndex = Math.Max(0, Math.Min(CurrentPageIndex, page.PageCount - 1));
                CurrentPageIndex = page.CurrentPageIndex;
                PageCount = page.PageCount;
                DataSource = page;
            }
            base.DataBind();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (PageCount <= 1)
                return;
            writer.Write("<div class=\"pager\">");
            if (CurrentPageIndex > 0)
                writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, (CurrentPageIndex - 1).ToString(), true) + "\">上一页</a> ");
            writer.Write((CurrentPageIndex + 1) + "/" + PageCount);
            if (CurrentPageIndex < PageCount - 1)
                writer.Write(" <a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, (CurrentPageIndex + 1).ToString(), true) + "\">下一页</a>");
            writer.Write("</div>");
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (PageChanged != null)
                PageChanged(this, new DataGridPageChangedEventArgs(this, int.Parse(eventArgument)));
        }
    }
}
