<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.applyingfora_job" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>应聘信息</title></head>
<body>
<form id="form1" runat="server">
<h2>应聘信息</h2>
<table border="1">
<tr><td>应聘职位：</td><td><%= Server.HtmlEncode(jobTitle) %></td></tr>
<tr><td>姓名：</td><td><%= Server.HtmlEncode(name) %></td></tr>
<tr><td>年龄：</td><td><%= Server.HtmlEncode(age) %></td></tr>
<tr><td>性别：</td><td><%= sex %></td></tr>
<tr><td>户籍：</td><td><%= Server.HtmlEncode(account) %></td></tr>
<tr><td>学历：</td><td><%= Server.HtmlEncode(degree) %></td></tr>
<tr><td>专业：</td><td><%= Server.HtmlEncode(professiona) %></td></tr>
<tr><td>电话：</td><td><%= Server.HtmlEncode(telphone) %></td></tr>
<tr><td>邮箱：</td><td><%= Server.HtmlEncode(email) %></td></tr>
<tr><td>工作经历：</td><td><%= Server.HtmlEncode(workExperience) %></td></tr>
<tr><td>备注：</td><td><%= Server.HtmlEncode(remark) %></td></tr>
<tr><td>应聘时间：</td><td><%= createTime %></td></tr>
</table>
<input type="button" value="返回" onclick="<%= GetBcakLocation() %>" />
</form>
</body>
</html>
