// Stand-in for CuteEditor's rich-text editor (CuteEditor.Editor), which no package registry serves:
// a plain multi-line text area; the pages use only its Text.
using System.Web.UI.WebControls;

namespace CuteEditor
{
    public class Editor : TextBox
    {
        public Editor()
        {
            TextMode = TextBoxMode.MultiLine;
            Rows = 15;
            Columns = 80;
        }
    }
}
