<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.goods_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品列表</title>
<script type="text/javascript">
function selectIsExitItem(id, value) { document.getElementById(id).value = value; }
function go(q) { var s = new URLSearchParams(location.search); for (var k in q) s.set(k, q[k]); location.search = s.toString(); }
function GotoPage(n) { var p = parseInt(document.getElementById("txtGotoPage").value); if (p > 0 && p <= n) go({ p: p }); }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>商品列表</h2>
<p>
<input type="button" value="添加商品" onclick="location.href='goods_add.aspx';" />
<select id="selectGoods"><option value="goodsName">商品名称</option><option value="goodsNo">商品编号</option><option value="categoryName">商品分类</option><option value="barCode">条形码</option><option value="goodsArtno">货号</option></select>
<input id="txtKeyword" type="text" value="<%= Server.HtmlEncode(kw) %>" />
<select id="selectPageSize"><option>10</option><option selected="selected">20</option><option>50</option></select>
<input type="button" value="搜索" onclick="go({ t: document.getElementById('selectGoods').value, kw: document.getElementById('txtKeyword').value, ps: document.getElementById('selectPageSize').value, p: 1 });" />
</p>
<p>
<asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
<input id="fileExcel" type="file" runat="server" accept=".xls,.xlsx" />
<asp:Button ID="btnImport" runat="server" Text="导入Excel" OnClick="btnImport_Click" />
</p>
<table border="1">
<tr><th></th><th><a href="javascript:go({ or: 'id', ot: <%= 1 - ot %> });">编号</a></th><th><a href="javascript:go({ or: 'goodsName', ot: <%= 1 - ot %> });">商品名称</a></th><th><a href="javascript:go({ or: 'goodsNo', ot: <%= 1 - ot %> });">商品编号</a></th><th>分类</th><th><a href="javascript:go({ or: 'salePrice', ot: <%= 1 - ot %> });">价格</a></th><th>上架</th><th>精品</th><th>新品</th><th>热销</th><th>免运费</th><th><a href="javascript:go({ or: 'inventory', ot: <%= 1 - ot %> });">库存</a></th><th>操作</th></tr>
<asp:Repeater ID="rptGoods" runat="server" OnItemCommand="rptGoods_ItemCommand">
<ItemTemplate>
<tr>
<td><input type="checkbox" name="Item" value="<%# Eval("id") %>" onclick="document.getElementById('btnDelete').disabled = false;" /></td>
<td><%# Eval("id") %></td>
<td><%# Eval("goodsName") %></td>
<td><%# Eval("goodsNo") %></td>
<td><%# GetCategoryName(Eval("category")) %></td>
<td><%# Eval("salePrice") %></td>
<td><%# Convert.ToInt32(Eval("isShelves")) == 1 ? "是" : "否" %></td>
<td><%# Convert.ToInt32(Eval("isBest")) == 1 ? "是" : "否" %></td>
<td><%# Convert.ToInt32(Eval("isNew")) == 1 ? "是" : "否" %></td>
<td><%# Convert.ToInt32(Eval("isTopSelling")) == 1 ? "是" : "否" %></td>
<td><%# Convert.ToInt32(Eval("isFromFreight")) == 1 ? "是" : "否" %></td>
<td><%# Eval("inventory") %></td>
<td><a href="goods.aspx?id=<%# Eval("id") %>">编辑</a>
<asp:LinkButton ID="lbtnDelete" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的商品吗？');" />
<%= new Web.Old_App_Code.PageListNo().DisplayPage(total, pageSize, pageIndex) %>
</form>
</body>
</html>
