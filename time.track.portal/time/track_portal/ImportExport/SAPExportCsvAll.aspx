<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ImportExport.SAPExportCsvAll" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel5" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" Text="Quantity:" />
            <dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server" SelectedIndex="0">
                <Items><dx:ListEditItem Text="Days" Value="0" /><dx:ListEditItem Text="Hours" Value="1" /></Items>
            </dx:ASPxRadioButtonList>
            <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
            <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server">
                <Columns>
                    <dx:GridViewDataTextColumn Name="rhEmployeeNumber" FieldName="rhEmployeeNumber" />
                    <dx:GridViewDataTextColumn Name="name" FieldName="emplName" />
                    <dx:GridViewDataTextColumn Name="codereason" FieldName="codereason" />
                    <dx:GridViewDataTextColumn Name="reasonName" FieldName="reasonName" />
                    <dx:GridViewDataTextColumn Name="startDate" FieldName="date" />
                    <dx:GridViewDataTextColumn Name="quantity" FieldName="quantity" />
                    <dx:GridViewDataTextColumn Name="timespan" FieldName="timespan" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
