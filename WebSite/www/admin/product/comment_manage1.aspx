<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.comment_manage1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>用户评论</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的评论吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>用户评论</h2>
<p>关键字：<input id="keyword" type="text" runat="server" />
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ImageButton2_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="commentid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="memberid" HeaderText="会员" />
<asp:BoundField DataField="types" HeaderText="类型" />
<asp:BoundField DataField="proid" HeaderText="商品" />
<asp:HyperLinkField DataTextField="content" HeaderText="内容" DataNavigateUrlFields="commentid" DataNavigateUrlFormatString="comment_manage_add1.aspx?cid={0}" SortExpression="content" />
<asp:BoundField DataField="updatetime" HeaderText="时间" />
<asp:BoundField DataField="states" HeaderText="回复" />
<asp:BoundField DataField="commentid" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="commentid" DataNavigateUrlFormatString="comment_manage1.aspx?action=del&amp;cid={0}" />
</Columns>
</asp:GridView>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton1_Click" /></p>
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
