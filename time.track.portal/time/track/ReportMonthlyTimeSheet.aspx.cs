/*
 * Shows a monthly time sheet for a date range and a set of employees. On the first request the
 * shared filter dates are shown, the tree is hidden for a role limited to its own data, and empty
 * result tables are created. A click checks the date order and then runs GenerateData and
 * GenerateReport in that order. GenerateData calls Reporting.logicReportGeneral.ConsultData and
 * keeps its absence-info and employee tables in the result and selectedEmployees fields.
 * GenerateReport hands those fields to XtraReportMonthlyTimeSheet, or alerts when they hold no
 * rows.
 */
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Data;
using System.Web;
using time.track.logic;
using time.track.utils;
using Resources = time.track.resources.Resources;

namespace time.track
{
    public class ReportMonthlyTimeSheet : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ASPxButtonReport;
        protected ASPxLabel ASPxLabel1;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabel3;
        protected ASPxDateEdit ASPxDateEdit1;
        protected ASPxLabel ASPxLabel2;
        protected ASPxDateEdit ASPxDateEdit2;
        protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportMonthlyTimeSheet)) { return; }
            else
            {

                loadLanguageResources();
                if (!IsCallback && !IsPostBack)
                {
                    // The audit name, breadcrumb, header and report title use the same fixed text
                    // rather than a localized resource.
                    AddViewPageAudit("Ficha de Ponto Mensal", "");
                    ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                    ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                    InitData();
                }
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.Reports, "Ficha de Ponto Mensal");
            SetActiveMenuItems("ParentReports", "ReportMonthlyTimeSheet");
            PageHeaderLabel.Text = "Ficha de Ponto Mensal";
            ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        }
        private void InitData()
        {
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            // Starting with empty tables means GenerateReport sees zero rows and shows the no-data
            // alert when nothing has been generated.
            result = new DataTable();
            selectedEmployees = new DataTable();
        }
        private void GenerateData()
        {
            try
            {
                // The filter dates are shared with the device report page and are saved before the
                // employee check, so they persist even when the request stops there.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                //PERCORREMOS TODAS OS UTILIZADORES SELECCIONADOS NA ARVORE.
                ArrayList listEmployees = new ArrayList();
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    listEmployees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                }
                else
                {
                    // Returning after this warning does not stop the caller, which still runs
                    // GenerateReport on whatever result holds.
                    var empList = this.SelectionTree.GetSelectedEmployees();
                    if (empList.Count == 0)
                    {
                        ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, alertType: "Warning");
                        return;
                    }
                    foreach (var obj in empList)
                    {
                        listEmployees.Add(obj.ToString());
                    }
                }

                // ConsultData fills all of these by ref. Only dt_absenceInfo and logEmployees are
                // kept, as result and selectedEmployees.
                DataTable dt_absenceInfo = new DataTable();
                DataTable dt_lateInfo = new DataTable();
                DataTable logEmployees = new DataTable();
                DataTable logAbsences = new DataTable();
                DataTable logEmployeeSchedules = new DataTable();
                DataTable dataResult = new DataTable();
                DataTable lastKnowLocation = new DataTable();
                DataTable employeeAccess = new DataTable();
                DataTable logRegistries = new DataTable();
                DataTable logMovements = new DataTable();
                DataTable Phones = new DataTable();

                // The boolean flags are positional, so their order must match ConsultData's
                // signature. The absence colour setting comes from the portal parameters.
                Reporting.logicReportGeneral.ConsultData(TimeTrackLogic.Logic, listEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date, TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor, false, false, false, false, false, ref dt_absenceInfo, ref dt_lateInfo, ref logAbsences, ref logRegistries, ref logMovements, ref logEmployees, ref logEmployeeSchedules, ref dataResult, ref lastKnowLocation, ref employeeAccess, ref Phones, false, true, false, false, false, true, true, false);
                
                result = dt_absenceInfo;
                selectedEmployees = logEmployees;
               
                // In demo mode the alert is only a notice, and the report is still produced from
                // the returned data.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                {
                    ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied);
                }

            }
            catch (Exception se)
            {
                // Errors are only logged, and the click handler then still calls GenerateReport
                // with the fields as they stand.
                utils.Shared.Log.Error("", se);
            }
        }

        /// <summary>
        /// A null or empty result hides the viewer and alerts. Otherwise selectedEmployees, result
        /// and the picker dates go to the report with the fixed title.
        /// </summary>
        private void GenerateReport()
        {
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport);
                return;
            }

            XtraReportMonthlyTimeSheet report = new XtraReportMonthlyTimeSheet(TimeTrackLogic.Logic);
            report.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, "Ficha de Ponto Mensal", TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            ASPxWebDocumentViewer1.OpenReport(new DevExpress.XtraReports.Web.CachedReportSourceWeb(report));
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // An end date earlier than the start stops here before any filter is saved. Equal
            // dates are allowed.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, alertType: "Error");
                return;
            }

            // GenerateData must run first, because GenerateReport reads only the fields it sets.
            GenerateData();
            GenerateReport();
        }
    }
}
