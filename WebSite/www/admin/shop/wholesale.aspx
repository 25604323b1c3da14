<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.wholesale" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>批发价格</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>批发价格</h2>
<p><a href="addwholesale.aspx">添加批发价格</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="wholesaleid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="proid" HeaderText="商品" SortExpression="proid" />
<asp:BoundField DataField="rankid" HeaderText="会员等级" />
<asp:BoundField DataField="visible" HeaderText="显示" />
<asp:BoundField DataField="wholesaleid" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<a href="addwholesale.aspx?wid=<%# Eval("wholesaleid") %>">查看</a>
<a href="wholesale.aspx?action=del&amp;wid=<%# Eval("wholesaleid") %>" onclick="return confirm('确定删除吗？');">删除</a>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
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
