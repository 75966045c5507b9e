<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeesDeviceSync" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel000" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
            <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
            <dx:ASPxCheckBox ID="ASPxCheckBoxDelete" runat="server" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendPassword" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendCard" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendFingerPrint" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendFace" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendVisibleLight" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendBioPhoto" runat="server" Checked="true" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxSendPalm" runat="server" Checked="true" />
            <dx:ASPxButton ID="Button1" runat="server" OnClick="ButtonSync_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idEmployees" OnRowUpdating="ASPxGridView1_RowUpdating">
            <SettingsPager Mode="ShowAllRecords" />
            <Columns>
                <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" />
                <dx:GridViewDataTextColumn FieldName="number" ReadOnly="true" />
                <dx:GridViewDataTextColumn FieldName="name" ReadOnly="true" />
                <dx:GridViewDataTextColumn FieldName="privilege" />
                <dx:GridViewDataCheckColumn FieldName="password" ReadOnly="true" />
                <dx:GridViewDataCheckColumn FieldName="card" ReadOnly="true" />
                <dx:GridViewDataCheckColumn FieldName="fingerPrint" ReadOnly="true" />
                <dx:GridViewDataCheckColumn FieldName="face" ReadOnly="true" />
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
