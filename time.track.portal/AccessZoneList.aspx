<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccessZoneList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAccessZones" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating">
            <Columns>
                <dx:GridViewCommandColumn ShowEditButton="true" ShowDeleteButton="true" />
                <dx:GridViewDataTextColumn FieldName="Code" />
                <dx:GridViewDataTextColumn FieldName="Name" />
                <dx:GridViewDataTextColumn FieldName="Description" />
                <dx:GridViewDataSpinEditColumn FieldName="MaxCapacity" />
                <dx:GridViewDataCheckColumn FieldName="Enable" />
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
