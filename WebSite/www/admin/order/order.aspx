<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.order.order" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>订单查询</title></head>
<body>
<form id="form1" runat="server">
<h2>订单查询</h2>
<p>订单号：<input id="ordercode" runat="server" type="text" />
状态：<select id="states" runat="server"><option value="">全部</option><option value="0">新订单</option><option value="1">备货中</option><option value="2">已发货</option><option value="3">已完成</option><option value="5">已取消</option></select>
电话/手机：<input id="linkerCode" runat="server" type="text" />
收货人：<input id="cname" runat="server" type="text" />
礼品卡号：<input id="txtCardCode" runat="server" type="text" />
地址：<input id="address" runat="server" type="text" />
<asp:ImageButton ID="ibtnSearch" runat="server" ImageUrl="../images/search.gif" AlternateText="搜索" OnClick="ibtnSearch_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="orderid" AllowPaging="true" PageSize="20"
 OnRowDataBound="GridView1_RowDataBound" OnSorting="GridView1_Sorting">
<PagerSettings Visible="false" />
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField DataTextField="ordercode" DataNavigateUrlFields="orderid" DataNavigateUrlFormatString="orders.aspx?oid={0}" HeaderText="订单号" />
<asp:BoundField DataField="cname1" HeaderText="收货人" />
<asp:BoundField DataField="pay" HeaderText="支付方式" />
<asp:BoundField DataField="sumprice" HeaderText="商品金额" />
<asp:BoundField DataField="ordertime" HeaderText="下单时间" />
<asp:BoundField DataField="address1" HeaderText="地址" />
<asp:BoundField DataField="states" HeaderText="状态" />
<asp:BoundField DataField="orderid" />
<asp:HyperLinkField Text="投诉" DataNavigateUrlFields="orderid" DataNavigateUrlFormatString="orders.aspx?oid={0}&amp;flag=2" />
</Columns>
</asp:GridView>
<p><select name="flag"><option value="0">新订单</option><option value="1">备货中</option><option value="2">已发货</option><option value="3">已完成</option><option value="5">已取消</option></select>
<asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="../images/update.gif" AlternateText="更新状态" OnClick="ImageButton2_Click" />
<asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="../images/del.gif" AlternateText="删除选中" OnClick="ImageButton5_Click" />
<asp:ImageButton ID="ImageButton6" runat="server" ImageUrl="../images/print.gif" AlternateText="打印选中" OnClick="ImageButton6_Click" /></p>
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
