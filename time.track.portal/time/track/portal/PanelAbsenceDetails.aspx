<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.PanelAbsenceDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <p><dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelReason" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxMotivo" runat="server" TextField="Name" ValueField="IdReasons" ValueType="System.Guid" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelDateStart" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditStartHour" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelDateEnd" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditEndHour" runat="server" /></p>
    <p><dx:ASPxCheckBox ID="ASPxCheckBoxDaysFollow" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelDescription" runat="server" /> <dx:ASPxMemo ID="ASPxMemoDescription" runat="server" /></p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAbsencesJustification" OnRowDeleting="ASPxGridView1_RowDeleting">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="JustificationName" />
            <dx:GridViewDataTextColumn FieldName="IdAbsencesJustification">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonDownload" runat="server" AlternateText="Download" CommandArgument='<%# Eval("IdAbsencesJustification") %>' OnCommand="ImageButtonDownload_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxUploadControl ID="UploadControl" runat="server" ShowUploadButton="true" OnFileUploadComplete="UploadFile" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
