<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.cn.messages" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimg" Src="leftimg.ascx" %>
<%@ Register TagPrefix="uc" TagName="category" Src="category.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftimgs" Src="leftimgs.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>留言</title></head>
<body>
<uc:head ID="head_1" runat="server" />
<uc:leftimg ID="leftimg_1" runat="server" />
<uc:category ID="category_1" runat="server" />
<uc:leftimgs ID="leftimgs_1" runat="server" />
<table><%= msg %></table>
<form id="frm" runat="server">
<p>类型：<asp:DropDownList ID="ddlMsgType" runat="server" /></p>
<p>标题：<input type="text" name="title" /></p>
<p>内容：<textarea name="content"></textarea></p>
<p><asp:Button ID="Button1" runat="server" Text="提交留言" OnClick="Button1_Click" /></p>
</form>
<uc:bottom ID="bottom_1" runat="server" />
</body>
</html>
