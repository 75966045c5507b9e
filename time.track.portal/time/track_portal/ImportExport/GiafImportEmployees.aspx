<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.GiafImportEmployees" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="Numero" />
                    <dx:GridViewDataTextColumn FieldName="Nome" />
                    <dx:GridViewDataTextColumn FieldName="Departamento" />
                    <dx:GridViewDataTextColumn FieldName="DataAdmissao" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
