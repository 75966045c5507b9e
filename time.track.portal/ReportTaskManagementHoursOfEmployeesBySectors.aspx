<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportTaskManagementHoursOfEmployeesBySectors" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p><dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
       <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" /></p>
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn Name="employeeNumber" FieldName="employeeNumber" />
            <dx:GridViewDataTextColumn Name="employee" FieldName="employee" />
            <dx:GridViewDataTextColumn Name="sector" FieldName="sector" />
            <dx:GridViewDataTextColumn Name="task" FieldName="task" />
            <dx:GridViewDataTextColumn Name="totalMinutes" FieldName="totalMinutes" />
            <dx:GridViewDataTextColumn Name="cost" FieldName="cost" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
