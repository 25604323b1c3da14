<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.brand" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品品牌</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的品牌吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品品牌</h2>
<p><a href="brand_add.aspx">添加商品品牌</a></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="pinpaiid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField DataTextField="pinpainame" HeaderText="品牌名称" DataNavigateUrlFields="pinpaiid" DataNavigateUrlFormatString="brand_add.aspx?pid={0}" SortExpression="pinpainame" />
<asp:TemplateField HeaderText="排序"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" Columns="4" Text='<%# Eval("pinpaiorder") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="visible" HeaderText="显示" />
<asp:BoundField DataField="pinpaiid" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="pinpaiid" DataNavigateUrlFormatString="brand.aspx?action=del&amp;pinpaiid={0}" />
</Columns>
</asp:GridView>
<p>
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/update.gif" AlternateText="更新排序" OnClick="ImageButton2_Click" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton1_Click" />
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
