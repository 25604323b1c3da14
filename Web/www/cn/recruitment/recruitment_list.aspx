<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.cn.recruitment.recruitment_list" %>
<%@ Register Src="~/cn/UserControl/header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/top_ad.ascx" TagName="top_ad" TagPrefix="uc1" %>
<%@ Register Src="~/cn/UserControl/footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>人才招聘</title></head>
<body>
<uc1:header ID="Header1" runat="server" />
<uc1:top_ad ID="Top_ad1" runat="server" />
<%= RecruitmentBind() %>
<uc1:footer ID="Footer1" runat="server" />
</body>
</html>
