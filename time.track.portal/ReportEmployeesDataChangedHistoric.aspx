<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportEmployeesDataChangedHistoric" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="EmployeeName" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="OldValue" />
            <dx:GridViewDataTextColumn FieldName="Value" />
            <dx:GridViewDataCheckColumn FieldName="Approved" />
            <dx:GridViewDataDateColumn FieldName="CreatedAt" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
