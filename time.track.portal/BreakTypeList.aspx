<%@ Page Language="C#" AutoEventWireup="true" Inherits="BreakTypeList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdBreakType" OnRowUpdating="ASPxGridView1_RowUpdating" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating" OnRowInserting="ASPxGridView1_RowInserting"><Columns><dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true" ShowNewButtonInHeader="true" /><dx:GridViewDataTextColumn FieldName="Name" /><dx:GridViewDataTextColumn FieldName="Description" /><dx:GridViewDataTimeEditColumn FieldName="DefaultDuration" /></Columns></dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
</asp:Content>
