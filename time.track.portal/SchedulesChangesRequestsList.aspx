<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchedulesChangesRequestsList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel000" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server"><Items>
        <dx:ListEditItem Value="0" Text="Pendentes" Selected="true" /><dx:ListEditItem Value="1" Text="Aceites" /><dx:ListEditItem Value="2" Text="Recusadas" /><dx:ListEditItem Value="3" Text="Todas" />
    </Items></dx:ASPxRadioButtonList>
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated"><SettingsPager Mode="ShowAllRecords" /><Columns>
        <dx:GridViewDataDateColumn FieldName="date" />
        <dx:GridViewDataTextColumn FieldName="number1" /><dx:GridViewDataTextColumn FieldName="name1" />
        <dx:GridViewDataTextColumn FieldName="number2" /><dx:GridViewDataTextColumn FieldName="name2" />
        <dx:GridViewDataTextColumn FieldName="status"><DataItemTemplate><asp:Image ID="ImagePending" runat="server" AlternateText="Pending" /><asp:Image ID="ImageApproved" runat="server" AlternateText="Approved" /><asp:Image ID="ImageNotApproved" runat="server" AlternateText="Not approved" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn Name="aceitar"><DataItemTemplate>
            <asp:ImageButton ID="ButtonAprovar" runat="server" AlternateText="Approve" CommandArgument='<%# Eval("id") %>' OnCommand="ButtonAprovar_Command" />
            <asp:ImageButton ID="ButtonRecusar" runat="server" AlternateText="Refuse" CommandArgument='<%# Eval("id") %>' OnCommand="ButtonRecusar_Command" />
            <asp:ImageButton ID="ImageButtonDisapprove" runat="server" AlternateText="Disapprove" CommandArgument='<%# Eval("id") %>' OnCommand="ImageButtonDisapprove_Command" />
        </DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn FieldName="statusSuperior"><DataItemTemplate><asp:Image ID="ImagePendingSuperior" runat="server" AlternateText="Pending" /><asp:Image ID="ImageApprovedSuperior" runat="server" AlternateText="Approved" /><asp:Image ID="ImageNotApprovedSuperior" runat="server" AlternateText="Not approved" /></DataItemTemplate></dx:GridViewDataTextColumn>
        <dx:GridViewDataTextColumn Name="aprovar"><DataItemTemplate>
            <asp:ImageButton ID="ButtonAprovarSuperior" runat="server" AlternateText="Approve" CommandArgument='<%# Eval("id") %>' OnCommand="ButtonAprovarSuperior_Command" />
            <asp:ImageButton ID="ButtonRecusarSuperior" runat="server" AlternateText="Refuse" CommandArgument='<%# Eval("id") %>' OnCommand="ButtonRecusarSuperior_Command" />
            <asp:ImageButton ID="ImageButtonDisapproveSuperior" runat="server" AlternateText="Disapprove" CommandArgument='<%# Eval("id") %>' OnCommand="ImageButtonDisapproveSuperior_Command" />
        </DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns></dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
