<%@ Page Language="C#" AutoEventWireup="true" Inherits="SportTeamClassList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdSportTeamClasses" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating" OnRowUpdating="ASPxGridView1_RowUpdating"><Columns><dx:GridViewCommandColumn ShowEditButton="true" ShowDeleteButton="true"><CustomButtons><dx:GridViewCommandColumnCustomButton ID="seeButton" /><dx:GridViewCommandColumnCustomButton ID="gridEditButton" /><dx:GridViewCommandColumnCustomButton ID="deleteButton" /></CustomButtons></dx:GridViewCommandColumn><dx:GridViewDataTextColumn FieldName="Name" /><dx:GridViewDataTextColumn FieldName="Code" /><dx:GridViewDataTextColumn FieldName="Enable" /></Columns></dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
