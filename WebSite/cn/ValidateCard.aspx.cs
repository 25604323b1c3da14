/*
 * Checks a gift card entered on this page and shows its details. On submit, the typed verification
 * code is compared with the one stored in session. The card is then looked up by number and
 * password, and its card type and area type are loaded. An HTML summary is built in lblMessage
 * with the validity dates and one status line, chosen from the card's states value and the current
 * time. A wrong code writes a script alert that reloads the page; an unknown card gets a plain
 * error.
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
namespace WebSite.cn
{
public partial class ValidateCard : BasePage
{
    /// <summary>
    /// Looks up the card by number and password.
    /// </summary>
    private readonly Gift.DAL.Card theCard = new Gift.DAL.Card();
    private readonly Gift.DAL.OrderAccount theOrderAccount = new Gift.DAL.OrderAccount();
    private readonly Gift.DAL.Shoppro theShoppro = new Gift.DAL.Shoppro();

   protected  void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
        }
    }
    protected void txtSubmit_Click(object sender, EventArgs e)
    {

        object checkCode = Session["checkCode"];
        // The code is removed before it is compared, so each code allows one attempt; a retry
        // needs a fresh image.
        Session.Remove("checkCode");
        // A missing session value fails the check. Otherwise the trimmed input must match exactly,
        // including case.
        bool isValidate = checkCode != null && string.Compare(txtValidate.Text.Trim(), checkCode.ToString()) == 0;
        if (!isValidate)
        {
            Response.Write("<script>alert('验证码不正确！请重新输入！');window.location.href='ValidateCard.aspx';</script>");
            return;
        }
     
            Gift.Model.dbCard orderaccountinfo = theCard.GetModel(txtCardCode.Text.Trim(),txtPassword.Text.Trim());

            if (orderaccountinfo != null)
            {
                // Clears every session value once a card matches, not only the verification code.
                Session.Clear();
                Gift.DAL.DALCardType tCardType=new Gift.DAL.DALCardType();
                Gift.DAL.DALProfessionAreaType tProfessionAreaType = new Gift.DAL.DALProfessionAreaType();
                Gift.Model.tbCardType tbtCardTypeType = new Gift.Model.tbCardType();
                Gift.Model.tbProfessionAreaType tbtProfessionAreaType = new Gift.Model.tbProfessionAreaType();
                // The card's type gives the area type id; both names go into the summary.
                tbtCardTypeType = tCardType.GetModel(orderaccountinfo.cardtypeId);
                tbtProfessionAreaType = tProfessionAreaType.GetModel(tbtCardTypeType.ProfessionAreaTypeId);
                lblMessage.Text = "<div style='width:100%;text-align:left;line-height:20px;'> 卡片类别:" + tbtCardTypeType.Name + ";<br/>所属专区:" + tbtProfessionAreaType.Name +";<br/>卡内金额:" + orderaccountinfo.cardprice.ToString() + " <br/> 专区有效时间：" + orderaccountinfo.StartTime.ToString("yyyy-MM-dd") + " 至" + orderaccountinfo.endtime.ToString("yyyy-MM-dd") + ";";
                // The mall period is shown only when lasttime is later than endtime; it starts at
                // endtime plus one day.
                if (orderaccountinfo.lasttime > orderaccountinfo.endtime)
                {
                    lblMessage.Text = lblMessage.Text + " <br/> 礼品商城有效时间为：" + orderaccountinfo.endtime.AddDays(1).ToString("yyyy-MM-dd") + " 到 " + orderaccountinfo.lasttime.ToString("yyyy-MM-dd");
                }
                // States 0 and 4 both give the not-activated text, 2 means used and 3 expired; any
                // other value falls through to the date checks.
                if (orderaccountinfo.states == 0)
                {
                    lblMessage.Text = lblMessage.Text + "<br/>该卡还未激活，请先开卡后才能使用！";
                }
                else if (orderaccountinfo.states == 2)
                {
                    lblMessage.Text = lblMessage.Text + "<br/>该卡已被使用！";
                }
                else if (orderaccountinfo.states == 3)
                {
                    lblMessage.Text = lblMessage.Text + "<br/>该卡已失效！";
                }
                else if (orderaccountinfo.states == 4)
                {
                    lblMessage.Text = lblMessage.Text + "<br/>该卡还未激活,请先开卡后才能使用！";
                }
                else
                {
                    // If endtime has passed but lasttime has not, the card is limited to the mall;
                    // if both have passed, it is shown as expired.
                    if (orderaccountinfo.endtime < DateTime.Now)
                    {
                        if (orderaccountinfo.lasttime >= DateTime.Now)
                        {
                            lblMessage.Text = lblMessage.Text + "<br/>该卡的专区有效时间已过,只能到礼品商城兑换商品！";
                        }
                        else {
                        lblMessage.Text=lblMessage.Text + "<br/>该卡已失效！";
                    }
                    }
                    else
                    {
                        // Within the area period, only state 1 is usable; any other unlisted state
                        // is reported as used.
                        if (orderaccountinfo.states == 1)
                        {
                            lblMessage.Text = lblMessage.Text + "<br/>该卡可以正常使用！";
                        }
                        else
                        {
                            lblMessage.Text = lblMessage.Text + "<br/>该卡已被使用！";
                        }
                    }
                }
                // Closes the div opened when the summary was first set.
                lblMessage.Text = lblMessage.Text + "</div>";
            }
            else
            {
                lblMessage.Text = "卡号或密码不正确！";
                  
            }

    }
}
}
