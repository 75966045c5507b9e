<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportEmployeesDaysClosed" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxOnlyDaysClosed" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataDateColumn FieldName="Date" />
            <dx:GridViewDataCheckColumn FieldName="Closed" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
