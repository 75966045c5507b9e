<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.ApproveEmployees" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="TypeOfApproval">
                <DataItemTemplate><%# GetApprovalTypeText(Eval("TypeOfApproval")) %></DataItemTemplate>
            </dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="alterarEstado" FieldName="IdEmployee">
                <DataItemTemplate>
                    <dx:ASPxButton ID="ButtonAprovar" runat="server" Text="OK" CommandArgument='<%# Eval("IdEmployee") %>' OnCommand="ButtonAprovar_Command" />
                    <dx:ASPxButton ID="ButtonRecusar" runat="server" Text="X" CommandArgument='<%# Eval("IdEmployee") %>' OnCommand="ButtonRecusar_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
