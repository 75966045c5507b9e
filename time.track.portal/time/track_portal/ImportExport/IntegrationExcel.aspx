<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.IntegrationExcel" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
            <dx:ASPxButton ID="ASPxButtonExportTemplate" runat="server" Text="Template" OnClick="ASPxButtonExportTemplate_Click" />
            <dx:ASPxButton ID="ASPxButtonExportCurrentExcel" runat="server" Text="Export employees" OnClick="ASPxButtonExportCurrentExcel_Click" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxAddEmployee" runat="server" Text="Add employees" />
            <dx:ASPxCheckBox ID="ASPxCheckBoxUpdateEmployees" runat="server" Text="Update employees" />
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
