<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.SendysImport" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="CodFirma" />
                    <dx:GridViewDataTextColumn FieldName="AnoFirma" />
                    <dx:GridViewDataTextColumn FieldName="NumEmp" />
                    <dx:GridViewDataTextColumn FieldName="NomeEmp" />
                    <dx:GridViewDataTextColumn FieldName="Dep" />
                    <dx:GridViewDataTextColumn FieldName="SubDep" />
                    <dx:GridViewDataTextColumn FieldName="DataAdmissao" />
                    <dx:GridViewDataTextColumn FieldName="DataDemissao" />
                    <dx:GridViewDataTextColumn FieldName="CodSituacaoEmp" />
                    <dx:GridViewDataTextColumn FieldName="UltimaAlteracao" />
                    <dx:GridViewDataTextColumn FieldName="LoginUltimaAlteracao" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
