<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.system.ProfessionAreaType" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>专区类型</title></head>
<body>
<form id="form1" runat="server">
<h2>专区类型</h2>
<p>专区名称：<asp:TextBox ID="txtArea" runat="server" />
<asp:ImageButton ID="ibtnAdd" runat="server" ImageUrl="../images/add.gif" AlternateText="添加" OnClick="ibtnAdd_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<PagerSettings Visible="false" />
<Columns>
<asp:BoundField DataField="Id" HeaderText="编号" />
<asp:BoundField DataField="Name" HeaderText="专区名称" />
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href="ProfessionAreaType.aspx?action=del&amp;id=<%# Eval("Id") %>" onclick="return confirm('确定删除吗？');">删除</a></ItemTemplate></asp:TemplateField>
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
