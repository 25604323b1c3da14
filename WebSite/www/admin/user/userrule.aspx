<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.user.userrule" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>分配权限</title>
<script type="text/javascript">
function setAdminId(id) {
  var h = document.getElementById('hdList'), v = h.value.length > 0 ? h.value : ',';
  if (document.getElementById(id).checked) { if (v.indexOf(',' + id + ',') < 0) v += id + ','; }
  else v = v.replace(',' + id + ',', ',');
  h.value = v;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<h2>分配权限</h2>
<asp:Literal ID="ltRuleList" runat="server" />
<input id="hdList" type="hidden" runat="server" />
<p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></p>
</form>
</body>
</html>
