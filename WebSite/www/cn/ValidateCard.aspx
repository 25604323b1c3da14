<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.ValidateCard" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>礼品卡查询</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<form id="form1" runat="server">
<div id="divLogin" runat="server">
<p>卡号：<asp:TextBox ID="txtCardCode" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCardCode" ErrorMessage="请输入卡号" /></p>
<p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="请输入密码" /></p>
<p>验证码：<asp:TextBox ID="txtValidate" runat="server" />
<asp:Image ID="Image1" runat="server" ImageUrl="~/checkcode.aspx" AlternateText="验证码" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtValidate" ErrorMessage="请输入验证码" /></p>
<p><asp:Button ID="txtSubmit" runat="server" Text="查询" OnClick="txtSubmit_Click" /></p>
</div>
<asp:Label ID="lblMessage" runat="server" />
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
