/*
 * Handles address-book requests for the session's logged-in user. A "uid" query value makes that
 * address the user's default, "did" deletes it, and otherwise posted form fields add or update an
 * address. The uid and did branches act only when the id is in the user's own address table, then
 * redirect to the address page. The add/edit branch writes a numeric status code instead. The ua
 * and uam fields are per instance, and IsReusable is false, so ua values do not carry between
 * requests.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using Models;
using BLL;

namespace Web.cn.member_center
{
    /// <summary>
    /// user_address2 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class user_address2 : IHttpHandler, IRequiresSessionState
    {
        protected UserAddress ua = new UserAddress();
        protected UserAddressManager uam = new UserAddressManager();

        public void ProcessRequest(HttpContext context)
        {
            ua.UserId = (context.Session["user"] as User).Id;
            //设置为默认地址
            if (context.Request.QueryString["uid"] != null)
            {
                // The filter "id=" plus the parsed number is run against the user's own address
                // table, so a match of one or more rows shows that the address belongs to this
                // user.
                if (uam.GetUserAddressByUser(ua.UserId).Select("id=" + Convert.ToInt32(context.Request.QueryString["uid"])).Length > 0)
                {
                    // Clearing every default for the user before setting the chosen one leaves
                    // exactly one default address.
                    uam.ModifyUserAddressIsDefaultByUser(ua.UserId, 0);
                    uam.ModifyUserAddressIsDefaultById(System.Convert.ToInt32(context.Request.QueryString["uid"]), 1);
                }
                context.Response.Redirect("user_address.html");
            }
            //删除地址
            else if (context.Request.QueryString["did"] != null)
            {
                if (uam.GetUserAddressByUser(ua.UserId).Select("id=" + Convert.ToInt32(context.Request.QueryString["did"])).Length > 0)
                    uam.DeleteUserAddress(System.Convert.ToInt32(context.Request.QueryString["did"]));
                context.Response.Redirect("user_address.html");
            }
            //添加或修改地址信息
            else
            {
                ua.Consignee = context.Request.Form["consignee"];
                ua.Region = context.Request.Form["region"];
                ua.Address = context.Request.Form["address"];
                ua.Zipcode = context.Request.Form["zipcode"];
                ua.Telephone = context.Request.Form["telephone"];
                ua.Mobile = context.Request.Form["mobile"];
                // Convert.ToInt32 returns 0 for a missing field, so an absent isDefault means not
                // default and an absent id means a new address.
                ua.IsDefault = Convert.ToInt32(context.Request.Form["isDefault"]);
                ua.Id = Convert.ToInt32(context.Request.Form["id"]);
                if (ua.IsDefault == 1)
                {
                    uam.ModifyUserAddressIsDefaultByUser(ua.UserId, 0);
                }

                if (ua.Id == 0)
                {
                    if (uam.AddUserAddress(ua))
                        context.Response.Write("0");//成功添加
                    else
                        context.Response.Write("1");//添加出现异常
                }
                else
                {
                    // The ownership check short-circuits, so ModifyUserAddress runs only for an id
                    // in the user's own table.
                    if (uam.GetUserAddressByUser(ua.UserId).Select("id=" + ua.Id).Length > 0 && uam.ModifyUserAddress(ua))
                        context.Response.Write("2");//成功修改
                    else
                        context.Response.Write("3");//修改出现异常
                }
            }
            
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
