/*
 * Shows and saves one administrator's permissions, with the user taken from the uid query string.
 * BuildRuleList lays out top-level rules as table columns and lists each column's child rules as
 * checkboxes beneath them. It ticks the rules the user already holds and records their ids in the
 * hidden field hdList. Each checkbox click calls the client function setAdminId with the rule id.
 * btnSave_Click reads hdList back on postback and hands the trimmed id list to UserRuleRef.Save.
 */
#region Using 
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Gift.Model;
using Gift.DAL;
#endregion
namespace WebSite.admin.user
{
    public partial class userrule : BaseAdmin
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal ltRuleList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdList;
        protected System.Web.UI.WebControls.Button btnSave;

        Gift.DAL.DALRule theRule = new Gift.DAL.DALRule();
        Gift.DAL.UserRuleRef theUserRuleRef = new Gift.DAL.UserRuleRef();
        adminlogin theAdminLogin = new adminlogin();

        protected void Page_Load(object sender, EventArgs e)
        {
            ValidateLoginRule(Gift.Model.ENUM.ERule.系统角色管理);
            if (!IsPostBack)
            {
                BuildRuleList();
            }
        }

        #region BuildRuleList
        /// <summary>
        /// 构建权限列表
        /// </summary>
        private void BuildRuleList()
        {
            #region 定义变量
            StringBuilder sbT = new StringBuilder();
            StringBuilder sbTd = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // Starts with a comma, and each id is appended with a trailing comma, so held rules 3
            // and 7 give ",3,7,"; btnSave_Click relies on these outer commas.
            StringBuilder sbRule = new StringBuilder(",");
            DataSet ds = new DataSet();
            DataSet ruleDs = new DataSet(); 
            // uid must be an integer: int.Parse below throws otherwise, and it is parsed again for
            // every child rule.
            string uid = Request.QueryString["uid"];//用户ID
            #endregion

            // Level 0 rules become column headings, and level 1 rules become the checkboxes
            // beneath them.
            ds = theRule.GetListByLevel(0);
            ruleDs = theRule.GetListByLevel(1);

            sb.Append("<table class='tableRule' border=\"1\" cellpadding=\"3\" cellspacing=\"1\" bordercolor=\"#E2E7EB\">");
            if (ds.Tables.Count > 0)
            {
                sbT.Append("<tr class='ruleHead'*>");
                sbTd.Append("<tr>");
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sbT.Append("<td width='100px'>" + dr["Description"].ToString() + "</td>");
                    sbTd.Append("<td valign='top'>");
                    if (ruleDs.Tables.Count > 0)
                    {
                        // Resetting the filter for each parent narrows the shared view to that
                        // parent's children; the loop then reads the filtered view by index.
                        ruleDs.Tables[0].DefaultView.RowFilter = " parentID = " + dr["ruleID"].ToString();
                        for (int j = 0; j < ruleDs.Tables[0].DefaultView.Count; j++)
                        {
                            string ischk = "";
                            //开始循环本地权限 进行匹配              
                            if (theRule.GetRule(int.Parse(ruleDs.Tables[0].DefaultView[j]["ruleID"].ToString()), int.Parse(uid)))
                            {
                                ischk = "checked='checked'";
                                sbRule.Append(ruleDs.Tables[0].DefaultView[j]["ruleID"] + ",");
                            }
                            sbTd.Append("<br/><input type='checkbox' onclick='setAdminId(this.id)' " + ischk + " id='" + ruleDs.Tables[0].DefaultView[j]["ruleID"].ToString() + "'/>" + ruleDs.Tables[0].DefaultView[j]["Description"].ToString());
                        }
                    }
                    sbTd.Append("</td>");
                }
                sbTd.Append("</tr>");
                sbT.Append("</tr>");
            }
            sb.Append(sbT.ToString());
            sb.Append(sbTd.ToString());
            sb.Append("</table>");
            ltRuleList.Text = sb.ToString();
            // The hidden field carries the held rule list across the postback to btnSave_Click.
            hdList.Value = sbRule.ToString();
        }
        #endregion
        #region btnSave_Click
        /// <summary>
        /// 保存权限设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string ruleList = string.Empty;
            // Strips the outer commas: ",3,7," (length 5) becomes Substring(1, 3) = "3,7". A value
            // of one character or less, such as the bare "," when nothing is held, is sent as
            // "0,0" instead.
            if (hdList.Value.Length > 1)
            {
                ruleList = hdList.Value.Substring(1, hdList.Value.Length - 2);
            }
            else
            {
                ruleList = "0,0";
            }
            // As in BuildRuleList, a missing or non-numeric uid makes int.Parse throw before
            // anything is saved.
            theUserRuleRef.Save(int.Parse(Request.QueryString["uid"]), ruleList);
            Response.Write("<script>alert('保存成功！');window.location.href='userlist.aspx';</script>");
        }
        #endregion 
    }
}
