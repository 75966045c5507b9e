<%@ Page Language="C#" AutoEventWireup="true" Inherits="ApproveMoviments" MasterPageFile="~/Site.Master" %>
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
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMoviments" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataDateColumn FieldName="Date">
                <PropertiesDateEdit DisplayFormatString="dd-MM-yyyy HH:mm" />
            </dx:GridViewDataDateColumn>
            <dx:GridViewDataTextColumn FieldName="Justification" />
            <dx:GridViewDataTextColumn FieldName="Zone" />
            <dx:GridViewDataTextColumn FieldName="WhoApproved" />
            <dx:GridViewDataTextColumn Name="alterarEstado" FieldName="IdMoviments">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonEditPanel" runat="server" AlternateText="Edit" CommandArgument='<%# Eval("IdMoviments") %>' OnCommand="ImageButtonEditPanel_Command" />
                    <dx:ASPxButton ID="ASPxButtonApprove" runat="server" Text="Approve" CommandArgument='<%# Eval("IdMoviments") %>' OnCommand="ButtonApprove_Command" />
                    <dx:ASPxButton ID="ASPxButtonRefuse" runat="server" Text="Refuse" CommandArgument='<%# Eval("IdMoviments") %>' OnCommand="ButtonReject_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
