using System;

namespace Web.cn
{
    /// <summary>
    /// 在线留言（表单由 online_message1.ashx 保存）
    /// </summary>
    public partial class online_message : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
