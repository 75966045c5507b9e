<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.EticadataApiImportEmployees" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabelURLLogin" runat="server" Text="URL login:" /><dx:ASPxTextBox ID="ASPxTextBoxURLLogin" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelURLOpen" runat="server" Text="URL open company:" /><dx:ASPxTextBox ID="ASPxTextBoxURLOpen" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelURLEmployees" runat="server" Text="URL employees:" /><dx:ASPxTextBox ID="ASPxTextBoxURLEmployees" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelLogin" runat="server" Text="Login:" /><dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelPassword" runat="server" Text="Password:" /><dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" Password="true" />
            <dx:ASPxLabel ID="ASPxLabelServer" runat="server" Text="Server:" /><dx:ASPxTextBox ID="ASPxTextBoxServer" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelSystem" runat="server" Text="System:" /><dx:ASPxTextBox ID="ASPxTextBoxSystem" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelCompanyCode" runat="server" Text="Company:" /><dx:ASPxTextBox ID="ASPxTextBoxCompanyCode" runat="server" />
            <dx:ASPxLabel ID="ASPxLabelExerciseCode" runat="server" Text="Exercise:" /><dx:ASPxTextBox ID="ASPxTextBoxExerciseCode" runat="server" />
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="number" />
                    <dx:GridViewDataTextColumn FieldName="name" />
                    <dx:GridViewDataTextColumn FieldName="address" />
                    <dx:GridViewDataTextColumn FieldName="postalCode" />
                    <dx:GridViewDataTextColumn FieldName="city" />
                    <dx:GridViewDataTextColumn FieldName="phone" />
                    <dx:GridViewDataTextColumn FieldName="cellphone" />
                    <dx:GridViewDataTextColumn FieldName="email" />
                    <dx:GridViewDataTextColumn FieldName="enable" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
