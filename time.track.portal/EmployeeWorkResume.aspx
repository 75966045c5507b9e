<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeeWorkResume" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="Year" ValueField="Year" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabel000" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMonth_SelectedIndexChanged" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonLoad_Click" />
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="emplName" />
            <dx:GridViewDataTextColumn FieldName="minWorkHours" />
            <dx:GridViewDataTextColumn FieldName="efectiveWorkHours" />
            <dx:GridViewDataTextColumn FieldName="extraHours" />
            <dx:GridViewDataTextColumn FieldName="saldoHoras" />
            <dx:GridViewDataCheckColumn FieldName="app" />
            <dx:GridViewDataCheckColumn FieldName="val" />
            <dx:GridViewDataTextColumn FieldName="idEmployee">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonDetails" runat="server" AlternateText="Details" CommandArgument='<%# Eval("idEmployee") %>' OnCommand="ImageButtonDetails_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
