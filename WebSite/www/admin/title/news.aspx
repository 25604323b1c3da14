<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.news" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>文章列表</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>文章列表</h2>
<p><a href="addnews.aspx">添加文章</a></p>
<p>分类：<asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">全部分类</asp:ListItem></asp:DropDownList>
标题：<input id="keyword" runat="server" type="text" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton1_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="newsid" AllowPaging="true" PageSize="20"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="标题"><ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" Target="_blank" Text='<%# Eval("newsname") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="typeid" HeaderText="分类" />
<asp:BoundField DataField="visible" HeaderText="显示" />
<asp:BoundField DataField="isnew" HeaderText="最新" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="addnews.aspx?nid=<%# Eval("newsid") %>">编辑</a>
<a href="addnews02.aspx?nid=<%# Eval("newsid") %>">内容</a>
<a href="addnews03.aspx?nid=<%# Eval("newsid") %>">相关商品</a>
<a href="news.aspx?action=del&amp;nid=<%# Eval("newsid") %>" onclick="return confirm('确定删除吗？');">删除</a>
</ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="newsid" />
<asp:BoundField DataField="typeid" />
</Columns>
</asp:GridView>
<p><asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton2_Click" /></p>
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
