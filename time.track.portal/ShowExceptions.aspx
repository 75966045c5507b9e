<%@ Page Language="C#" AutoEventWireup="true" Inherits="Schedules_ShowExceptions" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="gridExceptionList" runat="server" KeyFieldName="idException">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="number" />
                    <dx:GridViewDataTextColumn FieldName="name" />
                    <dx:GridViewDataTextColumn FieldName="dep" />
                    <dx:GridViewDataDateColumn FieldName="date"><PropertiesDateEdit DisplayFormatString="g" /></dx:GridViewDataDateColumn>
                    <dx:GridViewDataTextColumn FieldName="nameException" />
                    <dx:GridViewDataTextColumn FieldName="comments" />
                    <dx:GridViewDataCheckColumn FieldName="trated" />
                    <dx:GridViewDataCheckColumn FieldName="ignored" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
