/*
 * Shows a grid of movements for employees picked in a selection tree over a date range, and
 * exports the number and date of each row as an Excel file. Consult checks the dates and the
 * selection and saves the dates as the shared filters. It then loads movement DTOs, turns them
 * into view models, merges in employee display details and keeps the result in GesAutarquiaList.
 * Create file reads that same list, so it exports whatever the last consult loaded, and postbacks
 * rebind the grid from it.
 */
using DevExpress.Web;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using time.track.logic.Dtos;
using time.track.resources.Resources;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;
using SharedUtils = time.track.logic.SharedUtils;
using Resources = time.track.resources.Resources;

public partial class GesAutarquia : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonImport;
    protected ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxGridView ASPxGridView1;
    protected ASPxButton ButtonCreate;

    /// <summary>
    /// Read and written through GetSessionValue and SetSessionValue under one key. Page_Load
    /// rebinds the grid from it on postbacks and ButtonCreate_Click exports from it, so both see
    /// the rows of the last consult.
    /// </summary>
    public List<MovementsViewModel> GesAutarquiaList
    {
        get { return GetSessionValue<List<MovementsViewModel>>("GesAutarquiaList"); }
        set { SetSessionValue("GesAutarquiaList", value); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Access needs a cloud install or the exportation module in the licence. The
        // null-conditional operators make a null TimeTrackLogic or licence count as false, and the
        // page stops here when access is refused.
        if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("GesAutarquia", "");
            LoadInitialData();
        }
        else
        {
            BindGridView();
        }
    }

    private void LoadInitialData()
    {
        // Starts the pickers from the filter dates kept in EmployeeDetails, which
        // ButtonImport_Click updates on each valid consult.
        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        // Replacing the list with an empty one makes Create file report no data until a consult
        // fills it, instead of exporting rows from an earlier visit.
        GesAutarquiaList = new List<MovementsViewModel>();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = GesAutarquiaList;
        ASPxGridView1.DataBind();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, nameof(GesAutarquia));
        SetActiveMenuItems("ParentImportExport", nameof(GesAutarquia));

        ConfigureGridResources(ASPxGridView1);

        PageHeaderLabel.Text = nameof(GesAutarquia);
        ASPxLabelEndDate.Text = $"{Resources.Localization.Resx.EndDate}:";
        ASPxLabelStartDate.Text = $"{Resources.Localization.Resx.StartDate}:";
        ASPxLabelEmployees.Text = $"{Resources.Localization.Resx.Employees}:";
        ButtonImport.Text = Resources.Localization.Resx.Consult;
        ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
    }

    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
        {
            ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate,
                         "Error");
            return;
        }

        var employees = SelectionTree.GetSelectedEmployees();
        if (employees.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee,
                         "Error");
            return;
        }

        // Saved only after both checks pass, so a rejected consult leaves the shared filters
        // unchanged.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        // Get data and create view models
        var movements = TimeTrackLogic.Logic.Database.GetMovementListDto(
            employees,
            ASPxDateEditStartDate.Date.Date,
            SharedUtils.GetEndDay(ASPxDateEditEndDate.Date),
            true, false);

        // Replaces the whole list, so rows from earlier consults are dropped before the employee
        // details are merged in.
        GesAutarquiaList = ViewModelFactory.CreateMany(movements);

        // Merge employee display info using the dedicated merger
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(
            GesAutarquiaList,
            TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

        BindGridView();
    }

    protected void ButtonCreate_Click(object sender, EventArgs e)
    {
        if (GesAutarquiaList.Count == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData,
                         "Error");
            return;
        }

        // Only the employee number and date of each row reach the file. The anonymous property
        // names are the keys of columnMappings, whose values become the header texts.
        var reportData = GesAutarquiaList
            .Select(x => new { x.Number, x.Date })
            .ToList();

        var columnMappings = new Dictionary<string, string>
        {
            { "Number", "Nº de Funcionário" },
            { "Date", "Data/Hora do registo" }
        };

        DownloadExcelFile(
            $"{nameof(GesAutarquia)}.xlsx",
            reportData,
            columnMappings
        );
    }
}
