<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.member_center.user_address" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/member_menu.ascx" TagName="member_menu" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>收货地址</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<uc1:member_menu ID="Member_menu1" runat="server" />
<h2>收货地址</h2>
<table border="1">
<tr><th>收货人</th><th>地址</th><th>邮编</th><th>电话</th><th>手机</th><th>操作</th></tr>
<%= UserAddressBind() %>
</table>
<h6><%= drEdit == null ? "添加地址" : "修改地址" %></h6>
<input id="hdId" type="hidden" value="<%= drEdit == null ? "0" : drEdit["id"] %>" />
<p>省份：<select id="selectProvinces"><%= ProvincesBind() %></select> 地址：<input id="txtAddress" type="text" value="<%= Field("address") %>" /></p>
<p>收货人：<input id="txtConsignee" type="text" value="<%= Field("consignee") %>" /> 邮编：<input id="txtZipcode" type="text" value="<%= Field("zipcode") %>" /></p>
<p>电话：<input id="txtTelephone" type="text" value="<%= Field("telephone") %>" /> 手机：<input id="txtMobile" type="text" value="<%= Field("mobile") %>" /></p>
<p><input id="cbIsDefault" type="checkbox" <%= drEdit != null && Convert.ToInt32(drEdit["isDefault"]) == 1 ? "checked=\"checked\"" : "" %> />设为默认地址</p>
<p><input type="button" value="保存地址" onclick="saveUserAddress();" /><span id="spAddress"></span></p>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
