<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.LogosPortal.ReturnCard" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabelCardNumber" runat="server" Text="Card number" /> <dx:ASPxTextBox ID="ASPxTextBoxCardNumber" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVisitorCardRequisition">
            <Columns>
                <dx:GridViewDataTextColumn FieldName="Number" />
            </Columns>
            </dx:ASPxGridView>
            <dx:ASPxCheckBox ID="ASPxCheckBoxDisableVisitor" runat="server" Text="Disable visitor" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxRemoveFromDevice" runat="server" Text="Remove from device" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxDisassociateVisitor" runat="server" Text="Disassociate visitor" />
            <dx:ASPxButton ID="ASPxButtonReturn" runat="server" Text="Return" OnClick="ASPxButtonReturn_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
