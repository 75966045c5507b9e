<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.Schedules_SchedulesChangesBetweenEmployees" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEmployee1" runat="server" /> <uc:SelectionTree ID="SelectionTree1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEmployee2" runat="server" /> <uc:SelectionTree ID="SelectionTree2" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="OK" OnClick="ASPxButtonConsult_Click" />
        <asp:Label ID="Label12" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEmployee1Schedule" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxEmployee1Schedule" runat="server" ReadOnly="true" />
        <dx:ASPxTextBox ID="ASPxTextBoxEmployee1IdSchedule" runat="server" ClientVisible="false" />
        <dx:ASPxLabel ID="ASPxLabelEmployee2Schedule" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxEmployee2Schedule" runat="server" ReadOnly="true" />
        <dx:ASPxTextBox ID="ASPxTextBoxEmployee2IdSchedule" runat="server" ClientVisible="false" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonChange_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
