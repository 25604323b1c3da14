<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.head" %>
<div>
<asp:Label ID="Label1" runat="server" Visible="false" />
<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/logout.gif" AlternateText="退出" CausesValidation="false" OnClick="ImageButton6_Click" />
</div>
