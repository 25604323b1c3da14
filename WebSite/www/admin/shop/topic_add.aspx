<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.shop.topic_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>添加推荐商品</title>
<script type="text/javascript">
function CheckFrm() {
  var f = document.forms[0];
  if (f.topic.value == "") { alert("请输入专题名称"); return false; }
  if (isNaN(parseInt(f.topicpage.value)) || isNaN(parseInt(f.topicorder.value))) { alert("每页数量和排序须为数字"); return false; }
  return true;
}
</script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>添加推荐商品</h2>
<table>
<tr><td>专题名称</td><td><input id="topic" type="text" runat="server" /></td></tr>
<tr><td>专题标题</td><td><input id="topictitle" type="text" runat="server" /></td></tr>
<tr><td>开始时间</td><td><input id="time1" type="text" runat="server" /></td></tr>
<tr><td>结束时间</td><td><input id="time2" type="text" runat="server" /></td></tr>
<tr><td>图片</td><td><asp:TextBox ID="pic" runat="server" /> <input id="file1" type="file" runat="server" /> <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></td></tr>
<tr><td>链接</td><td><input id="picurl" type="text" runat="server" /></td></tr>
<tr><td>每页数量</td><td><input id="topicpage" type="text" runat="server" /></td></tr>
<tr><td>排序</td><td><input id="topicorder" type="text" runat="server" /></td></tr>
<tr><td>打开方式</td><td><asp:RadioButtonList ID="topicopen" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0" Selected="True">本窗口</asp:ListItem><asp:ListItem Value="1">新窗口</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>位置</td><td><asp:RadioButtonList ID="location" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0" Selected="True">推荐商品</asp:ListItem><asp:ListItem Value="1">专题</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td></td><td><asp:CheckBox ID="isnew" runat="server" Text="最新" /> <asp:CheckBox ID="visible" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="isflash" runat="server" Text="加入 Flash" /></td></tr>
</table>
<p><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="../images/submit.gif" AlternateText="提交" OnClick="ImageButton1_Click" /></p>
</form>
</body>
</html>
