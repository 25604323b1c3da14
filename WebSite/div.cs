/*
 * On a first request Binds reads the first DB_Shopconfig row for shopid 1 and fills the public
 * fields istrue and msg. When shopisflower is "1", istrue becomes "1" and msg collects one HTML
 * table row per '|'-separated id in each non-empty contact column, in the order shopqq, shopmsn,
 * shopaliwan, shopyahoo, shopskype. When shopisflower is "2", msg gets shopmessage verbatim and
 * istrue stays "0". Any other value, or no row at all, leaves both fields at their defaults. The
 * class also exposes typed ApplicationInstance and Profile accessors over the current context.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WebSite
{
    public partial class div  : System.Web.UI.Page
    {
        /// <summary>
        /// Stays "0" unless shopisflower is "1".
        /// </summary>
        public string istrue = "0";
        /// <summary>
        /// Starts empty on every request, so Binds builds it up from nothing by appending.
        /// </summary>
        public string msg = "";

        void Binds()
        {
            // Only one row is read, and only its contact columns and message are used.
            string sql = "select top 1 * from DB_Shopconfig where shopid=1 ";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["shopisflower"].ToString() == "1")
                {
                    istrue = "1";
                    msg = msg + "";
                    // Split('|') keeps empty entries, so "111|222" gives two rows, while "111|"
                    // gives a second row with an empty id.
                    if (dt.Rows[0]["shopqq"].ToString() != "")//QQ客服值不为空
                    {
                        String[] myqq = dt.Rows[0]["shopqq"].ToString().Split('|');
                        for (int i = 0; i <= myqq.Length - 1; i++)
                        {
                            // Each id goes into the page twice: once in the chat link and once in
                            // the status image address.
                            msg = msg + "<tr style=CURSOR: hand align=center><td style=PADDING-RIGHT: 0px; PADDING-LEFT: 0px; PADDING-BOTTOM: 0px; PADDING-TOP: 0px valign=middle height=25><A class=b href=http://wpa.qq.com/msgrd?V=1&amp;Uin=" + myqq[i] + "&amp;Menu=no target=blank><img border=0 SRC=http://wpa.qq.com/pa?p=1:" + myqq[i] + ":7 alt=点击这里给我发消息></A></TD></TR>";
                        }
                    }
                    if (dt.Rows[0]["shopmsn"].ToString() != "")//MSN客服值不为空
                    {
                        String[] mymsn = dt.Rows[0]["shopmsn"].ToString().Split('|'); ; ;
                        for (int i = 0; i <= mymsn.Length - 1; i++)
                        {
                            msg = msg + "<tr style=CURSOR: hand align=center><td style=PADDING-RIGHT: 0px; PADDING-LEFT: 0px; PADDING-BOTTOM: 0px; PADDING-TOP: 0px valign=middle height=25><A class=b href=msnim:chat?contact=" + mymsn[i] + " target=_blank><IMG src=/images/msnunknown.gif width=18  border=0> MSN交谈</A></TD></TR>";
                        }
                    }
                    if (dt.Rows[0]["shopaliwan"].ToString() != "")//阿里旺客服值不为空
                    {
                        String[] myaliwang = dt.Rows[0]["shopaliwan"].ToString().Split('|'); ; ;
                        for (int i = 0; i <= myaliwang.Length - 1; i++)
                        {
                            msg = msg + "<tr style=CURSOR: hand align=center><td style=PADDING-RIGHT: 0px; PADDING-LEFT: 0px; PADDING-BOTTOM: 0px; PADDING-TOP: 0px valign=middle height=25><a target=_blank href=http://amos.im.alisoft.com/msg.aw?v=2&uid=" + myaliwang[i] + "&site=cntaobao&s=1&charset=utf-8 ><img border=0 src=http://amos.im.alisoft.com/online.aw?v=2&uid=" + myaliwang[i] + "&site=cntaobao&s=1&charset=utf-8 alt=点击这里给我发消息 /></a></TD></TR>";
                        }
                    }
                    if (dt.Rows[0]["shopyahoo"].ToString() != "")
                    {
                        String[] myyhl = dt.Rows[0]["shopyahoo"].ToString().Split('|'); ; ;
                        for (int i = 0; i <= myyhl.Length - 1; i++)
                        {
                            msg = msg + "<tr style=CURSOR: hand align=center><td style=PADDING-RIGHT: 0px; PADDING-LEFT: 0px; PADDING-BOTTOM: 0px; PADDING-TOP: 0px valign=middle height=25><a target=_blank href=http://web.im.alisoft.com/msg.aw?v=2&uid=" + myyhl[i] + "&site=cnalichn&s=4 ><img border=0 src=http://web.im.alisoft.com/online.aw?v=2&uid=" + myyhl[i] + "&site=cnalichn&s=4  alt=点击这里给我发消息 /></a></TD></TR>";
                        }
                    }
                    if (dt.Rows[0]["shopskype"].ToString() != "")
                    {
                        // The script tag is appended once, ahead of the Skype rows, and only when
                        // shopskype is non-empty.
                        msg = msg + "<script type=text/javascript src=http://download.skype.com/share/skypebuttons/js/skypeCheck.js></script>";
                        String[] myskype = dt.Rows[0]["shopskype"].ToString().Split('|'); ; ;
                        for (int i = 0; i <= myskype.Length - 1; i++)
                        {
                            msg = msg + "<tr style=CURSOR: hand align=center><td style=PADDING-RIGHT: 0px; PADDING-LEFT: 0px; PADDING-BOTTOM: 0px; PADDING-TOP: 0px valign=middle height=25><a href=skype:" + myskype[i] + "><img src=http://mystatus.skype.com/balloon/" + myskype[i] + " style=border: none; width=90 alt=My status /></a></TD></TR>";
                        }
                    }
                    msg = msg + "";
                }
                else if (dt.Rows[0]["shopisflower"].ToString() == "2")
                {
                    msg = msg + dt.Rows[0]["shopmessage"].ToString();
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds runs only on the first request, so a postback leaves istrue "0" and msg empty.
            if (!IsPostBack)
            {
                Binds();
            }
        }

        /// <summary>
        /// The new modifier hides Page.ApplicationInstance with a version typed as global_asax; the
        /// cast throws InvalidCastException if the running application instance is of another type.
        /// </summary>
        protected new global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Casts Context.Profile to DefaultProfile; an InvalidCastException results if the
        /// configured profile is a different type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
    }
}
