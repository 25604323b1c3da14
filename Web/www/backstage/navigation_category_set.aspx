<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.navigation_category_set" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>导航分类</title>
<script type="text/javascript">
function CheckCount(name, max, title) {
    var n = document.querySelectorAll("input[name='" + name + "']:checked").length;
    if (n > max) { alert(title + "最多只能选择" + max + "个分类！"); return false; }
    return true;
}
function CheckForm() {
    return CheckCount("menuCategory", <%= menuCategoryMaxCount %>, "导航菜单") && CheckCount("newsCategory", <%= newsCategoryMaxCount %>, "新闻信息")
        && CheckCount("promotionCategory", <%= promotionCategoryMaxCount %>, "促销园地") && CheckCount("moduleCategory", <%= moduleCategoryMaxCount %>, "调用模块");
}
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>导航分类</h2>
<table border="1">
<tr><td>导航菜单（最多<%= menuCategoryMaxCount %>个）：</td><td><%= MenuCategoryBind() %></td></tr>
<tr><td>新闻信息（最多<%= newsCategoryMaxCount %>个）：</td><td><%= NewsCategoryBind() %></td></tr>
<tr><td>促销园地（最多<%= promotionCategoryMaxCount %>个）：</td><td><%= PromotionCategoryBind() %></td></tr>
<tr><td>调用模块（最多<%= moduleCategoryMaxCount %>个）：</td><td><%= ModuleCategoryBind() %></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" OnClientClick="return CheckForm();" />
</form>
</body>
</html>
