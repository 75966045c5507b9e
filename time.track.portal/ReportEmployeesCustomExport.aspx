<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportEmployeesCustomExport" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="Profession" />
            <dx:GridViewDataDateColumn FieldName="DateBirth" />
            <dx:GridViewDataDateColumn FieldName="JoinDate" />
            <dx:GridViewDataTextColumn FieldName="Address" />
            <dx:GridViewDataTextColumn FieldName="PostalCode" />
            <dx:GridViewDataTextColumn FieldName="CompanyEmail" />
            <dx:GridViewDataTextColumn FieldName="PersonalEmail" />
            <dx:GridViewDataTextColumn FieldName="PersonalMobilePhone" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
