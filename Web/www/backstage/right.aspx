<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.right" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>欢迎</title></head>
<body>
<form id="form1" runat="server">
<h2>服务器信息</h2>
<ul>
<li>服务器IP：<span id="spLocalAddr" runat="server"></span></li>
<li>服务器名：<span id="spServerName" runat="server"></span></li>
<li>.NET版本：<span id="spNetCLR" runat="server"></span></li>
<li>操作系统：<span id="spOSVersion" runat="server"></span></li>
<li>服务器软件：<span id="spServerSoftware" runat="server"></span></li>
<li>端口：<span id="spServerPort" runat="server"></span></li>
<li>主机头：<span id="spHttpHost" runat="server"></span></li>
<li>浏览器语言：<span id="spAcceptLanguage" runat="server"></span></li>
<li>浏览器：<span id="spUserAgnet" runat="server"></span></li>
</ul>
</form>
</body>
</html>
