<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccessZoneDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
            <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
            <dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelCode" runat="server" Text="Code" /> <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" Text="Description" /> <dx:ASPxTextBox ID="ASPxTextBoxDescription" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" Text="Enable" Checked="true" />
            <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server" Text="Schedule" /> <dx:ASPxComboBox ID="ASPxComboBoxSchedule" runat="server" ValueField="IdAccessSchedules" TextField="Name" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreAutomaticClose" runat="server" Text="Ignore automatic close" />
            <dx:ASPxLabel ID="ASPxLabelMaxCapacity" runat="server" Text="Max capacity" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxCapacity" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelDevicesRelayControl" runat="server" Text="Relay device" /> <dx:ASPxComboBox ID="ASPxComboBoxDevicesRelayControl" runat="server" ValueField="IdDevices" TextField="Name" />
            <dx:ASPxLabel ID="ASPxLabelRelayNumber" runat="server" Text="Relay" /> <dx:ASPxComboBox ID="ASPxComboBoxRelayNumber" runat="server" ValueField="Number" TextField="Name" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxInverse" runat="server" Text="Inverse" />
            <dx:ASPxLabel ID="ASPxLabelDevicesRelayControl2" runat="server" Text="Relay device 2" /> <dx:ASPxComboBox ID="ASPxComboBoxDevicesRelayControl2" runat="server" ValueField="IdDevices" TextField="Name" />
            <dx:ASPxLabel ID="ASPxLabelRelayNumber2" runat="server" Text="Relay 2" /> <dx:ASPxComboBox ID="ASPxComboBoxRelayNumber2" runat="server" ValueField="Number" TextField="Name" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxInverse2" runat="server" Text="Inverse 2" />
            <dx:ASPxLabel ID="ASPxLabelDevices" runat="server" Text="Devices" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEditDevices" runat="server">
                <DropDownWindowTemplate>
                    <dx:ASPxListBox ID="listBoxDevices" runat="server" SelectionMode="CheckColumn" ValueField="IdDevices" TextField="Name" />
                </DropDownWindowTemplate>
            </dx:ASPxDropDownEdit>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
