<%@ Page Language="C#" AutoEventWireup="true" Inherits="ScaleServiceDetails" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescr" runat="server" /> <dx:ASPxTextBox ID="ASPxTextBoxDescr" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinColab" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMinColab" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxColab" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditMaxColab" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberOfHoursPerWorkingDay" runat="server" /> <dx:ASPxSpinEdit ID="ASPxSpinEditNumberOfHoursPerWorkingDay" runat="server" />
    <h2><asp:Label ID="Label1" runat="server" /></h2>
    <dx:ASPxGridView ID="ASPxGridViewSchedules" runat="server" KeyFieldName="IdScalesServicesSchedules" OnRowInserting="ASPxGridViewSchedules_RowInserting" OnRowUpdating="ASPxGridViewSchedules_RowUpdating" OnRowDeleting="ASPxGridViewSchedules_RowDeleting" OnRowValidating="ASPxGridViewSchedules_RowValidating" OnInitNewRow="ASPxGridViewSchedules_InitNewRow">
    <SettingsPager Mode="ShowAllRecords" /><Columns>
        <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true" ShowNewButtonInHeader="true"><CustomButtons><dx:GridViewCommandColumnCustomButton ID="gridEditButton" /><dx:GridViewCommandColumnCustomButton ID="deleteButton" /></CustomButtons></dx:GridViewCommandColumn>
        <dx:GridViewDataComboBoxColumn FieldName="IdSchedules"><PropertiesComboBox ValueField="IdSchedules" TextField="Name" /></dx:GridViewDataComboBoxColumn>
        <dx:GridViewDataCheckColumn FieldName="Seg" /><dx:GridViewDataCheckColumn FieldName="Ter" /><dx:GridViewDataCheckColumn FieldName="Qua" /><dx:GridViewDataCheckColumn FieldName="Qui" />
        <dx:GridViewDataCheckColumn FieldName="Sex" /><dx:GridViewDataCheckColumn FieldName="Sab" /><dx:GridViewDataCheckColumn FieldName="Dom" /><dx:GridViewDataCheckColumn FieldName="Fer" />
        <dx:GridViewDataSpinEditColumn FieldName="NumberOfEmpl" /><dx:GridViewDataSpinEditColumn FieldName="NumberOfHoursCompensation" />
    </Columns></dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonDeleteSchedule" runat="server" OnClick="ButtonDeleteSchedule_Click" />
    <h2><asp:Label ID="LabelRules" runat="server" /></h2>
    <dx:ASPxGridView ID="ASPxGridViewRules" runat="server" KeyFieldName="IdScalesServicesRules" OnRowInserting="ASPxGridViewRules_RowInserting" OnRowUpdating="ASPxGridViewRules_RowUpdating" OnRowDeleting="ASPxGridViewRules_RowDeleting" OnRowValidating="ASPxGridViewRules_RowValidating" OnInitNewRow="ASPxGridViewRules_InitNewRow">
    <SettingsPager Mode="ShowAllRecords" /><Columns>
        <dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true" ShowNewButtonInHeader="true"><CustomButtons><dx:GridViewCommandColumnCustomButton ID="gridEditButtonRules" /><dx:GridViewCommandColumnCustomButton ID="deleteButtonRules" /></CustomButtons></dx:GridViewCommandColumn>
        <dx:GridViewDataComboBoxColumn FieldName="IdScalesRules"><PropertiesComboBox TextField="Name" ValueField="Id" /></dx:GridViewDataComboBoxColumn>
        <dx:GridViewDataColorEditColumn FieldName="BackColorAsColor" /><dx:GridViewDataColorEditColumn FieldName="TextColorAsColor" />
        <dx:GridViewDataTextColumn FieldName="Restriction1" /><dx:GridViewDataTextColumn FieldName="Restriction2" />
    </Columns></dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonDeleteRule" runat="server" OnClick="ButtonDeleteRule_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
