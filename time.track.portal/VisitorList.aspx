<%@ Page Language="C#" AutoEventWireup="true" Inherits="VisitorList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxButton ID="ASPxButtonNew" runat="server" Text="New" OnClick="ButtonNew_Click" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxDisable" runat="server" Text="Inactive" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDisable_CheckedChanged" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVisitors" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" OnCustomButtonInitialize="ASPxGridView1_CustomButtonInitialize" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback">
            <Columns>
                <dx:GridViewCommandColumn><CustomButtons><dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" /><dx:GridViewCommandColumnCustomButton ID="processOnServerCustomButtonEnable" Text="Enable" /><dx:GridViewCommandColumnCustomButton ID="processOnServerCustomButtonDisable" Text="Disable" /></CustomButtons></dx:GridViewCommandColumn>
                <dx:GridViewDataTextColumn FieldName="Number" />
                <dx:GridViewDataTextColumn FieldName="Name" />
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
