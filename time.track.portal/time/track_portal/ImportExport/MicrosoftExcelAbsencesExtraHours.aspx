<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.MicrosoftExcelAbsencesExtraHours" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel5" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" /><dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server" SelectedIndex="0"><Items><dx:ListEditItem Value="0" /><dx:ListEditItem Value="1" /><dx:ListEditItem Value="2" /></Items></dx:ASPxRadioButtonList>
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxButton ID="ASPxButtonCreateExcel" runat="server" OnClick="ASPxButtonCreateExcel_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="Numero" />
                    <dx:GridViewDataTextColumn FieldName="Funcionario" />
                    <dx:GridViewDataTextColumn FieldName="Data" />
                    <dx:GridViewDataTextColumn FieldName="Codigo" />
                    <dx:GridViewDataTextColumn FieldName="Duracao" />
                    <dx:GridViewDataTextColumn FieldName="reason" />
                    <dx:GridViewDataTextColumn FieldName="total" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
