<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.orderprocess" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>订单处理</title>
<script type="text/javascript">
function SelectAll(c) { var l = document.getElementsByTagName("input"); for (var i = 0; i < l.length; i++) if (l[i].type == "checkbox") l[i].checked = c; }
function CheckSelect(b, a) { return a != "del" || confirm("确定删除选中的订单吗？"); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>订单处理</h2>
<p>订单号：<input id="ordercode" runat="server" type="text" />
商品名称：<input id="product" runat="server" type="text" />
状态：<input id="states" runat="server" type="text" size="3" />
送货日期：<input id="sendDateFrom" runat="server" type="text" /> 至 <input id="sendDateTo" runat="server" type="text" />
<asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="0">专区商品</asp:ListItem><asp:ListItem Value="1">会员商品</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlProfessionAreaType" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ibtnSearch_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="orderid" AllowPaging="true" PageSize="20"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><HeaderTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></HeaderTemplate><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField DataTextField="ordercode" DataNavigateUrlFields="orderid" DataNavigateUrlFormatString="orders.aspx?oid={0}&amp;flag=1" HeaderText="订单号" />
<asp:BoundField DataField="cname1" HeaderText="收货人" />
<asp:BoundField DataField="senddate" HeaderText="送货日期" />
<asp:BoundField DataField="pay" HeaderText="支付方式" />
<asp:BoundField DataField="sumprice" HeaderText="商品金额" />
<asp:BoundField DataField="address1" HeaderText="地址" />
<asp:BoundField DataField="ordertime" HeaderText="下单时间" />
<asp:BoundField DataField="states" HeaderText="状态" />
<asp:BoundField DataField="orderid" />
</Columns>
</asp:GridView>
<p><select name="flag"><option value="0">新订单</option><option value="1">备货中</option><option value="2">已发货</option><option value="3">已完成</option><option value="5">已取消</option></select>
<asp:ImageButton ID="ibtnUpdateStates" runat="server" ImageUrl="../images/update.gif" AlternateText="更新状态" OnClick="ibtnUpdateStates_Click" />
<asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton5_Click" />
<asp:ImageButton ID="ImageButton6" runat="server" ImageUrl="../images/print.gif" AlternateText="打印选中" OnClick="ImageButton6_Click" /></p>
<p><asp:ImageButton ID="ibtnExport" runat="server" ImageUrl="../images/export.gif" AlternateText="导出订单" OnClick="ibtnExport_Click" />
<asp:ImageButton ID="ibtnExport0" runat="server" ImageUrl="../images/export.gif" AlternateText="导出模板" OnClick="ibtnExport0_Click" />
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:ImageButton ID="ibtnInport" runat="server" ImageUrl="../images/import.gif" AlternateText="导入物流单号" OnClick="ibtnInport_Click" /></p>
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
