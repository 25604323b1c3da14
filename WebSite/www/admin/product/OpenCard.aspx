<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.OpenCard" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>开卡管理</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>开卡管理</h2>
<table>
<tr>
<td>卡号从 <input id="cardcodeFrom" type="text" runat="server" /> 到 <input id="cardcodeTo" type="text" runat="server" /></td>
<td id="tdCompany" runat="server">经销商</td>
<td id="tdCompanySelect" runat="server"><asp:DropDownList ID="ddlCompany0" runat="server" /></td>
<td><asp:DropDownList ID="ddlStates" runat="server">
<asp:ListItem Value="4">未激活</asp:ListItem>
<asp:ListItem Value="1">已开卡</asp:ListItem>
<asp:ListItem Value="2">已使用</asp:ListItem>
<asp:ListItem Value="3">已失效</asp:ListItem>
<asp:ListItem Value="0">未生产</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="ddlProfessionAreaType" runat="server" />
<asp:DropDownList ID="ddlCardType" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="../images/search.gif" AlternateText="查询" OnClick="ibtnSearch_Click" />
<asp:ImageButton ID="ibtnExport" runat="server" ImageUrl="../images/export.gif" AlternateText="导出" OnClick="ibtnExport_Click" />
<asp:ImageButton ID="ibtnStoreOut" runat="server" ImageUrl="../images/storeout.gif" AlternateText="出库单" OnClick="ibtnStoreOut_Click" />
<asp:ImageButton ID="btnExport0" runat="server" ImageUrl="../images/template.gif" AlternateText="导入模板" OnClick="ibtnExport0_Click" /></td>
</tr>
</table>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="cardid" AllowPaging="true" PageSize="10" AllowSorting="true"
 OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="cardcode" HeaderText="卡号" SortExpression="cardcode" />
<asp:BoundField DataField="cardprice" HeaderText="金额" />
<asp:BoundField DataField="CardTypeName" HeaderText="礼品卡类别" />
<asp:BoundField DataField="companyName" HeaderText="经销商" />
<asp:BoundField DataField="lasttime" HeaderText="礼品商城截止日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundField DataField="states" HeaderText="状态" />
<asp:TemplateField HeaderText="操作"><ItemTemplate>
<asp:LinkButton ID="lbtnOpen" runat="server" CommandName="open" CommandArgument='<%# Container.DisplayIndex %>'>激活</asp:LinkButton>
<asp:LinkButton ID="lbtnDisable" runat="server" CommandName="disable" CommandArgument='<%# Container.DisplayIndex %>'>失效</asp:LinkButton>
<asp:LinkButton ID="lbtnCancel" runat="server" CommandName="cance" CommandArgument='<%# Container.DisplayIndex %>'>取消激活</asp:LinkButton>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p><asp:ImageButton ID="ibtnOpenCard" runat="server" ImageUrl="../images/open.gif" AlternateText="批量激活" OnClick="ibtnOpenCard_Click" />
<asp:DropDownList ID="ddlStates0" runat="server">
<asp:ListItem Value="1">已开卡</asp:ListItem>
<asp:ListItem Value="3">已失效</asp:ListItem>
<asp:ListItem Value="4">未激活</asp:ListItem>
</asp:DropDownList>
<asp:ImageButton ID="ibtnOpenCard0" runat="server" ImageUrl="../images/update.gif" AlternateText="批量更新状态" OnClick="ibtnOpenCard0_Click" /></p>
<table>
<tr>
<td id="tdUpdateCompany" runat="server">经销商 <asp:DropDownList ID="ddlCompany" runat="server" />
<asp:ImageButton ID="ibtnUpdateCompany" runat="server" ImageUrl="../images/update.gif" AlternateText="批量更新经销商" OnClick="ibtnUpdateCompany_Click" /></td>
<td id="tdExport" runat="server"><asp:FileUpload ID="FileUpload1" runat="server" />
<asp:ImageButton ID="ibtnInport" runat="server" ImageUrl="../images/import.gif" AlternateText="导入" OnClick="ibtnInport_Click" /></td>
</tr>
</table>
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
