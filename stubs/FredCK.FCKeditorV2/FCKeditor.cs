// Stand-in for the FCKeditor.Net control (FredCK.FCKeditorV2.dll, the ASP.NET wrapper of the FCKeditor
// rich-text editor), written from this project's callers: the editor becomes a plain <textarea> whose
// Value the pages read and set. Markup: <%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
    /// <summary>
    /// A text area posting back its text (HTML as the user typed it) as <see cref="Value"/>.
    /// </summary>
    [ValidationProperty("Value")]
    public class FCKeditor : WebControl, IPostBackDataHandler
    {
        /// <summary>
        /// The editor's text.
        /// </summary>
        public string Value
        {
            get { return (string)ViewState["Value"] ?? ""; }
            set { ViewState["Value"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Textarea; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            HttpUtility.HtmlEncode(Value, writer);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted != null)
                Value = posted;
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
