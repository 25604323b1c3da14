<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.languages" %>
<input id="Radio1" type="radio" name="lan" value="cn" runat="server" /><asp:Label ID="Label1" runat="server" Text="简体中文" />
<input id="Radio2" type="radio" name="lan" value="cn" runat="server" /><asp:Label ID="Label2" runat="server" Text="繁体中文" />
<input id="Radio3" type="radio" name="lan" value="en" runat="server" /><asp:Label ID="Label3" runat="server" Text="English" />
<input id="Radio4" type="radio" name="lan" value="other" runat="server" /><asp:Label ID="Label4" runat="server" Text="其它" />
