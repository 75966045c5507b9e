<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.TSRImport" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <h2><asp:Label ID="Label1" runat="server" /></h2>
            <dx:ASPxUploadControl ID="ASPxUploadControl1" runat="server" OnFileUploadComplete="ASPxUploadControl1_FileUploadComplete" />
            <dx:ASPxButton ID="ASPxButtonConsult1" runat="server" Text="Consult" OnClick="ASPxButtonConsult1_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id" SettingsBehavior-AllowFocusedRow="true" Visible="false">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="id" />
                    <dx:GridViewDataTextColumn FieldName="name" />
                    <dx:GridViewDataTimeEditColumn FieldName="h1" />
                    <dx:GridViewDataTimeEditColumn FieldName="h2" />
                    <dx:GridViewDataTimeEditColumn FieldName="h3" />
                    <dx:GridViewDataTimeEditColumn FieldName="h4" />
                </Columns>
            </dx:ASPxGridView>
            <dx:ASPxButton ID="ASPxButton9" runat="server" OnClick="ASPxButton9_Click" />
            <dx:ASPxButton ID="ASPxButton1" runat="server" Enabled="false" OnClick="ButtonImport_Click" />
            <h2><asp:Label ID="Label3" runat="server" /></h2>
            <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
            <dx:ASPxGridView ID="ASPxGridView2" runat="server" KeyFieldName="id" SettingsBehavior-AllowFocusedRow="true" Visible="false">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="id" />
                    <dx:GridViewDataTextColumn FieldName="year" />
                    <dx:GridViewDataTextColumn FieldName="month" />
                    <dx:GridViewDataTextColumn FieldName="day" />
                    <dx:GridViewDataTextColumn FieldName="employee" />
                    <dx:GridViewDataTextColumn FieldName="emplName" />
                    <dx:GridViewDataTextColumn FieldName="schedule" />
                    <dx:GridViewDataTextColumn FieldName="idSchedule" Visible="false" />
                </Columns>
            </dx:ASPxGridView>
            <dx:ASPxButton ID="ASPxButton3" runat="server" OnClick="ASPxButton3_Click" />
            <dx:ASPxButton ID="ASPxButton2" runat="server" Enabled="false" OnClick="ASPxButton2_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
