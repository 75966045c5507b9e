<%@ Page Language="C#" AutoEventWireup="true" Inherits="WarningDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/Common_Loading.ascx" TagPrefix="uc" TagName="Loading" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <uc:Loading ID="Loading1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <div>
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAddNewWarning_Click" />
    </div>
    <div>
        <dx:ASPxLabel ID="ASPxLabel6" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxTitle" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel4" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEditDatePublish" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxSendEmail" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><dx:ASPxMemo ID="ASPxMemo1" runat="server" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdWarningsDocuments" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback"
        OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true" ShowNewButtonInHeader="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerDownloadButton" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="DocumentName" />
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
    <dx:ASPxUploadControl ID="ASPxUploadDocument" runat="server" OnFileUploadComplete="ASPxUploadDocument_FileUploadComplete" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" ShowUploadButton="true" OnFileUploadComplete="UploadControl_FileUploadComplete" />
</asp:Content>
