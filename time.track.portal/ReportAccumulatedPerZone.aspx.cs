/*
 * Shows the accumulated-per-zone report for zones picked in a dropdown list box over a date range.
 * The first plain request loads the zones with a leading All entry, keeps them in dtZones and
 * binds them to the list box. The button handler checks the range and the selection and turns the
 * selected items into zone ids without the All entry. It then calls
 * logicReportAccumulatedPerZone.ConsultData, stores the three tables it returns and calls
 * GenerateReport. GenerateReport passes the movement rows and the employees table to
 * XtraReportAccumulatedPerZone.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using Reporting;
using time.track;
using time.track.utils;
using SameResources = time.track.resources.Resources;
#endregion

public class ReportAccumulatedPerZone : BasePageExtended
{
    /// <summary>
    /// Control fields are bound from the markup by ID; the list box is not among them and is looked
    /// up inside ASPxDropDownEdit1 under the ID listBox.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabel1;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected ASPxLabel ASPxLabel3;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabel2;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    #region "---Events---"

    private void Page_Load(object sender, EventArgs e)
    {
        // Access is checked on every request, and the method stops here when the check fails.
        if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalReportsAccumulatedPerWeek)) return;
        loadLanguageResources();
        // Only the first plain request loads and binds the zones; later postbacks do not rebind
        // the list box, so its items and selection come from the posted page state.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MovementsByZone", "");
            ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
            InitData();
        }
    }
    #endregion
    #region Load lenguages resources
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Reports, time.track.resources.Resources.Localization.Resx.ReportAccumulatedPerZone);
        SetActiveMenuItems("ParentReports", "ReportAccumulatedPerZone");
        PageHeaderLabel.Text = SameResources.Localization.Resx.ReportAccumulatedPerZone;
        ASPxLabel1.Text = SameResources.Localization.Resx.Zones + ":";
        ASPxLabel3.Text = SameResources.Localization.Resx.StartDate + ":";
        ASPxLabel2.Text = SameResources.Localization.Resx.EndDate + ":";
        ASPxButtonReport.Text = SameResources.Localization.Resx.GenerateReport;
    }
    #endregion
    #region Inicializacion

    /// <summary>
    ///     Inits the data.
    /// </summary>
    private void InitData()
    {
        dtResultMovementsZones = new DataTable();
        selectedZones = new DataTable();
        // The cast assumes the dropdown contains a control with ID listBox that is an ASPxListBox.
        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        // Must run before binding because it fills dtZones, the data source assigned next.
        GetZones();
        // Clearing first makes the list hold exactly the rows of dtZones, All entry first.
        listBox.Items.Clear();
        listBox.DataSource = dtZones;
        listBox.ValueField = "idZones";
        listBox.TextField = "name";
        listBox.DataBind();
    }

    /// <summary>
    /// Gets the zones.
    /// </summary>
    private void GetZones()
    {
        dtZones = TimeTrackLogic.Logic.DbMethods.GetZones("", true);
        // A row with the localized All caption is inserted at position 0 so it is listed first;
        // its id is the same string the click handler skips when collecting zone ids.
        var row = dtZones.NewRow();
        row["idZones"] = "00000000-0000-0000-0000-000000000000";
        row["name"] = SameResources.Localization.Resx.AllM;
        dtZones.Rows.InsertAt(row, 0);
    }

    #endregion
    #region Generar Datos

    /// <summary>
    ///     Generates the report.
    /// </summary>
    private void GenerateReport()
    {
        // A null or empty result hides the viewer and shows the no-data alert instead of rendering
        // an empty report.
        if (dtResultMovementsZones == null || dtResultMovementsZones.Rows.Count == 0)
        {
            ASPxWebDocumentViewer1.Visible = false;
            ShowAlertBox(SameResources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
            return;
        }
        var xtraReport = new XtraReportAccumulatedPerZone(TimeTrackLogic.Logic);
        // addData receives selectedEmployees rather than selectedZones, along with the raw editor
        // dates and the localized title.
        xtraReport.addData(selectedEmployees, dtResultMovementsZones, ASPxDateEdit1.Date, ASPxDateEdit2.Date, SameResources.Localization.Resx.ReportAccumulatedPerZone, TimeTrackLogic.BrandConfig);
        ASPxWebDocumentViewer1.Visible = true;
        var s = new CachedReportSourceWeb(xtraReport);
        ASPxWebDocumentViewer1.OpenReport(s);
    }

    #endregion

    #region "---Buttons events---"

    /// <summary>
    /// Handles the Click event of the ButtonGenerateReport control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        // An inverted range returns before anything else, so the stored filter dates are not
        // overwritten.
        if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
        {
            ShowAlertBox(SameResources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Warning");
            return;
        }
        try
        {
            // The range is saved even if the selection check below then stops the handler.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            // Having no item selected warns and returns; selecting only the All entry passes this
            // check but yields no ids.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(SameResources.Localization.Resx.YouMustSelectADevice, "Warning");
                return;
            }

            dtResultMovementsZones = new DataTable();
            selectedZones = new DataTable();

            var startDate = ASPxDateEdit1.Date;
            var endDate = ASPxDateEdit2.Date;
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
            var ids = new ArrayList();
            // Values are compared as text with the All entry's id; selecting All plus two zones
            // yields ids for just those two zones.
            foreach (ListEditItem item in listBox.SelectedItems)
                if (item.Value.ToString() != "00000000-0000-0000-0000-000000000000")
                    ids.Add(item.Value.ToString());
            // When ids is empty, neither ConsultData nor GenerateReport runs, so no alert appears
            // and the viewer keeps its previous state.
            if (ids.Count > 0)
            {
                DataTable rt = new DataTable();
                DataTable sz = new DataTable();
                DataTable se = new DataTable();
                // dtZones is passed along with the ids; the three ref tables return movement rows,
                // selected zones and selected employees, assigned in that order.
                logicReportAccumulatedPerZone.ConsultData(TimeTrackLogic.Logic, ids, dtZones, startDate, endDate, ref rt, ref sz, ref se);
                dtResultMovementsZones = rt;
                selectedZones = sz;
                selectedEmployees = se;
                GenerateReport();
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the query or from building the report are logged and swallowed
            // without any alert to the user.
            Shared.Log.Error("", ex);
        }
    }
    #endregion
}
