<%@ Page Language="C#" AutoEventWireup="true" Inherits="ApproveVacationsAdmin" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
        <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
        <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVacations" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataDateColumn FieldName="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" />
            <dx:GridViewDataTextColumn FieldName="NumberDays" />
            <dx:GridViewDataTextColumn FieldName="Observations" />
            <dx:GridViewDataTextColumn Name="AlterarEstado" FieldName="IdVacations">
                <DataItemTemplate>
                    <dx:ASPxButton ID="ASPxButtonApprove" runat="server" Text="OK" CommandArgument='<%# Eval("IdVacations") %>' OnCommand="ButtonAprovar_Command" />
                    <dx:ASPxButton ID="ASPxButtonRefuse" runat="server" Text="X" CommandArgument='<%# Eval("IdVacations") %>' OnCommand="ButtonRecusar_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
