<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.prosory" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品列表</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox" && l[i].checked) return true; alert("请选择商品"); return false; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品列表</h2>
<p><a href="prosoryadd.aspx">添加配件</a></p>
<p><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="268">所有分类</asp:ListItem></asp:DropDownList>
<select id="ishot" runat="server">
<option value="0">全部</option>
<option value="1">热卖</option>
<option value="2">专区</option>
<option value="3">零售</option>
<option value="4">会员</option>
</select>
关键字：<input id="keyname" type="text" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton1_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="proid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="商品名称" SortExpression="proname"><ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" Target="_blank" Text='<%# Eval("proname") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="procode" HeaderText="编号" />
<asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" Columns="4" Text='<%# Eval("proorder") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="proprice1" HeaderText="价格" />
<asp:BoundField DataField="proisshow" HeaderText="上架" />
<asp:BoundField DataField="proisnew1" HeaderText="热卖" />
<asp:BoundField DataField="typeid" HeaderText="分类" />
<asp:BoundField DataField="proid" />
<asp:BoundField DataField="protype" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="prosoryadd.aspx?pid=<%# Eval("proid") %>">编辑</a>
<a href="prosory.aspx?action=copy&amp;pid=<%# Eval("proid") %>">复制</a>
<a href="prosory.aspx?action=del&amp;pid=<%# Eval("proid") %>" onclick="return confirm('确定删除吗？');">删除</a>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p><select id="selectid" runat="server">
<option value="0">更新排序</option>
<option value="1">删除</option>
<option value="2">上架</option>
<option value="3">下架</option>
<option value="4">设为热卖</option>
<option value="5">取消热卖</option>
<option value="6">设为专区</option>
<option value="7">取消专区</option>
<option value="8">设为零售</option>
<option value="9">取消零售</option>
<option value="10">设为会员</option>
<option value="11">取消会员</option>
</select>
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/submit.gif" AlternateText="执行" OnClick="ImageButton2_Click" /></p>
<p>
<asp:Label ID="LblRecordCount" runat="server" /> <asp:Label ID="LblCurrentIndex" runat="server" /> <asp:Label ID="LblPageCount" runat="server" />
<asp:LinkButton ID="btnFirst" runat="server" OnClick="PagerButtonClick">首页</asp:LinkButton>
<asp:LinkButton ID="btnPrev" runat="server" OnClick="PagerButtonClick">上一页</asp:LinkButton>
<asp:LinkButton ID="btnNext" runat="server" OnClick="PagerButtonClick">下一页</asp:LinkButton>
<asp:LinkButton ID="btnLast" runat="server" OnClick="PagerButtonClick">尾页</asp:LinkButton>
<asp:DropDownList ID="ddlCurrentPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
</p>
</form>
</body>
</html>
