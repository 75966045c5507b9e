<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashBoard_TimeTrack.TS_Settings.ProfileList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click1" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdRoles" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating">
        <Columns>
            <dx:GridViewCommandColumn ShowEditButton="true" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="Description" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
