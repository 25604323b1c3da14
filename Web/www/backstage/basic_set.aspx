<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.basic_set" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>基本设置</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h2>基本设置</h2>
<table>
<tr><td>网站Logo：</td><td><img id="imgLogo" src="" alt="" runat="server" /><br /><input id="fileLogo" type="file" runat="server" /> <span id="lblLogo" runat="server"></span></td></tr>
<tr><td>客服电话图片：</td><td><img id="imgServiceTel" src="" alt="" runat="server" /><br /><input id="fielServiceTel" type="file" runat="server" /> <span id="lblServiceTel" runat="server"></span></td></tr>
<tr><td>企业中文名称：</td><td><input id="txtCnEnterpriseName" type="text" runat="server" /></td></tr>
<tr><td>企业英文名称：</td><td><input id="txtEnEnterpriseName" type="text" runat="server" /></td></tr>
<tr><td>企业中文简称：</td><td><input id="txtCnEnterpriseSortName" type="text" runat="server" /></td></tr>
<tr><td>企业英文简称：</td><td><input id="txtEnEnterpriseSortName" type="text" runat="server" /></td></tr>
<tr><td>中文关键词：</td><td><input id="txtCnKeyword" type="text" runat="server" /></td></tr>
<tr><td>英文关键词：</td><td><input id="txtEnKeyword" type="text" runat="server" /></td></tr>
<tr><td>中文标题：</td><td><input id="txtCnTitle" type="text" runat="server" /></td></tr>
<tr><td>英文标题：</td><td><input id="txtEnTitle" type="text" runat="server" /></td></tr>
<tr><td>中文描述：</td><td><input id="txtCnDescription" type="text" runat="server" /></td></tr>
<tr><td>英文描述：</td><td><input id="txtEnDescription" type="text" runat="server" /></td></tr>
<tr><td>版权信息：</td><td><input id="txtCopyright" type="text" runat="server" /></td></tr>
<tr><td>网站域名：</td><td><input id="txtDomainWebSite" type="text" runat="server" /></td></tr>
<tr><td>ICP备案号：</td><td><input id="txtIcpRecordNumber" type="text" runat="server" /></td></tr>
<tr><td>企业邮箱：</td><td><input id="txtEnterpriseEmail" type="text" runat="server" /></td></tr>
<tr><td>电话：</td><td><input id="txtTelephone" type="text" runat="server" /></td></tr>
<tr><td>传真：</td><td><input id="txtFax" type="text" runat="server" /></td></tr>
<tr><td>客服代码：</td><td><textarea id="txtaCutomerCode" rows="6" cols="60" runat="server"></textarea></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
</form>
</body>
</html>
