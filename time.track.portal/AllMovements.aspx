<%@ Page Language="C#" AutoEventWireup="true" Inherits="AllMovements" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel000" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idMoviments" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" OnRowDeleting="ASPxGridView1_RowDeleting">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataDateColumn FieldName="date">
                <PropertiesDateEdit DisplayFormatString="dd-MM-yyyy HH:mm" />
            </dx:GridViewDataDateColumn>
            <dx:GridViewDataTextColumn FieldName="mtName" />
            <dx:GridViewDataTextColumn FieldName="deviceName" />
            <dx:GridViewDataTextColumn FieldName="zone" />
            <dx:GridViewDataTextColumn FieldName="streetName" />
            <dx:GridViewDataTextColumn FieldName="justification" />
            <dx:GridViewDataTextColumn Name="coordinates" FieldName="coordinates">
                <DataItemTemplate>
                    <asp:Image ID="ImageButtonCoordinates" runat="server" AlternateText='<%# Eval("coordinates") %>' />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
