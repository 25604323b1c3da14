<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebSite.Controls.AddressArea" %>
省：<asp:TextBox ID="txtProvence" runat="server" Columns="8" /> 市：<asp:TextBox ID="txtCity" runat="server" Columns="8" /> 区：<asp:TextBox ID="txtArea" runat="server" Columns="8" />
