/*
 * Builds the "actual work" report for a date range over the employees picked in the selection
 * tree, or for the signed-in employee alone when their role limits them to their own data.
 * Page_Load checks access and fills in the labels, and on the first request it restores the saved
 * date filters and sets up empty tables. Both buttons go through ProcessReport: GenerateData calls
 * Reporting.logicReportGeneral.ConsultData to fill the page's result and selectedEmployees tables
 * and the session-held DtResume, then GenerateReport picks one of four report classes and opens it
 * in the web document viewer. The two checkboxes clear each other, and they decide which detailed
 * report is shown.
 */
using DevExpress.Utils;
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.UI;
using log4net;
using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;
using time.track;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Resources = time.track.resources.Resources;
using Shared = time.track.utils.Shared;

public class EfectiveWork : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected DevExpress.Web.ASPxImage PageHeaderImage;
    protected DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected DevExpress.Web.ASPxButton ASPxButtonSeeResume;
    protected DevExpress.Web.ASPxButton ASPxButtonReport;
    protected DevExpress.Web.ASPxLabel ASPxLabel1;
    protected SelectionTree SelectionTree;
    protected DevExpress.Web.ASPxLabel ASPxLabel3;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
    protected DevExpress.Web.ASPxLabel ASPxLabel2;
    protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxParamExtraHours;
    protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxResume;
    protected DevExpress.XtraReports.Web.ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    /// <summary>
    /// Kept in session state, so the resume table filled by GenerateData is still there when
    /// GenerateReport reads it, and on later requests too.
    /// </summary>
    public DataTable DtResume
    {
        get
        {
            return GetSessionValue<DataTable>("DtResume");
        }
        set
        {
            SetSessionValue("DtResume", value);
        }
    }

    #region Init logic
    /// <summary>
    /// Nothing else runs when ValidateUserAccess fails. Labels are filled on every request,
    /// postbacks and callbacks included. Filters and tables are set up only on the first plain
    /// request.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalReportsDayResume)) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ActualWork");
            
            // GenerateData writes these filter dates back to EmployeeDetails, so the last range
            // used comes back on the next visit.
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;            
            InitData();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Reports, Resources.Localization.Resx.ActualWork);
        SetActiveMenuItems("ParentReports", "ActualWork");
        PageHeaderLabel.Text = Resources.Localization.Resx.ActualWork;
        ASPxLabel1.Text = Resources.Localization.Resx.Employees + ":";
        ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;
        ASPxCheckBoxParamExtraHours.Text = Resources.Localization.Resx.PresentExtraCaraterizedHours;
    } 
    /// <summary>
    /// Runs only on first load. Users limited to their own data get no department tree or node
    /// dropdown, and GenerateData then uses their own id instead of the tree selection.
    /// </summary>
    private void InitData()
    {

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            this.SelectionTree.TreeDeps.Enabled = false;
            this.SelectionTree.TreeDeps.Visible = false;
            this.SelectionTree.DdNodes.Visible = false;
            ASPxLabel1.Visible = false;
        }

        // Result schema: one row per employee and day, up to five entry/exit movement pairs as
        // text, display strings for the hour totals, and four float columns with the same totals
        // in numeric form.
        result = new DataTable();

        result.Columns.Add("idEmployee", typeof(System.String));
        result.Columns.Add("number", typeof(System.Int32));
        result.Columns.Add("name", typeof(System.String));
        result.Columns.Add("depName", typeof(System.String));
        result.Columns.Add("date", typeof(System.String));
        result.Columns.Add("weekDayName", typeof(System.String));
        result.Columns.Add("weekCalc", typeof(System.Int32));
        result.Columns.Add("movEntry1", typeof(System.String));
        result.Columns.Add("movExit1", typeof(System.String));
        result.Columns.Add("movEntry2", typeof(System.String));
        result.Columns.Add("movExit2", typeof(System.String));
        result.Columns.Add("movEntry3", typeof(System.String));
        result.Columns.Add("movExit3", typeof(System.String));
        result.Columns.Add("movEntry4", typeof(System.String));
        result.Columns.Add("movExit4", typeof(System.String));
        result.Columns.Add("movEntry5", typeof(System.String));
        result.Columns.Add("movExit5", typeof(System.String));
        result.Columns.Add("expectedHours", typeof(System.String));
        result.Columns.Add("efectiveHours", typeof(System.String));
        result.Columns.Add("extraHours", typeof(System.String));
        result.Columns.Add("late", typeof(System.String));
        result.Columns.Add("extraInfo", typeof(System.String));
        result.Columns.Add("absenceInfo", typeof(System.String));
        result.Columns.Add("hasErrors", typeof(System.String));

        result.Columns.Add("HoursExpectedWork", typeof(float));
        result.Columns.Add("HoursEfectiveWork", typeof(float));
        result.Columns.Add("HoursLateTime", typeof(float));
        result.Columns.Add("HoursExtra", typeof(float));

        selectedEmployees = new DataTable();
        selectedEmployees.Columns.Add("idEmployee", typeof(System.String));
        selectedEmployees.Columns.Add("number", typeof(System.String));
        selectedEmployees.Columns.Add("name", typeof(System.String));
        selectedEmployees.Columns.Add("depName", typeof(System.String));
    }

    /// <summary>
    /// Fills result, selectedEmployees and DtResume for the chosen employees and dates, and the
    /// report built afterwards reads them. The resume flag is true when called from the See Resume
    /// button.
    /// </summary>
    private void GenerateData(bool resume)
    {
        try
        {
            // The filters are saved before the query, so they are kept even if the query throws.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            ArrayList employees = new ArrayList();

            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                employees.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                // Inside this block the local name hides the page's selectedEmployees table. The
                // page table is set after the query, from dtEmployees.
                var selectedEmployees = SelectionTree.GetSelectedEmployees();
                if (selectedEmployees.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee,"Warning");
                    // Returning here leaves result and DtResume as they were. ProcessReport still
                    // goes on to GenerateReport.
                    return;
                }

                foreach (Guid id in selectedEmployees)
                {
                    employees.Add(id.ToString());
                }
            }

            // These empty tables are passed by ref for ConsultData to fill. Of them, only
            // dtEfectiveWorkByEmpl, dtEmployees and dtResume are read afterwards.
            DataTable dtEfectiveWorkByEmpl = new DataTable();
            DataTable dtEmployees = new DataTable();
            DataTable dtMovs = new DataTable();
            DataTable dtWorkSheet = new DataTable();
            DataTable dtExtraHours = new DataTable();
            DataTable dtOtherReportAccrual = new DataTable();
            DataTable dtMovsDoor = new DataTable();
            DataTable dtDescriptionAbsenceStates = new DataTable();
            DataTable dtJustifications = new DataTable();
            DataTable dtCicleAssignmentsOfAllReportPeriod = new DataTable();
            DataTable dtResume = new DataTable();

            // The last argument uses a plain OR, so the resume is computed in either case. The
            // Report button with the Resume checkbox ticked gives true, and the See Resume button
            // with it unticked also gives true.
            Reporting.logicReportGeneral.ConsultData(
                TimeTrackLogic.Logic,
                employees,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                TimeTrackLogic.Logic.Parameters.ParametersDto.ShowAbsencesColor,
                false, // show justifications
                false, // show extra work
                false, // show detail in observations
                false, // show actions on main report
                false, // show movement details in observations
                ref dtEfectiveWorkByEmpl,
                ref dtMovs,
                ref dtWorkSheet,
                ref dtOtherReportAccrual,
                ref dtDescriptionAbsenceStates,
                ref dtEmployees,
                ref dtExtraHours,
                ref dtMovsDoor,
                ref dtJustifications,
                ref dtCicleAssignmentsOfAllReportPeriod,
                ref dtResume,
                false, //condenseSimilarAbsencesJustifications
                ASPxCheckBoxParamExtraHours.Checked,
                false,
                false, false, false, false,
                ASPxCheckBoxResume.Checked| resume
                );


            // 🔑 save Resume in session
            DtResume = dtResume;




            result = dtEfectiveWorkByEmpl;
            selectedEmployees = dtEmployees;
            // Shown after the data is loaded, as a notice that demo data may not follow the
            // selected filters.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo) { 
                ShowAlertBox(Resources.Localization.Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied,"Info");
            }
        }
        catch (System.Exception ex)
        {
            // The error is logged with an empty message and the user sees no alert. result keeps
            // whatever it held before.
            Shared.Log.Error("", ex);
        }
    }

    /// <summary>
    /// Picks the report in this order: resume flag, then Extra Hours checkbox, then Resume
    /// checkbox, then the plain report. Each branch fills the report, shows the viewer and opens a
    /// cached report source.
    /// </summary>
    private void GenerateReport(bool resume = false)
    {
        // With no rows the viewer is hidden, so a report from an earlier request is not left on
        // screen.
        if (result == null || result.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }

        if (resume)
        {

            // The resume-only report reads just the session table DtResume. It runs only when
            // result has rows, because of the check above, and it ignores both checkboxes.
            XtraReportEfectiveWorkOnlyResume rep = new XtraReportEfectiveWorkOnlyResume(TimeTrackLogic.Logic);
            rep.addData(DtResume,
                ASPxDateEdit1.Date,
                ASPxDateEdit2.Date,
                Resources.Localization.Resx.ActualWork,
                TimeTrackLogic.BrandConfig);


            ASPxWebDocumentViewer1.Visible = true;

            // The built report instance is wrapped in a cached source for the viewer to open.
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);

            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
            return;
        }
        
        // Extra Hours is checked before Resume, so it wins if both are somehow ticked. The
        // CheckedChanged handlers normally keep them from being ticked together.
        if (ASPxCheckBoxParamExtraHours.Checked)
        {
            XtraReportEfectiveWorkWithParamExtraHours rep = new XtraReportEfectiveWorkWithParamExtraHours(TimeTrackLogic.Logic);
            rep.addData(
                selectedEmployees, 
                result,                 
                ASPxDateEdit1.Date, 
                ASPxDateEdit2.Date, 
                TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName, 
                Resources.Localization.Resx.ActualWork, 
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);

            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
            return;
        }
        else
        if (ASPxCheckBoxResume.Checked)
        {
            // Combines the per-day rows with the resume table kept in session by GenerateData.
            XtraReportEfectiveWorkWithResume rep = new XtraReportEfectiveWorkWithResume(TimeTrackLogic.Logic);
            rep.addData(selectedEmployees,
                result, 
                DtResume,
                ASPxDateEdit1.Date, 
                ASPxDateEdit2.Date, 
                Resources.Localization.Resx.ActualWork, 
                TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);

            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
            return;
        }
        else
        {
            // Used when neither checkbox is ticked and the resume flag is false.
            EmplEfectiveWorkXtraReport rep = new EmplEfectiveWorkXtraReport(TimeTrackLogic.Logic);

            rep.addData(selectedEmployees, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.ActualWork, TimeTrackLogic.BrandConfig);
            ASPxWebDocumentViewer1.Visible = true;
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb =
                    new DevExpress.XtraReports.Web.CachedReportSourceWeb(rep);

            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }


    }
    #endregion
    #region Controls events
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // Detailed report. A resume is added only if the Resume checkbox is ticked.
        ProcessReport(false);
    }
    #endregion

    /// <summary>
    /// Ticking one option clears the other. Unticking changes nothing, so both may be left
    /// unticked.
    /// </summary>
    protected void ASPxCheckBoxParamExtraHours_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxParamExtraHours.Checked)
        {
            ASPxCheckBoxResume.Checked = false;
        }
    }

    protected void ASPxCheckBoxResume_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxResume.Checked)
        {
            ASPxCheckBoxParamExtraHours.Checked = false;
        }
    }

    protected void ASPxButtonSeeResume_Click(object sender, EventArgs e)
    {
        // Resume-only report, whatever the checkbox states.
        ProcessReport(true);
    }

    // Method to process the data and generate the report
    private void ProcessReport(bool resume)
    {
        // Check dates
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            // Equal start and end dates are accepted. Only a start after the end is rejected, and
            // nothing is queried then.
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return; // Return if dates are not valid
        }

        // Generate Data
        GenerateData(resume); // Generate data first

        // Generate Report
        GenerateReport(resume); // Generate the report
    }




}
