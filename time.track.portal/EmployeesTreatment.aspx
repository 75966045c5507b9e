<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeesTreatment" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>
        function showPanel() { window.location = '<%= ResolveUrl("~/PanelAbsenceList.aspx") %>'; }
        function showPanelVacations() { window.location = '<%= ResolveUrl("~/time/track/portal/PanelVacationList.aspx") %>'; }
        function showPanelMoviments() { window.location = '<%= ResolveUrl("~/time/track_portal/Employees/PanelAddMoviments.aspx") %>'; }
        function showPanelApprovals() { window.location = '<%= ResolveUrl("~/PanelApprovalList.aspx") %>'; }
    </script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" /><uc:SelectionTree ID="SelectionTree" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel3" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
            <dx:ASPxLabel ID="ASPxLabel2" runat="server" /><dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
            <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
            <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" Text="Recalculate" OnClick="ASPxButtonRecalc_Click" />
            <uc:GenericExport ID="btnExport" runat="server" />
            <dx:ASPxGridView ID="gridExceptionList" runat="server" KeyFieldName="IdWorkResume" OnRowUpdating="gridExceptionList_RowUpdating" OnHtmlRowCreated="gridExceptionList_HtmlRowCreated">
                <Columns>
                    <dx:GridViewCommandColumn Name="edit" ShowEditButton="true" />
                    <dx:GridViewDataTextColumn Name="number" FieldName="Number" ReadOnly="true" />
                    <dx:GridViewDataTextColumn Name="name" FieldName="Name" ReadOnly="true" />
                    <dx:GridViewDataDateColumn Name="date" FieldName="Date" ReadOnly="true" />
                    <dx:GridViewDataCheckColumn Name="closed" FieldName="Closed" />
                    <dx:GridViewDataCheckColumn Name="closedToEmployees" FieldName="ClosedToEmployees" />
                    <dx:GridViewDataTextColumn Name="MovEntry1" FieldName="MovEntry1" Caption="E1" />
                    <dx:GridViewDataTextColumn Name="MovExit1" FieldName="MovExit1" Caption="S1" />
                    <dx:GridViewDataTextColumn Name="MovEntry2" FieldName="MovEntry2" Caption="E2" />
                    <dx:GridViewDataTextColumn Name="MovExit2" FieldName="MovExit2" Caption="S2" />
                    <dx:GridViewDataTextColumn Name="MovEntry3" FieldName="MovEntry3" Caption="E3" />
                    <dx:GridViewDataTextColumn Name="MovExit3" FieldName="MovExit3" Caption="S3" />
                    <dx:GridViewDataTextColumn Name="MovEntry4" FieldName="MovEntry4" Caption="E4" />
                    <dx:GridViewDataTextColumn Name="MovExit4" FieldName="MovExit4" Caption="S4" />
                    <dx:GridViewDataTextColumn Name="MovEntry5" FieldName="MovEntry5" Caption="E5" />
                    <dx:GridViewDataTextColumn Name="MovExit5" FieldName="MovExit5" Caption="S5" />
                    <dx:GridViewDataTextColumn Name="expectedHours" FieldName="ExpectedHours" ReadOnly="true" />
                    <dx:GridViewDataTextColumn Name="efectiveHoursOriginal" FieldName="EfectiveWorkHours" Caption="Effective hours" ReadOnly="true" />
                    <dx:GridViewDataCheckColumn Name="efectiveWorkHoursManual" FieldName="EfectiveWorkHoursManual" Caption="Manual" />
                    <dx:GridViewDataTextColumn Name="efectiveWorkHoursManualValue" FieldName="EfectiveWorkHoursManualValue" Caption="Manual effective hours" />
                    <dx:GridViewDataTextColumn Name="lateTime" FieldName="LateTime" ReadOnly="true" />
                    <dx:GridViewDataTextColumn Name="extraHoursOriginalValue" FieldName="ExtraHoursOriginalValue" ReadOnly="true" />
                    <dx:GridViewDataTextColumn Name="extraHoursManualValue" FieldName="ExtraHoursManualValue" />
                    <dx:GridViewDataCheckColumn Name="extraHoursApproved" FieldName="ExtraHoursAproved" />
                    <dx:GridViewDataTextColumn Name="packageHoursBalanceDayOriginal" FieldName="PackageHoursBalanceDayOriginal" ReadOnly="true" />
                    <dx:GridViewDataTextColumn Name="packageHoursBalanceDayManual" FieldName="PackageHoursBalanceDayManual" />
                    <dx:GridViewDataCheckColumn Name="packageHoursApprove" FieldName="HourPackageApproved" />
                    <dx:GridViewDataTextColumn Name="absenceInfo" FieldName="AbsenceInfo" ReadOnly="true" />
                    <dx:GridViewDataTextColumn Name="observations" FieldName="Observations" Caption="Observations" />
                    <dx:GridViewDataTextColumn Name="absences" FieldName="IdWorkResume" ReadOnly="true">
                        <DataItemTemplate><asp:LinkButton ID="LinkButtonabsences" runat="server" Text="+" CommandArgument='<%# Eval("IdWorkResume") %>' OnClick="LinkButtonAbsencesPanel_Click" /></DataItemTemplate>
                    </dx:GridViewDataTextColumn>
                    <dx:GridViewDataTextColumn Name="vacations" FieldName="IdWorkResume" ReadOnly="true">
                        <DataItemTemplate><asp:LinkButton ID="LinkButtonvacations" runat="server" Text="+" CommandArgument='<%# Eval("IdWorkResume") %>' OnClick="LinkButtonVacationsPanel_Click" /></DataItemTemplate>
                    </dx:GridViewDataTextColumn>
                    <dx:GridViewDataTextColumn Name="movements" FieldName="IdWorkResume" ReadOnly="true">
                        <DataItemTemplate><asp:LinkButton ID="LinkButtonmovements" runat="server" Text="+" CommandArgument='<%# Eval("IdWorkResume") %>' OnClick="LinkButtonMovimentsPanel_Click" /></DataItemTemplate>
                    </dx:GridViewDataTextColumn>
                    <dx:GridViewDataTextColumn Name="approvals" FieldName="IdWorkResume" ReadOnly="true">
                        <DataItemTemplate><asp:LinkButton ID="LinkButtonapprovals" runat="server" Text="+" CommandArgument='<%# Eval("IdWorkResume") %>' OnClick="LinkButtonApprovalsPanel_Click" /></DataItemTemplate>
                    </dx:GridViewDataTextColumn>
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
