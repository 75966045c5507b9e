<%@ Page Language="C#" AutoEventWireup="true" Inherits="GesAutarquia" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="Number" />
                    <dx:GridViewDataTextColumn FieldName="Name" />
                    <dx:GridViewDataTextColumn FieldName="Date" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
