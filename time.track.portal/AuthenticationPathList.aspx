<%@ Page Language="C#" AutoEventWireup="true" Inherits="AuthenticationPathList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAuthenticationPath" OnRowDeleting="ASPxGridView1_RowDeleting" >
            <Columns>
                <dx:GridViewCommandColumn ShowSelectCheckbox="false" ShowNewButtonInHeader="false" ShowEditButton="false" ShowDeleteButton="true" />
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
