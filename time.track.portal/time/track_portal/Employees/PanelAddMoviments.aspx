<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.Employees.PanelAddMoviments" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelNumberText" runat="server" /><dx:ASPxLabel ID="ASPxLabelNumber" runat="server" /><br />
            <dx:ASPxLabel ID="ASPxLabelNameText" runat="server" /><dx:ASPxLabel ID="ASPxLabelName" runat="server" /><br />
            <dx:ASPxLabel ID="ASPxLabelDate" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit" runat="server" /><br />
            <dx:ASPxLabel ID="ASPxLabelTime" runat="server" /><dx:ASPxTimeEdit ID="ASPxTimeEdit" runat="server" /><br />
            <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
            <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" TextField="Name" ValueField="Id" /><br />
            <dx:ASPxLabel ID="ASPxLabelWorkCode" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxWorkCode" runat="server" TextField="Name" ValueField="Code" /><br />
            <dx:ASPxLabel ID="ASPxLabelMovimentsReasons" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxMovimentsReasons" runat="server" TextField="Name" ValueField="IdMovimentsReasons" AutoPostBack="true" OnValueChanged="ASPxComboBoxMovimentsReasons_ValueChanged" /><br />
            <dx:ASPxLabel ID="ASPxLabelJustification" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxJustification" runat="server" /><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxApproved" runat="server" Visible="false" /><br />
            <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
