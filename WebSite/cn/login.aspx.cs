/*
 * Login page that, on a first request carrying any non-empty msg query value, shows a red notice
 * asking the user to log in before choosing gifts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.DAL;
using Gift.Model;
using Gift.BLL;

namespace WebSite.cn
{
    public class login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //根据QUerString参数判断是否出错
            if (!IsPostBack)
            {
                //提示未登录信息
                if (!string.IsNullOrEmpty(Request.QueryString["msg"]))
                {
                    // The msg value itself is not inspected: any non-empty value gives the same
                    // notice, and a postback leaves it empty.
                    sLoginMessage = "<font color='red' size='3'>提示：请先登录后，到礼品商城选取您要兑换的商品！</font>";
                }
            }//end if !IsPostBack
        }

        protected HtmlHead Head1;
        protected head head_1;
        public string sLoginMessage = "";
        protected bottom bottom_1;
    }
}
