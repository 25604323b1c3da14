<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.article" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%= GetTitle() %></title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2><%= GetTitle() %></h2>
<table>
<tr><td>文章标题：</td><td><input id="txtArticleTilte" type="text" maxlength="200" runat="server" required="required" /></td></tr>
<tr><td>文章分类：</td><td><select id="selectType" name="articleType"><%= ArticleTypeBind() %></select></td></tr>
<tr><td>作者：</td><td><input id="txtAuthor" type="text" maxlength="50" runat="server" /></td></tr>
<tr><td>是否显示：</td><td><input id="rdIsShow1" type="radio" name="isShow" value="1" runat="server" />是 <input id="rdIsShow0" type="radio" name="isShow" value="0" runat="server" />否</td></tr>
<tr><td>文章内容：</td><td><FCKeditorV2:FCKeditor ID="fckArticleContent" runat="server" /></td></tr>
<tr><td>关键词：</td><td><input id="txtKeywords" type="text" maxlength="500" runat="server" /></td></tr>
<tr><td>描述：</td><td><textarea id="txtaDescription" rows="3" cols="60" runat="server"></textarea></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='article_list.aspx?atId=<%= atId %>';" />
</form>
</body>
</html>
