<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportTaskManagementByDepartment" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <p><dx:ASPxLabel ID="ASPxLabelCostCenter" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" Tree="CostCenterTasks" /></p>
            <p><dx:ASPxLabel ID="ASPxLabelDeparment" runat="server" /> <uc:SelectionTree ID="SelectionTree1" runat="server" /></p>
            <p><dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
               <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" /></p>
            <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
