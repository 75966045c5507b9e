<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelDocumentsType" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxCheckBox ID="ASPxCheckBoxallowAllDocumentsType" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAllDocumentsType_CheckedChanged"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelDocumentsType" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditDocumentsType" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDocumentsType" runat="server" SelectionMode="CheckColumn" TextField="name" ValueField="id" /></DropDownWindowTemplate></dx:ASPxDropDownEdit><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
