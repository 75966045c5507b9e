<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.Employees.Employees_EmployeeMovements" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>
        function showPanelAddMovements() { window.location = '<%= ResolveUrl("~/time/track_portal/Employees/PanelAddMoviments.aspx") %>'; }
        function showPanelEditMovements() { window.location = '<%= ResolveUrl("~/time/track_portal/Employees/PanelEditMoviments.aspx") %>'; }
    </script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabel6" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" ValueType="System.Int32" />
        <dx:ASPxTextBox ID="ASPxTextBox1" runat="server" Visible="false" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
        <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" OnClick="ASPxButtonRecalc_Click" />
        <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" OnPreRender="ASPxGridView1_PreRender">
        <Columns>
            <dx:GridViewDataTextColumn Name="edit" FieldName="day">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonEditPanel" runat="server" AlternateText="Edit" CommandArgument='<%# Eval("day") %>' OnCommand="ImageButtonEditPanel_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="day" />
            <dx:GridViewDataTextColumn FieldName="mov1" />
            <dx:GridViewDataTextColumn FieldName="mov2" />
            <dx:GridViewDataTextColumn FieldName="mov3" />
            <dx:GridViewDataTextColumn FieldName="mov4" />
            <dx:GridViewDataTextColumn FieldName="mov5" />
            <dx:GridViewDataTextColumn FieldName="mov6" />
            <dx:GridViewDataTextColumn FieldName="mov7" />
            <dx:GridViewDataTextColumn FieldName="mov8" />
            <dx:GridViewDataTextColumn FieldName="mov9" />
            <dx:GridViewDataTextColumn FieldName="mov10" />
            <dx:GridViewDataTextColumn FieldName="sheduleName" />
            <dx:GridViewDataTextColumn FieldName="totHoursScales" />
            <dx:GridViewDataTextColumn FieldName="nHorasEfe" />
            <dx:GridViewDataTextColumn FieldName="justFunc" />
            <dx:GridViewDataTextColumn FieldName="justRH" />
            <dx:GridViewDataTextColumn FieldName="terminal" />
            <dx:GridViewDataTextColumn Name="closed" FieldName="closed">
                <DataItemTemplate>
                    <asp:Image ID="ImageApp" runat="server" AlternateText="Validated" />
                    <asp:Image ID="ImageNotApp" runat="server" AlternateText="Not validated" />
                    <asp:Image ID="ImageclosedToEmployees" runat="server" AlternateText="Closed to employees" />
                    <asp:Image ID="ImageNotclosedToEmployees" runat="server" AlternateText="Open to employees" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <div>
        <dx:ASPxButton ID="ASPxButtonValid" runat="server" OnClick="ButtonValidar_Click" />
        <dx:ASPxButton ID="ASPxButtonInvalid" runat="server" OnClick="ButtonDesValidar_Click" />
        <dx:ASPxButton ID="ASPxButtonValidToEmployees" runat="server" OnClick="ASPxButtonValidToEmployees_Click" />
        <dx:ASPxButton ID="ASPxButtonInvalidToEmployees" runat="server" OnClick="ASPxButtonInvalidToEmployees_Click" />
    </div>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
