<%@ Page Language="C#" AutoEventWireup="true" Inherits="WorkFlow_FormNewAbsences" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonCancel_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonNew_Click" />
    <p><dx:ASPxLabel ID="ASPxLabelDep" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxMotivo" runat="server" OnSelectedIndexChanged="ASPxComboBox1_SelectedIndexChanged" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel5" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit1_DateChanged" />
       <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit2_DateChanged" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelBreakStart" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditStart" runat="server" />
       <dx:ASPxLabel ID="ASPxLabelBreakEnd" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditEnd" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxTextBox ID="ASPxLabelNumberDay" runat="server" ReadOnly="true" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel4" runat="server" /> <dx:ASPxMemo ID="ASPxMemoObservacoes" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel7" runat="server" /> <dx:ASPxMemo ID="ASPxMemoJustificacao" runat="server" /></p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idAbsencesJustification" OnRowDeleting="ASPxGridView1_RowDeleting">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true"><CustomButtons><dx:GridViewCommandColumnCustomButton ID="deleteButton" /></CustomButtons></dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="justificationName" />
            <dx:GridViewDataTextColumn Name="Download" FieldName="idAbsencesJustification">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonDownload" runat="server" AlternateText="Download" CommandArgument='<%# Eval("idAbsencesJustification") %>' OnCommand="ImageButtonDownload_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxUploadControl ID="UploadControl" runat="server" ShowUploadButton="true" OnFileUploadComplete="UploadFile" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
