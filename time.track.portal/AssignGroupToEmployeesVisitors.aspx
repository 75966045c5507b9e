<%@ Page Language="C#" AutoEventWireup="true" Inherits="AssignGroupToEmployeesVisitors" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" SelectedIndex="0" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged"><Items><dx:ListEditItem Value="0" Text="Employees" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelGroup" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxGroup" runat="server" ValueField="IdGroups" TextField="Name" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="Id">
    <SettingsPager Mode="ShowAllRecords" />
    <Columns>
        <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
        <dx:GridViewDataTextColumn FieldName="Code" />
        <dx:GridViewDataTextColumn FieldName="Name" />
    </Columns>
    </dx:ASPxGridView>
</asp:Content>
