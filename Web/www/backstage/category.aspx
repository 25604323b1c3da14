<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.category" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2><%= GetTitle() %></h2>
<table border="1">
<tr><td>上级分类：</td><td colspan="3"><span id="lblParentCategory" runat="server"></span></td></tr>
<tr><td>分类名称：</td><td colspan="3"><input id="txtCategoryName" type="text" runat="server" maxlength="50" required="required" /></td></tr>
<tr><td>排序：</td><td colspan="3"><input id="txtSortOrder" type="text" runat="server" value="0" maxlength="8" /></td></tr>
<tr><td>是否显示：</td><td colspan="3"><input id="rdIsShow1" type="radio" name="isShow" value="1" runat="server" />是 <input id="rdIsShow0" type="radio" name="isShow" value="0" runat="server" />否</td></tr>
<tr><td>品牌：</td><td colspan="3"><%= GetBrand() %></td></tr>
<tr><td>关键词：</td><td colspan="3"><input id="txtKeywords" type="text" runat="server" maxlength="200" /></td></tr>
<tr><td>描述：</td><td colspan="3"><textarea id="txtaDescription" runat="server" cols="60" rows="4"></textarea></td></tr>
<%= CategoryAdBind() %>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="确定" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="<%= GetBcakLocation() %>" />
</form>
</body>
</html>
