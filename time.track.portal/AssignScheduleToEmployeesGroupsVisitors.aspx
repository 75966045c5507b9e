<%@ Page Language="C#" AutoEventWireup="true" Inherits="AssignScheduleToEmployeesGroupsVisitors" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged">
        <Items><dx:ListEditItem Value="0" Text="Funcionários" Selected="true" /><dx:ListEditItem Value="1" Text="Grupos" /><dx:ListEditItem Value="2" Text="Visitantes" /></Items>
    </dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDevices" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server">
        <DropDownWindowTemplate>
            <dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" ValueField="Id" TextField="Name" />
        </DropDownWindowTemplate>
    </dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxSchedule" runat="server" ValueField="IdAccessSchedules" TextField="Name" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxWithoutEndDate" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxButton ID="ButtonSaveAndSync" runat="server" OnClick="ButtonSaveAndSync_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="Id">
    <SettingsPager Mode="ShowAllRecords" />
    <Columns>
        <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
        <dx:GridViewDataTextColumn FieldName="Code" />
        <dx:GridViewDataTextColumn FieldName="Name" />
    </Columns>
    </dx:ASPxGridView>
</asp:Content>
