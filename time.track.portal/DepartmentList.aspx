<%@ Page Language="C#" AutoEventWireup="true" Inherits="DepartmentList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdDepartment">
        <SettingsPager Mode="ShowAllRecords" />
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Name"><DataItemTemplate><a href='DepartmentDetails.aspx?idDepartment=<%# Eval("IdDepartment") %>'><%# Eval("Name") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="Code" />
            <dx:GridViewDataTextColumn FieldName="Description" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
