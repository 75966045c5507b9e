<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTrackPortalNov20.WorkFlow_Vacations" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script src="<%= ResolveUrl("~/TimeTrackPortalNov20/VacationsMap.js") %>"></script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <div>
        <dx:ASPxLabel ID="ASPxLabel19" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /><dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" ValueType="System.Int32" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" Text="Consult" OnClick="ASPxButtonConsult_Click" />
        <dx:ASPxCheckBox ID="ASPxCheckBoxShowPopups" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowPopups_CheckedChanged" />
    </div>
    <div>
        <dx:ASPxLabel ID="ASPxLabel23" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxJustAbs" runat="server"><Items><dx:ListEditItem Text="F" /></Items></dx:ASPxComboBox>
        <span onchange="setVacationsAction(event.target.value)"><dx:ASPxComboBox ID="ASPxComboBoxAction" runat="server" ValueType="System.Int32" /></span>
        <span onclick="setVacationsAction(3)"><dx:ASPxButton ID="ASPxButtonMarkVacations" runat="server" AutoPostBack="false" /></span>
        <span onclick="setVacationsAction(9)"><dx:ASPxButton ID="ASPxButtonMarkHalfVacations" runat="server" AutoPostBack="false" /></span>
        <span onclick="setVacationsAction(1)"><dx:ASPxButton ID="ASPxButtonUnMarkVacations" runat="server" AutoPostBack="false" /></span>
        <span onclick="setVacationsAction(2)"><dx:ASPxButton ID="ASPxButtonApproveVacations" runat="server" AutoPostBack="false" /></span>
    </div>
    <dx:ASPxGridView ID="ASPxGridViewScalesEdit" runat="server" KeyFieldName="name" OnHtmlDataCellPrepared="ASPxGridViewScalesEdit_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridViewScalesEdit_HtmlRowCreated">
        <SettingsPager Mode="ShowAllRecords" />
        <SettingsBehavior AllowSort="false" />
        <Columns>
            <dx:GridViewDataTextColumn FieldName="name" Caption=" " />
            <dx:GridViewDataTextColumn FieldName="day1" Caption="1" />
            <dx:GridViewDataTextColumn FieldName="day2" Caption="2" />
            <dx:GridViewDataTextColumn FieldName="day3" Caption="3" />
            <dx:GridViewDataTextColumn FieldName="day4" Caption="4" />
            <dx:GridViewDataTextColumn FieldName="day5" Caption="5" />
            <dx:GridViewDataTextColumn FieldName="day6" Caption="6" />
            <dx:GridViewDataTextColumn FieldName="day7" Caption="7" />
            <dx:GridViewDataTextColumn FieldName="day8" Caption="8" />
            <dx:GridViewDataTextColumn FieldName="day9" Caption="9" />
            <dx:GridViewDataTextColumn FieldName="day10" Caption="10" />
            <dx:GridViewDataTextColumn FieldName="day11" Caption="11" />
            <dx:GridViewDataTextColumn FieldName="day12" Caption="12" />
            <dx:GridViewDataTextColumn FieldName="day13" Caption="13" />
            <dx:GridViewDataTextColumn FieldName="day14" Caption="14" />
            <dx:GridViewDataTextColumn FieldName="day15" Caption="15" />
            <dx:GridViewDataTextColumn FieldName="day16" Caption="16" />
            <dx:GridViewDataTextColumn FieldName="day17" Caption="17" />
            <dx:GridViewDataTextColumn FieldName="day18" Caption="18" />
            <dx:GridViewDataTextColumn FieldName="day19" Caption="19" />
            <dx:GridViewDataTextColumn FieldName="day20" Caption="20" />
            <dx:GridViewDataTextColumn FieldName="day21" Caption="21" />
            <dx:GridViewDataTextColumn FieldName="day22" Caption="22" />
            <dx:GridViewDataTextColumn FieldName="day23" Caption="23" />
            <dx:GridViewDataTextColumn FieldName="day24" Caption="24" />
            <dx:GridViewDataTextColumn FieldName="day25" Caption="25" />
            <dx:GridViewDataTextColumn FieldName="day26" Caption="26" />
            <dx:GridViewDataTextColumn FieldName="day27" Caption="27" />
            <dx:GridViewDataTextColumn FieldName="day28" Caption="28" />
            <dx:GridViewDataTextColumn FieldName="day29" Caption="29" />
            <dx:GridViewDataTextColumn FieldName="day30" Caption="30" />
            <dx:GridViewDataTextColumn FieldName="day31" Caption="31" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" GridViewID="ASPxGridViewScalesEdit" OnRenderBrick="ASPxGridViewExporter1_RenderBrick" />
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="PDF" OnClick="ImageButtonPDF_Click" />
    <asp:ImageButton ID="ImageButtonXLS" runat="server" AlternateText="XLS" OnClick="ImageButtonXLS_Click" />
    <div class="legend">
        <div id="divWeekends" runat="server" style="display:inline-block;width:16px;height:16px;"></div> <dx:ASPxLabel ID="ASPxLabel21" runat="server" />
        <div id="divHolidays" runat="server" style="display:inline-block;width:16px;height:16px;"></div> <dx:ASPxLabel ID="ASPxLabel22" runat="server" />
        <div style="display:inline-block;width:16px;height:16px;background:#EFE15F"></div> <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
        <div style="display:inline-block;width:16px;height:16px;background:#93C949"></div> <dx:ASPxLabel ID="ASPxLabel10" runat="server" />
        <div id="divFM2" runat="server" style="display:inline-block;width:16px;height:16px;background:#EFE15E"></div> <span id="divFM2Text" runat="server">FM2</span>
        <div id="divFA2" runat="server" style="display:inline-block;width:16px;height:16px;background:#93C949"></div> <span id="divFA2Text" runat="server">FA2</span>
        <div id="divFP2" runat="server" style="display:inline-block;width:16px;height:16px;background:#D0773D"></div> <span id="divFP2Text" runat="server">FP2</span>
    </div>
    <div class="vacations-resume">
        <p><dx:ASPxLabel ID="ASPxLabelTotalHave" runat="server" /><dx:ASPxLabel ID="ASPxLabelTotalVacations" runat="server" /><dx:ASPxLabel ID="ASPxLabelDaysOnWhat" runat="server" /><dx:ASPxLabel ID="ASPxLabelOlder" runat="server" /><dx:ASPxLabel ID="ASPxLabelAreFromYearBefore" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelTotalVacationsMarked" runat="server" /><dx:ASPxLabel ID="ASPxLabelVacationsMarked" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelTotalVacationsApproved" runat="server" /><dx:ASPxLabel ID="ASPxLabelVacationsApproved" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelBalance" runat="server" /><dx:ASPxLabel ID="ASPxLabelVacationsAvailable" runat="server" /><dx:ASPxLabel ID="ASPxLabelDescriptionAvailable" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelAbsencesDueToVacationsOfYear" runat="server" /><dx:ASPxLabel ID="ASPxLabelNumberAbsences" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelVacationOnAccountOfTheFollowingYear" runat="server" /><dx:ASPxLabel ID="ASPxLabelNumberDaysNextYear" runat="server" /></p>
        <p><dx:ASPxLabel ID="ASPxLabelVacationOnAccountOfTheYearBefore" runat="server" /><dx:ASPxLabel ID="ASPxLabelNumberDaysYearBefore" runat="server" /></p>
    </div>
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" /><dx:ASPxMemo ID="ASPxMemoNotes" runat="server" Rows="3" />
    <div>
        <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ASPxButtonBack_Click" />
        <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
    </div>
    <div style="display:none">
        <dx:ASPxTextBox ID="ASPxTextBoxAbsenceAsVacations" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxNivel" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxM13" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxM14" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxApproved" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxWeekendBackColor" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxWeekendTextColor" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxHolidayBackColor" runat="server" /><dx:ASPxTextBox ID="ASPxTextBoxHolidayTextColor" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxDontAllowCancelApprovedVacations" runat="server" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth1Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth1CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth2Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth2CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth3Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth3CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth4Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth4CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth5Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth5CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth6Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth6CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth7Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth7CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth8Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth8CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth9Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth9CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth10Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth10CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth11Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth11CanInteract" runat="server" ClientVisible="false" />
        <dx:ASPxTextBox ID="ASPxTextBoxMonth12Vacations" runat="server" ClientVisible="false" /><dx:ASPxTextBox ID="ASPxTextBoxMonth12CanInteract" runat="server" ClientVisible="false" />
    </div>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
