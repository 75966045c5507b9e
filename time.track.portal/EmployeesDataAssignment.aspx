<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeesDataAssignment" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div>
        <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" />
        <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
        <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
        <dx:ASPxComboBox ID="ASPxComboBoxAction" runat="server" TextField="Name" ValueField="Number" ValueType="System.Int32" />
        <dx:ASPxButton ID="ButtonApply" runat="server" OnClick="ButtonSync_Click" />
    </div>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployees">
        <SettingsPager Mode="ShowAllRecords" />
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
    <div id="panelPopup" style="display:none;position:fixed;top:5%;left:50%;transform:translateX(-50%);background:#fff;border:1px solid #888;padding:8px;z-index:1000">
        <b id="panelTitle"></b> <a href="#" style="float:right" onclick="document.getElementById('panelPopup').style.display='none';return false;">&#x2715;</a>
        <iframe id="panelFrame" style="display:block;width:800px;height:500px;border:0"></iframe>
    </div>
    <script type="text/javascript">
        // Opens the panel of the action chosen, for the employees ButtonSync_Click stored in the session.
        function showPanel(title, page) {
            document.getElementById('panelTitle').textContent = title;
            document.getElementById('panelFrame').src = '<%= ResolveUrl("~/time/track_portal/") %>' + page;
            document.getElementById('panelPopup').style.display = '';
        }
        // The chosen action's name, for the panels that have no title field of their own.
        function actionText() {
            var s = document.getElementById('<%= ASPxComboBoxAction.ClientID %>');
            return s.options[s.selectedIndex].text.trim();
        }
        function showPanelDepartment() { showPanel('<%= textDepartment %>', 'EmployeesDataAssignment/PanelDepartments.aspx'); }
        function showPanelSchedule() { showPanel('<%= textSchedules %>', 'EmployeesDataAssignment/PanelSchedules.aspx'); }
        function showPanelAutomaticInOut() { showPanel('<%= textAutomaticInOut %>', 'EmployeesDataAssignment/PanelAutomaticInOut.aspx'); }
        function showPanelLeaders() { showPanel('<%= textLeaders %>', 'EmployeesDataAssignment/PanelLeaders.aspx'); }
        function showPanelVacations() { showPanel('<%= textVacations %>', 'EmployeesDataAssignment/PanelVacations.aspx'); }
        function showPanelParameters() { showPanel('<%= textParameters %>', 'EmployeesDataAssignment/PanelParameters.aspx'); }
        function showPanelPackageHours() { showPanel('<%= textPackageHours %>', 'EmployeesDataAssignment/PanelPackageHours.aspx'); }
        function showPanelProfessionalCategory() { showPanel('<%= textProfessionalCategory %>', 'EmployeesDataAssignment/PanelProfessionalCategory.aspx'); }
        function showPanelCompetences() { showPanel('<%= textCompetences %>', 'EmployeesDataAssignment/PanelCompetences.aspx'); }
        function showPanelTraining() { showPanel('<%= textTraining %>', 'EmployeesDataAssignment/PanelTraining.aspx'); }
        function showPanelMaritalStatus() { showPanel('<%= textMaritalStatus %>', 'EmployeesDataAssignment/PanelMaritalStatus.aspx'); }
        function showPanelGender() { showPanel('<%= textGender %>', 'EmployeesDataAssignment/PanelGender.aspx'); }
        function showPanelZones() { showPanel('<%= textZones %>', 'EmployeesDataAssignment/PanelZones.aspx'); }
        function showPanelTasks() { showPanel('<%= textTasks %>', 'EmployeesDataAssignment/PanelTasks.aspx'); }
        function showPanelEmployeesTypeExtraHours() { showPanel('<%= textEmployeesTypeExtraHours %>', 'EmployeesDataAssignment/PanelEmployeesTypeExtraHours.aspx'); }
        function showPanelWorkCity() { showPanel('<%= textWorkCity %>', 'EmployeesDataAssignment/PanelWorkCity.aspx'); }
        function showPanelProofOfLife() { showPanel(actionText(), 'EmployeesDataAssignment/PanelProofOfLife.aspx'); }
        function showPanelDocumentsType() { showPanel('<%= textDocumentsType %>', 'EmployeesDataAssignment/PanelDocumentsType.aspx'); }
        function showPanelScalesServices() { showPanel('<%= textScalesServices %>', 'EmployeesDataAssignment/PanelScalesService.aspx'); }
        function showPanelMovements() { showPanel(actionText(), 'Employees/PanelAddMovimentsMultipleEmployees.aspx?dataassignment=true'); }
        function showPanelVacationsCreate() { showPanel(actionText(), 'EmployeesDataAssignment/PanelVacationsCreate.aspx'); }
        function showPanelVacationsNotAllowed() { showPanel(actionText(), 'EmployeesDataAssignment/PanelVacationsNotAllowed.aspx'); }
        function showPanelAiSchedule() { showPanel('<%= textAiSchedules %>', 'EmployeesDataAssignment/PanelAiSchedule.aspx'); }
    </script>
</asp:Content>
