<%@ Page Language="C#" AutoEventWireup="true" Inherits="WarningList" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div><dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" /></div>
    <dx:ASPxGridView ID="ASPxGridViewWarnings" runat="server" KeyFieldName="IdWarnings" OnCustomButtonCallback="ASPxGridViewWarnings_CustomButtonCallback"
        OnRowDeleting="ASPxGridViewWarnings_RowDeleting" OnRowUpdating="ASPxGridViewWarnings_RowUpdating" OnRowValidating="ASPxGridViewWarnings_RowValidating">
        <Columns>
            <dx:GridViewCommandColumn ShowDeleteButton="true">
                <CustomButtons><dx:GridViewCommandColumnCustomButton ID="processOnServerButtonEdit" /></CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Title" />
            <dx:GridViewDataDateColumn FieldName="PublishDate" />
            <dx:GridViewDataTextColumn FieldName="IdEmployees" Visible="false" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
