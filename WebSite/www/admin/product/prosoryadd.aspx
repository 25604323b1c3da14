<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.prosoryadd" %>
<%@ Register Assembly="CuteEditor" Namespace="CuteEditor" TagPrefix="CE" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加配件</title>
<script type="text/javascript">
function CheckFrm() { if (document.getElementById("proname").value == "") { alert("请输入配件名称"); return false; } return true; }
function handlePromote(c) { document.getElementById("proprice4").readOnly = !c.checked; }
function handleAutoThumb(c) { document.getElementById("file2").disabled = c.checked; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>添加配件</h2>
<table>
<tr id="cn" runat="server"><td>配件名称：</td><td><input id="proname" type="text" runat="server" /></td></tr>
<tr><td>配件编号：</td><td><input id="procode" type="text" runat="server" /></td></tr>
<tr id="typecn" runat="server"><td>配件分类：</td><td><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">请选择分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>品牌：</td><td><asp:DropDownList ID="propinpai" runat="server"><asp:ListItem Value="0">请选择品牌</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>进货价：</td><td><input id="proprice5" type="text" runat="server" /></td></tr>
<tr><td>本店价格：</td><td><input id="proprice1" type="text" runat="server" /></td></tr>
<tr><td>市场价格：</td><td><input id="proprice3" type="text" runat="server" /></td></tr>
<tr><td>会员价格：</td><td><asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<ItemTemplate><%# Eval("rank") %> <input type="text" size="4" name="proprice2_<%# Eval("rankid") %>" value="<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("price") ? Eval("price") : -1 %>" /> </ItemTemplate>
</asp:DataList> (-1 为按会员等级折扣计算)</td></tr>
<tr><td>积分购买：</td><td><input id="proscore1" type="text" runat="server" /></td></tr>
<tr><td>赠送积分：</td><td><input id="proscore2" type="text" runat="server" /></td></tr>
<tr><td>促销：</td><td><asp:CheckBox ID="iscuxao" runat="server" Text="促销" /> 促销价：<asp:TextBox ID="proprice4" runat="server" Text="0" />
从 <asp:TextBox ID="prodate1" runat="server" /> 到 <asp:TextBox ID="prodate2" runat="server" /></td></tr>
<tr><td>简短说明：</td><td><asp:TextBox ID="promsg" runat="server" /></td></tr>
<tr><td>规格：</td><td><%= spestr %>规格名：<input name="text" type="text" style="width: 50px" />价格：<input name="textprice" type="text" style="width: 50px" /></td></tr>
<tr><td>详细介绍：</td><td><CE:Editor ID="WE_NewsContent" runat="server" /></td></tr>
<tr><td>大图：</td><td><asp:TextBox ID="bigpic" runat="server" /> <input id="file1" type="file" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /> <asp:CheckBox ID="CheckBox1" runat="server" Text="自动生成缩略图" /></td></tr>
<tr><td>小图：</td><td><asp:TextBox ID="smallpic" runat="server" /> <input id="file2" type="file" runat="server" />
<asp:Button ID="Button2" runat="server" Text="上传" OnClick="Button2_Click" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
