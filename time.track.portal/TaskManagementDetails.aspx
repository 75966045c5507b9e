<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_TaskManagementDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <p><dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelCode" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
       <dx:ASPxLabel ID="ASPxLabelcodeAuxiliar" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxcodeAuxiliar" runat="server" /></p>
    <p><dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" Checked="true" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelNameDevice" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxNameDevice" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelCostCenter" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxCostCenter" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabel6" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelCard" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxCard" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelUnit" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxUnit" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelIndexType" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxIndexType" runat="server" />
       <dx:ASPxLabel ID="ASPxLabelIndexValue" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxIndexValue" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelProfile" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxProfile" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelExpectedHours" runat="server" /> <dx:ASPxTimeEdit ID="ASPxTimeEditExpectedHours" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelMinEmployees" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMinEmployees" runat="server" Number="0" />
       <dx:ASPxLabel ID="ASPxLabelMaxEmployees" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxEmployees" runat="server" Number="0" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelBarcodeNumber" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxBarcodeNumber" runat="server" />
       <dx:ASPxButton ID="ASPxButtonGenerateBarcode" runat="server" OnClick="ASPxButtonGenerateBarcode_Click" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelObservations" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxObservations" runat="server" /></p>
    <p><dx:ASPxImage ID="ASPxImagePhoto" runat="server" />
       <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
       <dx:ASPxButton ID="ASPxButtonDeletePhoto" runat="server" OnClick="ASPxButtonDeletePhoto_Click" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelMachines" runat="server" /> <dx:ASPxCheckBoxList ID="ASPxCheckBoxListMachines" runat="server" /></p>
    <p><dx:ASPxLabel ID="ASPxLabelSectors" runat="server" /> <dx:ASPxCheckBoxList ID="ASPxCheckBoxListSectors" runat="server" /></p>
</asp:Content>
