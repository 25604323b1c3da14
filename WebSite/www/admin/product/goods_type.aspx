<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_type" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品默认参数</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>商品默认参数</h2>
<asp:DataList ID="DataList1" runat="server" RepeatLayout="Flow">
<ItemTemplate><p>名称：<input type="text" name="content_<%# Eval("shuxinid") %>" value="<%# Eval("shuxiname") %>" />
图片：<%# Eval("pic") %> <a href="goods_type_add.aspx?sid=<%# Eval("shuxinid") %>">设置图片</a>
<a href="goods_type.aspx?action=del&amp;sid=<%# Eval("shuxinid") %>" onclick="return confirm('确定删除吗？');">删除</a></p></ItemTemplate>
</asp:DataList>
<asp:Panel ID="Panel5" runat="server">
<p>新类型：<input type="text" name="text" /> 图片：<input id="File8" type="file" runat="server" /></p>
</asp:Panel>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
