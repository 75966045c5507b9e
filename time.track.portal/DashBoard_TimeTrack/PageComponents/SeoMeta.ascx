<%@ Control Language="C#" AutoEventWireup="true" Inherits="DashBoard_TimeTrack.PageComponents.SeoMeta" %>
<asp:PlaceHolder ID="phMeta" runat="server" />
