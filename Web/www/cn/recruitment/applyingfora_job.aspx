<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.recruitment.applyingfora_job" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线应聘</title><script src="/cn/shop.js"></script></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<h6>应聘职位：<%= jobTitle %></h6>
<input id="hdRecruitment" type="hidden" value="<%= recruitmentId %>" />
<p>姓名：<input id="txtName" type="text" /> 年龄：<input id="txtAge" type="text" /> 性别：<select id="selSex"><option value="1">男</option><option value="0">女</option></select></p>
<p>籍贯：<input id="txtAccount" type="text" /> 学历：<input id="txtDegree" type="text" /> 专业：<input id="txtProfessiona" type="text" /></p>
<p>电话：<input id="txtTelephone" type="text" /> Email：<input id="txtEmail" type="text" /></p>
<p>工作经历：<textarea id="txtaWorkExperience"></textarea></p>
<p>备注：<textarea id="txtaRemark"></textarea></p>
<p><input type="button" value="提交应聘" onclick="applyingforaJob();" /><span id="spApply"></span></p>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
