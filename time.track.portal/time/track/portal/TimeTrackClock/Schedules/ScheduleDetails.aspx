<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.TimeTrackClock.Schedules.Schedules_ScheduleDetails" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAtive" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAvailableToAll" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWorkHours" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditWorkHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourChangeDay" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditHourChangeDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPreviousDay" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAbrev" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxAbrev" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWorkHours2" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxColor" runat="server" TextField="Name" ValueField="Name" />
    <dx:ASPxLabel ID="ASPxLabelTextColor" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxTextColor" runat="server" TextField="Name" ValueField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCountAsNightHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRestWeek" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRestRequired" runat="server" />
    <asp:Label ID="LabelExempt" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsento" runat="server" OnCheckedChanged="ASPxCheckBoxIsento_CheckedChanged" AutoPostBack="true" />
    <dx:ASPxLabel ID="ASPxLabelPauseTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditPauseTime" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsentWeek" runat="server" OnCheckedChanged="ASPxCheckBoxIsentWeek_CheckedChanged" AutoPostBack="true" />
    <dx:ASPxLabel ID="ASPxLabelWorkWeek" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditWeekWorkHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelToleranceWeekIsento" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceWeekIsento" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxMonthIsento" runat="server" OnCheckedChanged="ASPxCheckBoxMonthIsento_CheckedChanged" AutoPostBack="true" />
    <dx:ASPxLabel ID="ASPxLabelMinMonthWorkHours" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinMonthWorkHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelToleranceMonthIsento" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceMonthIsento" runat="server" />
    <asp:Label ID="Label1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntryHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEntryHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTolBeforeEntry" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceBeforeEntry" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTolAfterEntry" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceAfterEntry" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelOutHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditExitHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTolBeforeOut" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceBeforeExit" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAfterOut" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceAfterExit" runat="server" />
    <asp:Label ID="LabelFixed" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxFirstPeriod" runat="server" OnCheckedChanged="ASPxCheckBoxFirstPeriod_CheckedChanged" AutoPostBack="true" />
    <dx:ASPxLabel ID="ASPxLabelFirstDateFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditFirstDateFixed" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSecondDateFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditSecondDateFixed" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSecondPeriod" runat="server" OnCheckedChanged="ASPxCheckBoxSecondPeriod_CheckedChanged" AutoPostBack="true" />
    <dx:ASPxLabel ID="ASPxLabelSecondDateInitFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditSecondDateInitFixed" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSecondDateEndFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditSecondDateEndFixed" runat="server" />
    <asp:Label ID="Label3" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIgnorePause" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNotDiscount" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditNotDiscountBreakIfWorkLessThan" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdBreaks" OnRowValidating="ASPxGridView1_RowValidating" OnRowInserting="ASPxGridView1_RowInserting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnInitNewRow="ASPxGridView1_InitNewRow"><Columns><dx:GridViewCommandColumn ShowSelectCheckbox="true" ShowEditButton="true" ShowDeleteButton="true" ShowNewButtonInHeader="true" /><dx:GridViewDataTextColumn FieldName="EntryHour" /><dx:GridViewDataTextColumn FieldName="ExitHour" /><dx:GridViewDataTextColumn FieldName="BreakType" /><dx:GridViewDataTextColumn FieldName="Duration" /><dx:GridViewDataTextColumn FieldName="StartExitHour" /><dx:GridViewDataTextColumn FieldName="CountToRemoveLunchHour" /><dx:GridViewDataTextColumn FieldName="ProccessTimeAndMovs" /></Columns></dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteBreak" runat="server" OnClick="ASPxButtonDelete_Click" />
</asp:Content>
