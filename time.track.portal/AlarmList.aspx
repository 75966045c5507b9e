<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlarmList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAlarm" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating">
        <Columns>
            <dx:GridViewCommandColumn Name="edit" ShowEditButton="true" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="name" />
            <dx:GridViewDataTimeEditColumn FieldName="TimeDateTime" />
            <dx:GridViewDataCheckColumn FieldName="Active" />
            <dx:GridViewDataCheckColumn FieldName="Repeat" />
            <dx:GridViewDataCheckColumn FieldName="AllDevices" />
            <dx:GridViewDataSpinEditColumn FieldName="SecondsToPlay" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
