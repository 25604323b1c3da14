<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.topic" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>推荐商品</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的专题吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>推荐商品</h2>
<p><a href="topic_add.aspx">添加推荐商品</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="topicid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="topic" HeaderText="专题名称" SortExpression="topic" />
<asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" Columns="4" Text='<%# Eval("topicorder") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="visible" HeaderText="显示" />
<asp:BoundField DataField="isnew" HeaderText="最新" />
<asp:BoundField DataField="topicid" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="topic_add.aspx?tid=<%# Eval("topicid") %>">编辑</a>
<a href="topic_add02.aspx?tid=<%# Eval("topicid") %>">商品</a>
<a href="topic_add03.aspx?tid=<%# Eval("topicid") %>">介绍</a>
<a href="topic.aspx?action=del&amp;tid=<%# Eval("topicid") %>" onclick="return confirm('确定删除吗？');">删除</a>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p>
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/update.gif" AlternateText="更新排序" OnClick="ImageButton2_Click" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton1_Click" />
</p>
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
