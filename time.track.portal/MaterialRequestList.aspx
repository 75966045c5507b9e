<%@ Page Language="C#" AutoEventWireup="true" Inherits="MaterialRequestList" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel000" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
        <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" SelectedIndex="0">
            <Items>
                <dx:ListEditItem Value="-1" />
                <dx:ListEditItem Value="0" />
                <dx:ListEditItem Value="1" />
                <dx:ListEditItem Value="2" />
            </Items>
        </dx:ASPxRadioButtonList>
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMaterialRequest" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewCommandColumn>
                <CustomButtons><dx:GridViewCommandColumnCustomButton ID="editButton" /></CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
            <dx:GridViewDataComboBoxColumn FieldName="IdMaterialRequestOptions"><PropertiesComboBox TextField="Name" ValueField="IdMaterialRequestOptions" /></dx:GridViewDataComboBoxColumn>
            <dx:GridViewDataTextColumn FieldName="Status">
                <DataItemTemplate>
                    <asp:Image ID="ImagePending" runat="server" AlternateText="Pending" />
                    <asp:Image ID="ImageApproved" runat="server" AlternateText="Approved" />
                    <asp:Image ID="ImageNotApproved" runat="server" AlternateText="Rejected" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="alterarEstado" FieldName="IdMaterialRequest">
                <DataItemTemplate>
                    <asp:ImageButton ID="ButtonAprovar" runat="server" AlternateText="Approve" CommandArgument='<%# Eval("IdMaterialRequest") %>' OnCommand="ButtonAprovar_Command" />
                    <asp:ImageButton ID="ButtonRecusar" runat="server" AlternateText="Refuse" CommandArgument='<%# Eval("IdMaterialRequest") %>' OnCommand="ButtonRecusar_Command" />
                    <asp:ImageButton ID="ImageButtonDisapprove" runat="server" AlternateText="Disapprove" CommandArgument='<%# Eval("IdMaterialRequest") %>' OnCommand="ImageButtonDisapprove_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
