<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.product.category_add" %>
<%@ Register Assembly="CuteEditor" Namespace="CuteEditor" TagPrefix="CE" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加商品分类</title>
<script type="text/javascript">
function CheckFrm() { if (document.getElementById("classname").value == "") { alert("请输入分类名称"); return false; } return true; }
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>添加商品分类</h2>
<p>上级分类：<asp:DropDownList ID="typeidc" runat="server"><asp:ListItem Value="0">顶级分类</asp:ListItem></asp:DropDownList></p>
<p>分类名称：<input id="classname" type="text" runat="server" /></p>
<p>排序：<input id="classorder" type="text" runat="server" value="0" /></p>
<p>显示位置：<input id="classpcs" type="text" runat="server" /></p>
<p>关键字：<input id="classkey" type="text" runat="server" /></p>
<p>分类图片：<asp:TextBox ID="classpic" runat="server" /> <input id="file1" type="file" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></p>
<p><asp:CheckBox ID="CheckBox1" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="首页显示" /></p>
<p>分类介绍：<CE:Editor ID="WE_NewsContent" runat="server" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
