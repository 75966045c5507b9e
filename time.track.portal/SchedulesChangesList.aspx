<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchedulesChangesList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdSchedulesChange" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated"><Columns>
        <dx:GridViewDataTextColumn FieldName="Number" /><dx:GridViewDataTextColumn FieldName="Name" /><dx:GridViewDataDateColumn FieldName="Date" />
        <dx:GridViewDataTextColumn FieldName="ScheduleBeforeName" /><dx:GridViewDataTextColumn FieldName="ScheduleAfterName" />
        <dx:GridViewDataTextColumn FieldName="Status"><DataItemTemplate><asp:Image ID="ImagePending" runat="server" AlternateText="Pending" /><asp:Image ID="ImageApproved" runat="server" AlternateText="Approved" /><asp:Image ID="ImageNotApproved" runat="server" AlternateText="Not approved" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn Name="alterarEstado"><DataItemTemplate>
            <asp:ImageButton ID="ButtonAprovar" runat="server" AlternateText="Approve" CommandArgument='<%# Eval("IdSchedulesChange") %>' OnCommand="ButtonAprovar_Command" />
            <asp:ImageButton ID="ButtonRecusar" runat="server" AlternateText="Refuse" CommandArgument='<%# Eval("IdSchedulesChange") %>' OnCommand="ButtonRecusar_Command" />
            <asp:ImageButton ID="ImageButtonDisapprove" runat="server" AlternateText="Disapprove" CommandArgument='<%# Eval("IdSchedulesChange") %>' OnCommand="ImageButtonDisapprove_Command" />
        </DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns></dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
