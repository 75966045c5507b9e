<%@ Page Language="C#" AutoEventWireup="true" Inherits="DeviceList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdDevices">
        <SettingsPager Mode="ShowAllRecords" />
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name"><DataItemTemplate><a href='DeviceDetails.aspx?idDevice=<%# Eval("IdDevices") %>'><%# Eval("Name") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="Location" />
            <dx:GridViewDataTextColumn FieldName="IpAddress" />
            <dx:GridViewDataCheckColumn FieldName="Enable" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
