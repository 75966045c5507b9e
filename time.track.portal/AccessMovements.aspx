<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccessMovements" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMoviments">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="Number" />
                    <dx:GridViewDataTextColumn FieldName="Name" />
                    <dx:GridViewDataTextColumn FieldName="DepartmentName" />
                    <dx:GridViewDataDateColumn FieldName="Date"><PropertiesDateEdit DisplayFormatString="g" /></dx:GridViewDataDateColumn>
                    <dx:GridViewDataComboBoxColumn FieldName="Device"><PropertiesComboBox TextField="Name" ValueField="IdDevices" /></dx:GridViewDataComboBoxColumn>
                    <dx:GridViewDataTextColumn FieldName="Justification" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
