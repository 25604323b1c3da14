<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.div" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线客服</title></head>
<body>
<% if (istrue == "1") { %><table><%= msg %></table><% } else { %><%= msg %><% } %>
</body>
</html>
