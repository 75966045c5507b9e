<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlertExportEmails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" Text="Employees:" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAlertsEmail">
        <Columns>
            <dx:GridViewDataTextColumn Name="Number" FieldName="Number" />
            <dx:GridViewDataTextColumn Name="Name" FieldName="Name" />
            <dx:GridViewDataDateColumn Name="DateSend" FieldName="DateSend" />
            <dx:GridViewDataTextColumn Name="EmailsToSend" FieldName="EmailsToSend" />
            <dx:GridViewDataTextColumn Name="SubjecToSend" FieldName="SubjecToSend" />
            <dx:GridViewDataTextColumn Name="BodyToSend" FieldName="BodyToSend" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
