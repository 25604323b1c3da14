<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.CardType" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>礼品卡类别</title></head>
<body>
<form id="form1" runat="server">
<h2>礼品卡类别</h2>
<p>专区：<asp:DropDownList ID="ddlProfessionArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProfessionArea_SelectedIndexChanged" />
类别：<asp:TextBox ID="txtCardType" runat="server" />
<asp:ImageButton ID="ibtnAdd" runat="server" ImageUrl="../images/add.gif" AlternateText="添加" OnClick="ibtnAdd_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<PagerSettings Visible="false" />
<Columns>
<asp:BoundField DataField="Name" HeaderText="礼品卡类别" />
<asp:BoundField DataField="ProfessionAreaTypeName" HeaderText="专区" />
<asp:HyperLinkField Text="删除" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="CardType.aspx?action=del&amp;id={0}" />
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
