<%@ Page Language="C#" AutoEventWireup="true" Inherits="ContactsList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployees">
                <Columns>
                    <dx:GridViewDataTextColumn FieldName="Number" />
                    <dx:GridViewDataTextColumn FieldName="Name" />
                    <dx:GridViewDataTextColumn FieldName="DepartmentName" />
                    <dx:GridViewDataTextColumn FieldName="Employee.CompanyEmailDecrypt" Caption="Email" />
                    <dx:GridViewDataTextColumn FieldName="Employee.PersonalMobilePhoneDecrypt" Caption="Mobile" />
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
