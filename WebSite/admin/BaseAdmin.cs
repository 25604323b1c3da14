/*
 * Base class for admin pages: its Page_Init sends a request lacking the Adminlogin session value
 * to the login page, and it exposes the login name, admin id and company id held in Session.
 * Derived pages call ValidateLoginRule from Page_Load with an ERule value; it maps the login name
 * to an admin id, loads that admin's rule rows and redirects unless one of them matches. The
 * shared SQLAccess instance carries the derived pages' queries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Gift.Model.ENUM;
using System.Web.UI.WebControls;
using Gift.Model;
using Gift.DAL;

namespace WebSite.admin
{
public class BaseAdmin : System.Web.UI.Page
{
    public BaseAdmin()
	{
	}
    #region 公共属性的定义 之 一

    //当前登陆的用户的名称
    public string AdminUser
    {
        get
        {
            if (Session["Adminlogin"] != null)
                return Session["Adminlogin"].ToString();
            else
                return null;
        }
    }

    //当前登陆用户的编号
    public string AdminUserId
    {
        get
        {
            if (Session["AdminUserId"] != null)
                return Session["AdminUserId"].ToString();
            else
                return null;

        }
    }

    public string CompanyId
    {
        get
        {
            if (Session["CompanyId"] != null)
                return Session["CompanyId"].ToString();
            else
                return null;
        }
        // Stored in Session, so the value lasts for the rest of the login session; assigning null
        // makes the getter return null again.
        set
        {
            Session["CompanyId"] = value;
        }
    }
    readonly adminlogin theAdminLogin = new adminlogin();
    readonly UserRuleRef theUserRuleRef = new UserRuleRef();
    readonly dalCompany theCompany = new dalCompany();
    readonly DALRule theRule = new DALRule();

    //页面的数据访问（base.SQLAccess.GreatDs、DoSql）
    public readonly SQLAccess.Instance SQLAccess = new SQLAccess.Instance();
    #endregion


    #region 所有页面的OnLoad事件中(除登陆页面之外)都需判断Session以确定是否非法登陆

    /// <summary>
    /// Runs in the Init stage, ahead of Page_Load, so by the time a page checks rules a login name
    /// is in Session, which ValidateLoginRule reads without a null check. Response.End stops the
    /// request, so nothing of the derived page is rendered for a caller with no login.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["Adminlogin"] == null)
        {
            Response.Write("<script language=javascript>window.top.location.href='../admin/login.aspx';</script>");
            Response.End();
        }
    }

    #endregion


    #region 所有专门用于管理的页面的Page_Load事件中需要验证权限

    /// <summary>
    /// 验证页面权限
    /// </summary>
    /// <param name="oRule"></param>
    public void ValidateLoginRule(ERule oRule)
    {
        //点击具体页面时，需判断该用户的权限
        int iAdminLogId = theAdminLogin.GetIdByName(Session["Adminlogin"].ToString());
        DataSet ds;
        bool flag = false;
         ds = theUserRuleRef.GetListByAdminId(iAdminLogId);
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Compares the row's Name with the enum member's name exactly, letter case
                // included.
                if (dr["Name"].ToString() == oRule.ToString())
                {
                    flag = true;
                    break;
                }
            }
        }
        // No tables, no rows or no matching row all end up here, so an admin with no rule rows is
        // sent away from every page that calls this check.
        if (!flag)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 验证页面权限
    /// </summary>
    /// <param name="oPageRule"></param>
    private void ValidatePageLoginRule(ERule oPageRule)
    {
        //点击具体页面时，需判断该用户的权限
        int iAdminLogId = theAdminLogin.GetIdByName(Session["Adminlogin"].ToString());
        tbCompany oCompany = theCompany.GetModelByAdminId(iAdminLogId);
        bool flag = false;
        DataSet ds = theUserRuleRef.GetListByAdminId(iAdminLogId);
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Unlike ValidateLoginRule, names are matched ignoring case; a Name that is no
                // ERule member makes Enum.Parse throw instead of being skipped.
                ERule oCurrRole = (ERule)Enum.Parse(typeof(ERule), dr["Name"].ToString(), true);
                if (oCurrRole == oPageRule)
                {
                    flag = true;
                    break;
                }
            }
        }
        if (!flag)
        {
            Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
            Response.End();
        }
    }

    #endregion 1
}
}
