<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.card_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>生成礼品卡</title></head>
<body>
<form id="form1" runat="server">
<h2>生成礼品卡</h2>
<p>金额：<input id="cardprice" type="text" runat="server" /></p>
<p>卡号前几位：<input id="befornumber" type="text" runat="server" /> 后几位的位数：<input id="afternumber" type="text" runat="server" /></p>
<p>专区开始日期：<input id="txtSartTime" type="text" runat="server" /> 专区截止日期：<input id="endtime" type="text" runat="server" /> 礼品商城截止日期：<input id="lasttime" type="text" runat="server" /></p>
<p>礼品卡类别：<asp:DropDownList ID="ddlCardType" runat="server" /> 数量：<input id="txtCardCount" type="text" runat="server" /> 经销商：<asp:DropDownList ID="ddlCompany" runat="server" /></p>
<p><asp:ImageButton ID="btnGenerate" runat="server" ImageUrl="../images/generate.gif" AlternateText="生成" OnClick="ibtnGenerate_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="cardcode" HeaderText="卡号" />
<asp:BoundField DataField="cardpas" HeaderText="密码" />
<asp:BoundField DataField="cardprice" HeaderText="金额" />
<asp:BoundField DataField="CardTypeName" HeaderText="礼品卡类别" />
<asp:BoundField DataField="StartTime" HeaderText="专区开始日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundField DataField="endtime" HeaderText="专区截止日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundField DataField="lasttime" HeaderText="礼品商城截止日期" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:GridView>
<p><asp:ImageButton ID="btnAdd" runat="server" Visible="false" ImageUrl="../images/save.gif" AlternateText="保存" OnClick="ibtnAdd_Click" />
<asp:ImageButton ID="btnExport" runat="server" Visible="false" ImageUrl="../images/export.gif" AlternateText="导出" OnClick="ibtnExport_Click" /></p>
</form>
</body>
</html>
