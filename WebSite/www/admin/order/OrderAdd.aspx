<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.OrderAdd" %>
<%@ Register TagPrefix="uc" TagName="AddressArea" Src="~/Controls/AddressArea.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加订单</title></head>
<body>
<form id="form1" runat="server">
<h2>添加订单</h2>
<p><asp:ImageButton ID="ibtnNewOrder" runat="server" ImageUrl="../images/add.gif" AlternateText="新订单" OnClick="ibtnNewOrder_Click" />
或未完成的订单：<asp:DropDownList ID="ddlNoComplateOrder" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNoComplateOrder_SelectedIndexChanged" /></p>
<p>订单号：<asp:Label ID="lblOrderCode" runat="server" /></p>
<h3>礼品卡</h3>
<p>卡号：<asp:TextBox ID="txtCardCode" runat="server" /> 密码：<asp:TextBox ID="txtCardPassword" runat="server" />
<asp:ImageButton ID="ibtnAdd" runat="server" ImageUrl="../images/add.gif" AlternateText="添加礼品卡" OnClick="ibtnAdd_Click" /></p>
<p>已添加的卡：<asp:DropDownList ID="ddlCards" runat="server" />
<asp:ImageButton ID="ibtnDelete" runat="server" ImageUrl="../images/del.gif" AlternateText="移除礼品卡" OnClick="ibtnDelete_Click" /></p>
<p><asp:Label ID="lblCardDescription" runat="server" /> <asp:Label ID="lblCardInfo" runat="server" /></p>
<h3>商品</h3>
<p>专区：<asp:RadioButtonList ID="rbtlProfessionList" runat="server" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rbtlProfessionList_SelectedIndexChanged" /></p>
<p>商品：<asp:DropDownList ID="ddlProductList" runat="server" /> 数量：<asp:TextBox ID="txtNum" runat="server" Columns="3" />
<asp:ImageButton ID="ibtnAddProduct" runat="server" ImageUrl="../images/add.gif" AlternateText="添加商品" OnClick="ibtnAddProdut_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand">
<Columns>
<asp:HyperLinkField DataTextField="ProductId" HeaderText="编号" />
<asp:BoundField DataField="proname" HeaderText="商品" />
<asp:TemplateField HeaderText="单价"><ItemTemplate><asp:Label ID="lblPrice" runat="server" Text='<%# Eval("ProdPrice") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="数量"><ItemTemplate><asp:TextBox ID="txtNum" runat="server" Columns="3" Enabled="false" Text='<%# Eval("ProdNumber") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="专区"><ItemTemplate><asp:Label ID="lblProfessionTypeId" runat="server" Text='<%# Eval("ProfessionAreaTypeId") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="lbtEdit" runat="server" CommandName="edi" CommandArgument='<%# Container.DataItemIndex %>'>编辑</asp:LinkButton>
<asp:LinkButton ID="lbtSave" runat="server" CommandName="sav" CommandArgument='<%# Container.DataItemIndex %>' Visible="false">保存</asp:LinkButton>
<asp:LinkButton ID="lbtCancel" runat="server" CommandName="can" CommandArgument='<%# Container.DataItemIndex %>' Visible="false">取消</asp:LinkButton>
<asp:LinkButton ID="lbtDelete" runat="server" CommandName="del" CommandArgument='<%# Container.DataItemIndex %>'>删除</asp:LinkButton>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<h3>收货信息</h3>
<p>收货人：<asp:TextBox ID="txtUserName" runat="server" /> 电话：<asp:TextBox ID="txtTel" runat="server" /> 手机：<asp:TextBox ID="txtPhone" runat="server" /> 邮编：<asp:TextBox ID="txtPost" runat="server" /></p>
<p>地址：<uc:AddressArea ID="AddressArea1" runat="server" /> <asp:TextBox ID="txtAddress" runat="server" Columns="40" /></p>
<p>送货日期：<asp:TextBox ID="txtSendDate" runat="server" /></p>
<p>备注：<asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" /></p>
<p><asp:ImageButton ID="ibtnSubmit" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交订单" OnClick="ibtnSubmit_Click" /></p>
</form>
</body>
</html>
