/*
 * Page that reports employee absences of chosen reason types over a date range. On first load it
 * restores the dates from EmployeeDetails, hides the employee tree for OnlyIsDataBool roles, and
 * binds the reason list from EmployeeDetails.ReasonList. The button handler validates the date
 * order and the reason selection, then saves the dates and collects reason ids and employees. It
 * fetches view models from ReportsManager.Absence.GetAbsenceTypeReport into a session-backed list.
 * ASPxCheckBoxShowDays then picks which of two report classes, taking the same arguments, is shown
 * in the viewer.
 */
using DevExpress.Web;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.resources.Resources;
using Localization = time.track.resources.Resources.Localization;
using SharedUtils = time.track.logic.SharedUtils;
using time.track.utils;
using time.track.utils.ReportViewModel;

namespace time.track
{
    public partial class ReportEmployeesAbsencesTypes : BasePageExtended
    {
        /// <summary>
        /// Stored in session under its own key, so the result list persists across postbacks and
        /// each click replaces it.
        /// </summary>
        public List<AbsenceTypeReportViewModel> ReportEmployeesAbsencesTypesList
        {
            get { return GetSessionValue<List<AbsenceTypeReportViewModel>>("ReportEmployeesAbsencesTypesList"); }
            set { SetSessionValue<List<AbsenceTypeReportViewModel>>("ReportEmployeesAbsencesTypesList", value); }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsAbsences))
            {
                return;
            }
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {

                AddViewPageAudit("AbsencesType");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                InitData();
            }
        }

        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(Localization.Resx.AbsencesVacations, Localization.Resx.AbsencesType);
            this.SetActiveMenuItems("ParentAbsencesVacations", "AbsencesType");
            PageHeaderLabel.Text = Localization.Resx.AbsencesType;
            ASPxLabel1.Text = Localization.Resx.Employees + ":";
            ASPxLabel3.Text = Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Localization.Resx.EndDate + ":";
            ASPxLabel4.Text = Localization.Resx.AbsenceReason + ":";           
            ASPxButtonReport.Text = Localization.Resx.SeeReport;
        }

        private void InitData()
        {

            // OnlyIsDataBool roles lose the tree and its label; the click handler then uses
            // EmployeeDetails.EmployeeReportList instead of the tree.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                this.SelectionTree.TreeDeps.Enabled = false;
                this.SelectionTree.TreeDeps.Visible = false;
                this.SelectionTree.DdNodes.Visible = false;
                ASPxLabel1.Visible = false;
            }

            //Justifications
            var ddn2 = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // Reason items use IdReasons as their value, which the click handler parses back into
            // Guids.
            ddn2.Items.Clear();
            ddn2.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
            ddn2.ValueField = "IdReasons";
            ddn2.TextField = "Name";
            ddn2.DataBind();

        }

        #region Botoes

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            #region Validações

            // Checks run in order: date order first, then at least one reason. Each failure alerts
            // and returns before the filters are saved or data is fetched.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                // aviso o utilizador indicando que o filtro Início não pode ser maior que o filtro Fim;
                ShowAlertBox(Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox("Tem de escolher pelo menos um motivo de ausência!", "Warning");
                return;
            }

            // Dates reach the shared filters only after both checks pass.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            #endregion  Validações

            #region Filtros

            // Each selected item's Value, an IdReasons bound in InitData, is turned back into a
            // Guid with Guid.Parse.
            List<Guid> checkedReasons = listBox.SelectedItems
                                                .Cast<DevExpress.Web.ListEditItem>()
                                                .Select(x => Guid.Parse(x.Value.ToString())).ToList();

            // The tree is read with GetSelectedNodesReport here, and the restricted case uses
            // EmployeeReportList rather than IdEmployeeList.
            var checkedEmployees = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? 
                                    EmployeeDetails.EmployeeReportList :
                                    SelectionTree.GetSelectedNodesReport();

            #endregion


            // The radio list value is converted with SharedUtils.GetInt, with 0 as the fallback,
            // and forwarded as the last filter.
            ReportEmployeesAbsencesTypesList = ReportsManager.Absence.GetAbsenceTypeReport(checkedEmployees, ASPxDateEdit1.Date, ASPxDateEdit2.Date, checkedReasons, SharedUtils.GetInt(ASPxRadioButtonList.Value, 0));

            #region Verificacoes tipo de resultados

            // A null or empty result hides the viewer and shows an info alert instead of opening
            // an empty report.
            if (ReportEmployeesAbsencesTypesList == null || ReportEmployeesAbsencesTypesList.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            #endregion

            // When checked, the with-days report is shown; otherwise the plain one is used. Both
            // receive the list, the two dates, the AbsencesType title and the brand config.
            if (ASPxCheckBoxShowDays.Checked)
            {
                XtraReport _xtraReportEmployeeAbsences = new EmployeesAbsencesTypesWithDaysXtraReport(TimeTrackLogic.Logic);
                ((EmployeesAbsencesTypesWithDaysXtraReport)_xtraReportEmployeeAbsences).AddData(ReportEmployeesAbsencesTypesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Localization.Resx.AbsencesType, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                CachedReportSourceWeb _reportSource = new CachedReportSourceWeb(_xtraReportEmployeeAbsences);
                ASPxWebDocumentViewer1.OpenReport(_reportSource);
            }
            else
            {
                XtraReport _xtraReportEmployeeAbsences = new EmployeesAbsencesTypesXtraReport(TimeTrackLogic.Logic);
                ((EmployeesAbsencesTypesXtraReport)_xtraReportEmployeeAbsences).AddData(ReportEmployeesAbsencesTypesList, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Localization.Resx.AbsencesType, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                CachedReportSourceWeb _reportSource = new CachedReportSourceWeb(_xtraReportEmployeeAbsences);
                ASPxWebDocumentViewer1.OpenReport(_reportSource);
            }
        }

        #endregion Botoes

    }
}
