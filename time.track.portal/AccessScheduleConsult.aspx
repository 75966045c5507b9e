<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccessScheduleConsult" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged">
        <Items><dx:ListEditItem Value="0" Text="Horários dos funcionários" Selected="true" /><dx:ListEditItem Value="1" Text="Funcionários sem horário" /></Items>
    </dx:ASPxRadioButtonList>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
    <SettingsPager Mode="ShowAllRecords" />
    <Columns>
        <dx:GridViewDataTextColumn FieldName="Number" />
        <dx:GridViewDataTextColumn FieldName="Name" />
        <dx:GridViewDataTextColumn FieldName="AccessSchedule" />
        <dx:GridViewDataDateColumn FieldName="StartDate" />
        <dx:GridViewDataDateColumn FieldName="EndDate" />
    </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
