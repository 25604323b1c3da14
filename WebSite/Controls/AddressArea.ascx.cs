using System.Web.UI.WebControls;

namespace WebSite.Controls
{
    /// <summary>
    /// 收货地址的省、市、区
    /// </summary>
    public partial class AddressArea : System.Web.UI.UserControl
    {
        protected TextBox txtProvence;
        protected TextBox txtCity;
        protected TextBox txtArea;

        /// <summary>
        /// 省市区，接在详细地址之前
        /// </summary>
        public string GetProvenceArea()
        {
            return txtProvence.Text.Trim() + txtCity.Text.Trim() + txtArea.Text.Trim();
        }
    }
}
