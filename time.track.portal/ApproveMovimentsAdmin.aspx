<%@ Page Language="C#" AutoEventWireup="true" Inherits="ApproveMovimentsAdmin" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>
        function showPanelNew() { window.location = '<%= ResolveUrl("~/time/track_portal/Employees/PanelAddMoviments.aspx") %>'; }
        function showPanelAddMovements() { window.location = '<%= ResolveUrl("~/time/track_portal/Employees/PanelAddMovimentsMultipleEmployees.aspx") %>'; }
    </script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
        <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idMoviments" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn Name="state" FieldName="approved">
                <DataItemTemplate>
                    <asp:Image ID="ImageNotApproved" runat="server" AlternateText="Not approved" />
                    <asp:Image ID="ImageApproved" runat="server" AlternateText="Approved" />
                    <asp:Image ID="ImageAlreadyApproved" runat="server" AlternateText="Already approved" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataDateColumn FieldName="date">
                <PropertiesDateEdit DisplayFormatString="dd-MM-yyyy HH:mm" />
            </dx:GridViewDataDateColumn>
            <dx:GridViewDataTextColumn FieldName="deviceName" />
            <dx:GridViewDataTextColumn FieldName="justification" />
            <dx:GridViewDataTextColumn FieldName="zone" />
            <dx:GridViewDataTextColumn FieldName="nameApprovals" />
            <dx:GridViewDataTextColumn Name="alterarEstado" FieldName="idMoviments">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonEditPanel" runat="server" AlternateText="Edit" CommandArgument='<%# Eval("idMoviments") %>' OnCommand="ImageButtonEditPanel_Command" />
                    <asp:ImageButton ID="ButtonAprovar" runat="server" AlternateText="Approve" CommandArgument='<%# Eval("idMoviments") + ";" + Eval("idEmployees") + ";" + Eval("name") + ";" + Eval("date", "{0:yyyy-MM-dd HH:mm:ss}") %>' OnCommand="ButtonAprovar_Command" />
                    <asp:ImageButton ID="ButtonRecusar" runat="server" AlternateText="Reject" CommandArgument='<%# Eval("idMoviments") + ";" + Eval("idEmployees") + ";" + Eval("name") + ";" + Eval("date", "{0:yyyy-MM-dd HH:mm:ss}") %>' OnCommand="ButtonRecusar_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
