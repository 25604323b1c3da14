<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.goods_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加商品</title>
<script type="text/javascript">
function CheckFrm() { if (document.getElementById("proname").value == "") { alert("请输入商品名称"); return false; } return true; }
function handlePromote(c) { document.getElementById("proprice4").readOnly = !c.checked; }
function handleAutoThumb(c) { document.getElementById("file2").disabled = c.checked; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>添加商品</h2>
<% if (Request.QueryString["pid"] != null) { string pid = Server.UrlEncode(Request.QueryString["pid"]); %>
<p><a href="goods_add02.aspx?pid=<%= pid %>">详细描述</a> | <a href="goods_add03.aspx?pid=<%= pid %>">其它信息</a> | <a href="goods_add04.aspx?pid=<%= pid %>">商品相册</a>
| <a href="goods_add05.aspx?pid=<%= pid %>">关联商品</a> | <a href="goods_add07.aspx?pid=<%= pid %>">关联文章</a> | <a href="goods_add08.aspx?pid=<%= pid %>">商品参数</a></p>
<% } %>
<table>
<tr id="cn" runat="server"><td>商品名称：</td><td><input id="proname" type="text" runat="server" /></td></tr>
<tr><td>商品编号：</td><td><input id="procode" type="text" runat="server" /></td></tr>
<tr><td>所属专区：</td><td><asp:DropDownList ID="ddlProfessionAreaType" runat="server" /></td></tr>
<tr id="typecn" runat="server"><td>商品分类：</td><td><asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">请选择分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>商品品牌：</td><td><asp:DropDownList ID="propinpai" runat="server"><asp:ListItem Value="0">请选择品牌</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>本店价格：</td><td><input id="proprice1" type="text" runat="server" /></td></tr>
<tr><td>会员价格：</td><td><asp:DataList ID="DataList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><ItemTemplate><%# Eval("rank") %> </ItemTemplate></asp:DataList></td></tr>
<tr><td>积分购买：</td><td><input id="proscore1" type="text" runat="server" /></td></tr>
<tr><td>赠送积分：</td><td><input id="proscore2" type="text" runat="server" /></td></tr>
<tr><td>促销：</td><td><asp:CheckBox ID="iscuxao" runat="server" Text="促销" /> 促销价：<asp:TextBox ID="proprice4" runat="server" />
从 <asp:TextBox ID="prodate1" runat="server" /> 到 <asp:TextBox ID="prodate2" runat="server" /></td></tr>
<tr><td>简短说明：</td><td><asp:TextBox ID="promsg" runat="server" /></td></tr>
<tr><td>商品大图：</td><td><asp:TextBox ID="bigpic" runat="server" /> <input id="file1" type="file" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /> <asp:CheckBox ID="CheckBox1" runat="server" Text="自动生成缩略图" /></td></tr>
<tr><td>商品小图：</td><td><asp:TextBox ID="smallpic" runat="server" /> <input id="file2" type="file" runat="server" />
<asp:Button ID="Button2" runat="server" Text="上传" OnClick="Button2_Click" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
