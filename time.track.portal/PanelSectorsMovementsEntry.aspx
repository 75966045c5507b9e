<%@ Page Language="C#" AutoEventWireup="true" Inherits="PanelSectorsMovementsEntry" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="ASPxLabelTaskText" runat="server" /> <dx:ASPxLabel ID="ASPxLabelTask" runat="server" /><br />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
</asp:Content>
