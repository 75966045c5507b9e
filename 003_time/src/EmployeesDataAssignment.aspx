<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeesDataAssignment" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
        <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxAction" runat="server" TextField="Name" ValueField="Number" ValueType="System.Int32" />
        <dx:ASPxButton ID="ButtonApply" runat="server" OnClick="ButtonSync_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployees">
        <SettingsPager Mode="ShowAllRecords" />
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
