<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelTraining" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelName" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelDescripton" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxDescripton" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxEfficiency" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxCheckBox ID="ASPxCheckBoxPresence" runat="server"></dx:ASPxCheckBox><br />
            <dx:ASPxLabel ID="ASPxLabelDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditTrainingDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelNumberOfHours" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxNumberOfHours" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelArea" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxArea" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelInitiative" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxInitiative" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxSchedule" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelEntityName" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxEntityName" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelCertified" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxCertified" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelTheme" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxTheme" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelEntity" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxEntity" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxLabel ID="ASPxLabelValueTraining" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxTextBox ID="ASPxTextBoxValueTraining" runat="server"></dx:ASPxTextBox><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
