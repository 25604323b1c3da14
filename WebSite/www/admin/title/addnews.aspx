<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.title.addnews" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加文章</title>
<script type="text/javascript">
function CheckFrm() { if (document.getElementById("newsname").value == "") { alert("请输入文章标题！"); return false; } return true; }
</script>
</head>
<body>
<form runat="server" enctype="multipart/form-data">
<h2>文章信息</h2>
<p>分类：<asp:DropDownList ID="typeid" runat="server"><asp:ListItem Value="0">请选择分类</asp:ListItem></asp:DropDownList></p>
<p>标题：<input id="newsname" runat="server" type="text" size="50" /></p>
<p><asp:CheckBox ID="visible" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="isnew" runat="server" Text="最新" /></p>
<p>热门：<asp:RadioButtonList ID="ishot" runat="server" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0" Selected="True">否</asp:ListItem></asp:RadioButtonList></p>
<p>作者：<input id="author" runat="server" type="text" /> 电子邮件：<input id="email" runat="server" type="text" /></p>
<p>关键字：<input id="keys" runat="server" type="text" /></p>
<p>转向链接：<input id="newsurl" runat="server" type="text" /></p>
<p>附件：<asp:TextBox ID="newsfile" runat="server" /> <input id="file1" runat="server" type="file" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></p>
<p>附件链接：<input id="newsfileurl" runat="server" type="text" /></p>
<p>排序：<input id="newsorder" runat="server" type="text" value="0" /></p>
<p>发布时间：<input name="updatetime" type="text" value="<%= times %>" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="保存" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
