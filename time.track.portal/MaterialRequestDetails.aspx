<%@ Page Language="C#" AutoEventWireup="true" Inherits="MaterialRequestDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonCancel_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonNew_Click" />
    </div>
    <div>
        <dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelSize" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxSize" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelMaterialRequestOptions" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxMaterialRequestOptions" runat="server" TextField="Name" ValueField="IdMaterialRequestOptions" />
        <dx:ASPxLabel ID="ASPxLabelQuantity" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxQuantity" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
        <dx:ASPxMemo ID="ASPxMemoDescription" runat="server" />
    </div>
    <asp:Label ID="LabelMessages" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelMessage" runat="server" />
        <dx:ASPxTextBox ID="ASPxTexTBoxMessage" runat="server" />
        <dx:ASPxButton ID="ASPxButtonAddMessage" runat="server" OnClick="ASPxButtonAddMessage_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridViewMaterialRequestMessages" runat="server" KeyFieldName="IdMaterialRequestMessages">
        <Columns>
            <dx:GridViewDataComboBoxColumn FieldName="IdEmployees">
                <PropertiesComboBox TextField="Name" ValueField="IdEmployees" />
            </dx:GridViewDataComboBoxColumn>
            <dx:GridViewDataTextColumn FieldName="Message" />
            <dx:GridViewDataDateColumn FieldName="CreatedAt" />
        </Columns>
    </dx:ASPxGridView>
    <asp:Label ID="LabelFiles" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewMaterialRequestFiles" runat="server" KeyFieldName="IdMaterialRequestFiles">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="FileName" />
            <dx:GridViewDataTextColumn FieldName="IdMaterialRequestFiles">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonDownload" runat="server" AlternateText="Download" CommandArgument='<%# Eval("IdMaterialRequestFiles") %>' OnCommand="ImageButtonDownload_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
    <dx:ASPxUploadControl ID="UploadControl" runat="server" ShowUploadButton="true" OnFileUploadComplete="UploadFile" />
</asp:Content>
