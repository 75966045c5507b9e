<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelEmployeesTypeExtraHours" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentTypeExtraHours" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxGridView ID="ASPxGridViewEmployeesTypeExtraHours" runat="server" KeyFieldName="IdTypeExtraHours" OnRowUpdating="ASPxGridViewEmployeesTypeExtraHours_RowUpdating"><Columns><dx:GridViewCommandColumn ShowEditButton="true" /><dx:GridViewDataTextColumn FieldName="Code" /><dx:GridViewDataTextColumn FieldName="Description" /><dx:GridViewDataTextColumn FieldName="Factor" /><dx:GridViewDataTextColumn FieldName="NumberHours" /></Columns></dx:ASPxGridView><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
