using System;
using System.Data;
using System.Text;
using System.Web;

namespace Web.cn.member_center
{
    /// <summary>
    /// 收货地址
    /// </summary>
    public partial class user_address : System.Web.UI.Page
    {
        protected BLL.UserAddressManager uam = new BLL.UserAddressManager();
        protected BLL.RegionManager rm = new BLL.RegionManager();

        protected DataTable dtUserAddress = new DataTable();
        protected DataRow drEdit;//正在编辑的地址

        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.Session["user"] == null)
                Response.Redirect("/cn/web_login.html?ru=" + HttpContext.Current.Request.Url.PathAndQuery.Replace("aspx", "html"));
            else
            {
                dtUserAddress = uam.GetUserAddressByUser((Session["user"] as Models.User).Id);
                foreach (DataRow dr in dtUserAddress.Rows)
                {
                    if (dr["id"].ToString() == Request.QueryString["id"])
                        drEdit = dr;
                }
            }
        }

        /// <summary>
        /// 地址列表
        /// </summary>
        protected StringBuilder UserAddressBind()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in dtUserAddress.Rows)
            {
                sb.AppendLine("<tr>");
                sb.AppendLine("<td>" + HttpUtility.HtmlEncode(dr["consignee"].ToString()) + "</td>");
                sb.AppendLine("<td>" + HttpUtility.HtmlEncode(dr["region"].ToString()) + " " + HttpUtility.HtmlEncode(dr["address"].ToString()) + "</td>");
                sb.AppendLine("<td>" + HttpUtility.HtmlEncode(dr["zipcode"].ToString()) + "</td>");
                sb.AppendLine("<td>" + HttpUtility.HtmlEncode(dr["telephone"].ToString()) + "</td>");
                sb.AppendLine("<td>" + HttpUtility.HtmlEncode(dr["mobile"].ToString()) + "</td>");
                sb.AppendLine("<td>" + (Convert.ToInt32(dr["isDefault"]) == 1 ? "默认地址" : "<a href=\"user_address2.ashx?uid=" + dr["id"] + "\">设为默认</a>") + " <a href=\"user_address.html?id=" + dr["id"] + "\">编辑</a> <a href=\"user_address2.ashx?did=" + dr["id"] + "\" onclick=\"return confirm('确定删除吗？');\">删除</a></td>");
                sb.AppendLine("</tr>");
            }
            return sb;
        }

        /// <summary>
        /// 编辑中地址的字段值
        /// </summary>
        protected string Field(string name)
        {
            return drEdit == null ? "" : HttpUtility.HtmlAttributeEncode(drEdit[name].ToString());
        }

        /// <summary>
        /// 省份
        /// </summary>
        protected StringBuilder ProvincesBind()
        {
            StringBuilder sb = new StringBuilder();
            string provinces = drEdit == null ? "" : drEdit["region"].ToString().Split(',')[0];
            foreach (DataRow dr in rm.GetRegionByParentRegionAndLanguageVersion(0, "zh-CN").Rows)
            {
                sb.AppendLine("<option" + (dr["regionName"].ToString() == provinces ? " selected=\"selected\"" : "") + ">" + dr["regionName"] + "</option>");
            }
            return sb;
        }
    }
}
