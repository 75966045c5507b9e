<%@ Page Language="C#" AutoEventWireup="true" Inherits="ApproveOlderVacations" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" ValueType="System.Int32" />
        <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
        <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVacationsResume" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="Year" />
            <dx:GridViewDataTextColumn FieldName="Older" />
            <dx:GridViewDataTextColumn Name="AlterarEstado" FieldName="IdVacationsResume">
                <DataItemTemplate>
                    <dx:ASPxButton ID="ASPxButtonApprove" runat="server" Text="OK" CommandArgument='<%# Eval("IdVacationsResume") %>' OnCommand="ButtonAprovar_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
