<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.ServiceDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" />
        <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
        <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxType_SelectedIndexChanged" TextField="Name" />
        <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBox1" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxAtive" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
        <dx:ASPxTimeEdit ID="ASPxTimeEditDuration" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
        <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDays" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxRepeat" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxRepeat_CheckedChanged" />
        <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
        <dx:ASPxDateEdit ID="ASPxDateEditDate" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelDaysToRepeat" runat="server" />
        <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" SelectionMode="CheckColumn" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
        <dx:ASPxCheckBox ID="ASPxCheckBoxRepeatX" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxRepeatX_CheckedChanged" />
        <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
        <dx:ASPxTimeEdit ID="ASPxTimeEdit1" runat="server" />
        <dx:ASPxLabel ID="ASPxLabel10" runat="server" />
        <dx:ASPxTimeEdit ID="ASPxTimeEdit2" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxoneTimePerMonth" runat="server" />
        <dx:ASPxLabel ID="ASPxLabeldayOfMonth" runat="server" />
        <dx:ASPxSpinEdit ID="ASPxSpinEditdayOfMonth" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxOnlyFromLastExport" runat="server" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxAllEmployees" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelCompanyNumber" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxCompanyNumber" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelFileName" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxFileName" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelApiUrl" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxApiUrl" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelSqlInstance" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxSqlInstance" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelSqlDatabase" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxSqlDatabase" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelSqlLogin" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxSqlLogin" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelSqlPass" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxSqlPass" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
