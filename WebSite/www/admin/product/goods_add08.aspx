<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_add08" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品参数</title>
<script type="text/javascript">
function clicka() { return true; }
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>商品参数</h2>
<p>属性1：<label><input name="parameter_1" type="radio" value="0" checked />无</label> <%= shuxinstr1 %></p>
<p>属性2：<label><input name="parameter_2" type="radio" value="0" checked />无</label> <%= shuxinstr2 %></p>
<p>属性3：<label><input name="parameter_3" type="radio" value="0" checked />无</label> <%= shuxinstr3 %></p>
<p>属性4：<label><input name="parameter_4" type="radio" value="0" checked />无</label> <%= shuxinstr4 %></p>
<p>属性5：<label><input name="parameter_5" type="radio" value="0" checked />无</label> <%= shuxinstr5 %></p>
<p>属性6：<label><input name="parameter_6" type="radio" value="0" checked />无</label> <%= shuxinstr6 %></p>
<p>属性7：<label><input name="parameter_7" type="radio" value="0" checked />无</label> <%= shuxinstr7 %></p>
<p>参数1：<input name="para_1" type="text" value="<%= params_1 %>" /> <input name="para_01" type="text" value="<%= Server.HtmlEncode(params_01) %>" /></p>
<p>参数2：<input name="para_2" type="text" value="<%= params_2 %>" /> <input name="para_02" type="text" value="<%= Server.HtmlEncode(params_02) %>" /></p>
<p>参数3：<input name="para_3" type="text" value="<%= params_3 %>" /> <input name="para_03" type="text" value="<%= Server.HtmlEncode(params_03) %>" /></p>
<p>参数4：<input name="para_4" type="text" value="<%= params_4 %>" /> <input name="para_04" type="text" value="<%= Server.HtmlEncode(params_04) %>" /></p>
<p>参数5：<input name="para_5" type="text" value="<%= params_5 %>" /> <input name="para_05" type="text" value="<%= Server.HtmlEncode(params_05) %>" /></p>
<p>参数6：<input name="para_6" type="text" value="<%= params_6 %>" /> <input name="para_06" type="text" value="<%= Server.HtmlEncode(params_06) %>" /></p>
<p>参数7：<input name="para_7" type="text" value="<%= params_7 %>" /> <input name="para_07" type="text" value="<%= Server.HtmlEncode(params_07) %>" /></p>
<p>参数8：<input name="para_8" type="text" value="<%= params_8 %>" /> <input name="para_08" type="text" value="<%= Server.HtmlEncode(params_08) %>" /></p>
<p>参数9：<input name="para_9" type="text" value="<%= params_9 %>" /> <input name="para_09" type="text" value="<%= Server.HtmlEncode(params_09) %>" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
