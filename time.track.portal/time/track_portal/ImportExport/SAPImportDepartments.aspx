<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.SAPImportDepartments" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script type="text/javascript">
        function UploadFile(input) { if (input.value) document.getElementById('<%= ButtonUploadDocument.ClientID %>').click(); }
    </script>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <asp:FileUpload ID="FileUploadDocument" runat="server" />
    <dx:ASPxButton ID="ButtonUploadDocument" runat="server" OnClick="UploadFile" />
    <asp:Label ID="Label1" runat="server" Visible="false" Text="&#10003;" />
    <dx:ASPxButton ID="ButtonImport" runat="server" Enabled="false" OnClick="ButtonImport_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="code" />
            <dx:GridViewDataTextColumn FieldName="name" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
