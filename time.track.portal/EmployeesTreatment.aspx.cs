/*
 * Shows a grid of per-employee, per-day work summaries where time records are reviewed and
 * corrected. Page_Load checks access and localizes the page on every request. On the first load it
 * seeds the date filters; on postbacks and callbacks it rebinds the grid from
 * EmployeesTreatmentList. RefreshData reads the employee selection and dates, can recalculate,
 * reloads that list and rebinds. Row edits arrive in gridExceptionList_RowUpdating, which compares
 * old and new column values, writes changed movements through ProcessMovements, saves the summary
 * and hour-package records, may recalculate and then calls RefreshData again. Row link buttons
 * pass a row id to ShowPanel, which opens client-side panels unless the day is locked.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Windows.Forms;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;
using DevExpress.XtraPrinting;
using time.track.utils.Enums;

public partial class EmployeesTreatment : BasePageExtended
{
    /// <summary>
    /// Default captions for the four row actions; loadLanguageResources overwrites them with
    /// localized text on every request, and being protected lets the page markup read them.
    /// </summary>
    protected string textAbsences = "Ausências";
    protected string textVacations = "Férias";
    protected string textMoviments = "Movimentos";
    protected string textApprovals = "Aprovações";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Stops the whole request when the user lacks rights for this function, so none of the
        // loading below runs.
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesTreatment)) { return; }
        // Runs on every request, not only the first, because the captions and the four action
        // texts are assigned fresh each time.
        loadLanguageResources();
        EditTask = false;
        // A first GET audits the view and seeds the filters. A postback or callback instead
        // rebinds the grid so its row events see the current list.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Treating");
            LoadInitialData();
        }
        else
        {
            BindGridView();
        }
    }

    #region "Main Functions"

    /// <summary>
    /// Binds the grid to the list stored by the last RefreshData; it does not query anything
    /// itself.
    /// </summary>
    private void BindGridView()
    {
        gridExceptionList.DataSource = EmployeesTreatmentList;
        gridExceptionList.DataBind();
    }

    #endregion

    #region "loadLanguageResources, LoadInitialData"

    /// <summary>
    /// Sets the header, breadcrumb, active menu entries, grid texts, filter labels and the four
    /// action captions from the resource strings.
    /// </summary>
    private void loadLanguageResources()
    {
        PageHeaderLabel.Text = Resx.Treating;
        UpdateBreadcrumbText(Resx.Time, PageHeaderLabel.Text);
        SetActiveMenuItems("ParentTime", "Treating");

        ConfigureGridResources(gridExceptionList);

        ASPxButtonConsult.Text = Resx.Consult;
        ASPxLabel1.Text = Resx.Employees + ":";
        ASPxLabel3.Text = Resx.StartDate + ":";
        ASPxLabel2.Text = Resx.EndDate + ":";

        textAbsences = Resx.Absences;
        textVacations = Resx.Vacations;
        textMoviments = Resx.Movements;
        textApprovals = Resx.Approvals;

    }

    /// <summary>
    /// Restores the date filters that RefreshData saved into the shared EmployeeDetails, so
    /// returning to the page keeps the last chosen range.
    /// </summary>
    private void LoadInitialData()
    {
        this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
        // Atualizar nome do campo conforme parametro de mostrar horas efetivas completas
        GridViewDataTextColumn efectiveHoursOriginal = gridExceptionList.Columns["efectiveHoursOriginal"] as GridViewDataTextColumn;

        // When the column exists, the FullEffectiveHours parameter decides which field it binds
        // to: FullEfectiveWorkHours when true, EfectiveWorkHours otherwise.
        if (efectiveHoursOriginal != null)
            efectiveHoursOriginal.FieldName = ParametersDto.FullEffectiveHours ? "FullEfectiveWorkHours" : "EfectiveWorkHours";
    }

    #endregion

    #region "Events"

    /// <summary>
    /// Reloads the grid for the current filters without recalculating.
    /// </summary>
    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        RefreshData(false);
    }

    /// <summary>
    /// commandArgument carries a row's IdWorkResume. panel selects the client function: 0 absences,
    /// 1 vacations, 2 movements, 3 approvals. An unparseable id, an id missing from the list, or
    /// any other panel number does nothing.
    /// </summary>
    private void ShowPanel(string commandArgument, int panel)
    {
        Guid idWorkResume;
        if (Guid.TryParse(commandArgument, out idWorkResume))
        {
            EmployeeTreatmentViewModelSelected = EmployeesTreatmentList.FirstOrDefault(x => x.IdWorkResume == idWorkResume);

            if (EmployeeTreatmentViewModelSelected != null)
            {
                // A day is locked when Closed is set, or when ClosedToEmployees is set and the row
                // belongs to the logged-in employee. In that case the grid's JS properties carry a
                // warning to the client and no panel opens.
                if (EmployeeTreatmentViewModelSelected.WorkResume.Closed || (EmployeeTreatmentViewModelSelected.WorkResume.ClosedToEmployees && EmployeeTreatmentViewModelSelected.WorkResume.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees))
                {
                    this.gridExceptionList.JSProperties["cpAlertIcon"] = "w";
                    this.gridExceptionList.JSProperties["cpAlertMessage"] = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    return;
                }

                switch (panel)
                {
                    case 0: // Absences
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanel", "showPanel();", true);
                        break;
                    case 1: // Vacations
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelVacations", "showPanelVacations();", true);
                        break;
                    case 2: // Moviments
                        // Only the movements panel needs the employee id and day, so only this
                        // branch stores them for the panel's later use.
                        idEmployeeEdit = EmployeeTreatmentViewModelSelected.IdEmployee.ToString();
                        dateEmployeeEdit = EmployeeTreatmentViewModelSelected.WorkResume.Date;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelMoviments", "showPanelMoviments();", true);
                        break;
                    case 3: // Approvals
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelApprovals", "showPanelApprovals();", true);
                        break;
                    default:
                        break;
                }
            }

        }
    }

    /// <summary>
    /// The four handlers below differ only in the panel index they pass with the button's
    /// CommandArgument; a sender that is not a LinkButton is ignored.
    /// </summary>
    protected void LinkButtonAbsencesPanel_Click(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        if (link != null)
        {
            this.ShowPanel(link.CommandArgument, 0);
        }
    }

    protected void LinkButtonVacationsPanel_Click(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        if (link != null)
        {
            this.ShowPanel(link.CommandArgument, 1);
        }
    }

    protected void LinkButtonMovimentsPanel_Click(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        if (link != null)
        {
            this.ShowPanel(link.CommandArgument, 2);
        }
    }

    protected void LinkButtonApprovalsPanel_Click(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        if (link != null)
        {
            this.ShowPanel(link.CommandArgument, 3);
        }
    }

    /// <summary>
    /// Data flow: the filters are saved to EmployeeDetails, the employees are read from
    /// SelectionTree, a recalculation runs when recalc is true, and the list is reloaded and
    /// rebound.
    /// </summary>
    protected void RefreshData(bool recalc)
    {
        try
        {
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

            var idsEmployeee = this.SelectionTree.GetSelectedEmployeesByRole();
            // With no employees selected the method warns and returns, leaving the previous list
            // and grid untouched.
            if (idsEmployeee.Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            // Recalculation runs before the list is read, so the grid shows the recalculated
            // values.
            if (recalc)
            {
                TimeTrackLogic.Logic.Core.RecalcData(idsEmployeee, ASPxDateEdit1.Date, ASPxDateEdit2.Date, true);
            }

            // The range spans the start day's midnight to SharedUtils.GetEndDay of the end date.
            // For 1st to 3rd, that is the 1st at 00:00 through the end of the 3rd.
            this.EmployeesTreatmentList = ReportsManager.WorkResume.GetEmployeeTreatmentViewModel(idsEmployeee, this.ASPxDateEdit1.Date.Date, SharedUtils.GetEndDay(this.ASPxDateEdit2.Date));

            this.BindGridView();

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.PortalUseDemo)
                ShowAlertBox(Resx.PortalInDemoModeTheDataPresentedMayNotComplyWithTheFiltersApplied, "Info", "");

        }
        catch
        {
        }
    }

    /// <summary>
    /// Same as a consult, but recalculates the selected employees over the range first.
    /// </summary>
    protected void ASPxButtonRecalc_Click(object sender, EventArgs e)
    {
        RefreshData(true);
    }

    /// <summary>
    /// Paints each data row with the summary's own text and background colors. Header, group and
    /// other rows are skipped, as are rows missing either color.
    /// </summary>
    protected void gridExceptionList_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != GridViewRowType.Data || this.TimeTrackLogic == null || this.TimeTrackLogic.Logic == null || this.TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            ASPxGridView gridView = sender as ASPxGridView;

            if (gridView == null)
                return;

            if (e.VisibleIndex >= 0)
            {
                EmployeeTreatmentViewModel employeeTreatmentViewModel = gridView.GetRow(e.VisibleIndex) as EmployeeTreatmentViewModel;
                if (employeeTreatmentViewModel != null && !string.IsNullOrEmpty(employeeTreatmentViewModel.WorkResume.BackColor) && !string.IsNullOrEmpty(employeeTreatmentViewModel.WorkResume.TextColor))
                {
                    for (int i = 0; i < e.Row.Cells.Count; i++)
                    {
                        // Each color string is parsed by ColorTranslator.FromHtml and written back
                        // with ToHtml, so the style gets a normalized HTML color. A string that
                        // cannot be parsed throws and is logged below.
                        e.Row.Cells[i].Style.Add("color", ColorTranslator.ToHtml(ColorTranslator.FromHtml(employeeTreatmentViewModel.WorkResume.TextColor)));
                        e.Row.Cells[i].Style.Add("background-color", ColorTranslator.ToHtml(ColorTranslator.FromHtml(employeeTreatmentViewModel.WorkResume.BackColor)));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(new StackTrace(ex, true).GetFrame(0).GetFileLineNumber().ToString() + " ", ex);
        }
    }

    /// <summary>
    /// Cancelling the edit and the update first stops the grid from writing to a data source
    /// itself. This handler saves each change through Database and then reloads the list.
    /// </summary>
    protected void gridExceptionList_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {

        gridExceptionList.CancelEdit();
        e.Cancel = true;

        try
        {
            // The grid's key field is IdWorkResume; the matching view model from the stored list
            // gives both the work summary and its hour-package record, which may be null.
            Guid id = (Guid)e.Keys["IdWorkResume"];

            EmployeeTreatmentViewModel employeeTreatmentViewModel = EmployeesTreatmentList.FirstOrDefault(x => x.IdWorkResume == id);
            if (employeeTreatmentViewModel != null)
            {
                var workResume = employeeTreatmentViewModel.WorkResume;
                var hourPackageResume = employeeTreatmentViewModel.HourPackageResume;

                // These day bounds limit where new movement times may fall. They default to the
                // calendar day; a new summary takes its schedule's bounds when one exists, and a
                // saved one uses its stored StartOfDay and EndOfDay.
                DateTime startOfDay = workResume.Date.Date;
                DateTime endOfDay = SharedUtils.GetEndDay(workResume.Date);

                if (workResume.IsNew)
                {
                    var schedule = TimeTrackLogic.Logic.Core.GetScheduleFromDate(workResume.IdEmployee, workResume.Date);
                    if (schedule != null)
                    {
                        startOfDay = schedule.StartOfDay;
                        endOfDay = schedule.EndOfDay;
                    }
                }
                else
                {
                    startOfDay = workResume.StartOfDay;
                    endOfDay = workResume.EndOfDay;
                }

                bool save = false;

                // The two lock flags are applied before the lock check below, so a locked day can
                // still be unlocked and an open day can be locked in the same edit.
                if (e.OldValues["Closed"].ToString() != e.NewValues["Closed"].ToString())
                {
                    workResume.Closed = SharedUtils.GetBool(e.NewValues["Closed"], false);
                    save = true;
                }

                if (e.OldValues["ClosedToEmployees"].ToString() != e.NewValues["ClosedToEmployees"].ToString())
                {
                    workResume.ClosedToEmployees = SharedUtils.GetBool(e.NewValues["ClosedToEmployees"], false);
                    save = true;
                }

                // When the day ends up locked, only the lock flag changes are saved and every
                // other edited column is dropped. If no flag changed, the client gets the
                // validated-day warning instead.
                if (workResume.Closed || (workResume.ClosedToEmployees && workResume.IdEmployee == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees))
                {
                    if (save)
                    {
                        if (workResume.IsNew)
                        {
                            Database.AddWorkResumeDto(workResume);
                        }
                        else
                        {
                            Database.UpdateWorkResumeDto(workResume);
                        }

                        RefreshData(false);
                    }
                    else
                    {
                        this.gridExceptionList.JSProperties["cpAlertIcon"] = "w";
                        this.gridExceptionList.JSProperties["cpAlertMessage"] = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    }

                    return;
                }

                bool recalcData = false;

                // The ten movement columns pair with the stored times M1 to M10 in order:
                // MovEntry1 with M1, MovExit1 with M2, on up to MovExit5 with M10. A null new
                // value becomes "", which ProcessMovements treats as clearing that slot.
                string mov1Input = e.NewValues["MovEntry1"] == null ? "" : e.NewValues["MovEntry1"].ToString();
                string mov2Output = e.NewValues["MovExit1"] == null ? "" : e.NewValues["MovExit1"].ToString();
                string mov3Input = e.NewValues["MovEntry2"] == null ? "" : e.NewValues["MovEntry2"].ToString();
                string mov4Output = e.NewValues["MovExit2"] == null ? "" : e.NewValues["MovExit2"].ToString();
                string mov5Input = e.NewValues["MovEntry3"] == null ? "" : e.NewValues["MovEntry3"].ToString();
                string mov6Output = e.NewValues["MovExit3"] == null ? "" : e.NewValues["MovExit3"].ToString();
                string mov7Input = e.NewValues["MovEntry4"] == null ? "" : e.NewValues["MovEntry4"].ToString();
                string mov8Output = e.NewValues["MovExit4"] == null ? "" : e.NewValues["MovExit4"].ToString();
                string mov9Input = e.NewValues["MovEntry5"] == null ? "" : e.NewValues["MovEntry5"].ToString();
                string mov10Output = e.NewValues["MovExit5"] == null ? "" : e.NewValues["MovExit5"].ToString();

                // Each changed slot ignores the old movement found at the stored time and adds one
                // for the new time. Any movement change forces a save and marks the day for
                // recalculation.
                if (e.OldValues["MovEntry1"].ToString() != mov1Input)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov1Input, e.OldValues["MovEntry1"].ToString(), workResume.M1);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovExit1"].ToString() != mov2Output)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov2Output, e.OldValues["MovExit1"].ToString(), workResume.M2);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovEntry2"].ToString() != mov3Input)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov3Input, e.OldValues["MovEntry2"].ToString(), workResume.M3);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovExit2"].ToString() != mov4Output)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov4Output, e.OldValues["MovExit2"].ToString(), workResume.M4);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovEntry3"].ToString() != mov5Input)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov5Input, e.OldValues["MovEntry3"].ToString(), workResume.M5);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovExit3"].ToString() != mov6Output)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov6Output, e.OldValues["MovExit3"].ToString(), workResume.M6);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovEntry4"].ToString() != mov7Input)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov7Input, e.OldValues["MovEntry4"].ToString(), workResume.M7);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovExit4"].ToString() != mov8Output)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov8Output, e.OldValues["MovExit4"].ToString(), workResume.M8);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovEntry5"].ToString() != mov9Input)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov9Input, e.OldValues["MovEntry5"].ToString(), workResume.M9);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["MovExit5"].ToString() != mov10Output)
                {
                    ProcessMovements(workResume, startOfDay, endOfDay, mov10Output, e.OldValues["MovExit5"].ToString(), workResume.M10);

                    save = true;
                    recalcData = true;
                }

                if (e.OldValues["ExtraHoursManualValue"].ToString() != e.NewValues["ExtraHoursManualValue"].ToString())
                {
                    // An empty value or "00:00" turns the manual extra hours off and resets the
                    // value to the minimum date. Otherwise the span is added to that base, so
                    // "02:30" stores the minimum date plus 2 h 30 min.
                    if (e.NewValues["ExtraHoursManualValue"].ToString() == "" || e.NewValues["ExtraHoursManualValue"].ToString() == "00:00")
                    {
                        workResume.ExtraHoursManual = false;
                        workResume.ExtraHoursManualValue = SharedUtils.GetMinimunDate();
                    }
                    else
                    {
                        workResume.ExtraHoursManual = true;
                        TimeSpan ts = SharedUtils.GetTimeSpanFromString(e.NewValues["ExtraHoursManualValue"].ToString());
                        workResume.ExtraHoursManualValue = SharedUtils.GetMinimunDate().Add(ts);
                    }

                    save = true;
                    recalcData = true;
                }

                // Both old and new values must be present and differ. With no hour-package record
                // for the day, a new one is built from the employee's parameter settings. If the
                // employee is not found, the edit is skipped.
                if (e.OldValues["PackageHoursBalanceDayManual"] != null && e.NewValues["PackageHoursBalanceDayManual"] != null && e.OldValues["PackageHoursBalanceDayManual"].ToString() != e.NewValues["PackageHoursBalanceDayManual"].ToString())
                {
                    if (hourPackageResume == null)
                    {
                        var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == workResume.IdEmployee);
                        if (employee != null)
                        {
                            EmployeeParameterSettings empParameterSettings = Core.GetEmployeeParametersDto(employee);

                            hourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = workResume.IdEmployee,
                                Date = workResume.Date,
                                Day = workResume.Date.Day,
                                Month = workResume.Date.Month,
                                Year = workResume.Date.Year,
                                Approved = empParameterSettings.HoursPackageAutomaticallyApproved,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = !empParameterSettings.HourPackageNeedEmployeeJustification,
                                IsNew = true
                            };
                        }
                    }

                    if (hourPackageResume != null)
                    {
                        string value = e.NewValues["PackageHoursBalanceDayManual"].ToString();
                        // All three zero forms switch the package back to automatic and unlock it.
                        // A nonzero value is stored as a manual total in minutes and locked.
                        if (value == "" || value == "00:00" || value == "-00:00")
                        {
                            hourPackageResume.Manual = false;
                            hourPackageResume.TotalManual = 0;
                            hourPackageResume.Locked = false;
                        }
                        else
                        {
                            // Hours and minutes are parsed without signs, and the sign is applied
                            // once at the end. For example, "-01:30" splits into "-01" and "30",
                            // gives 1*60+30 = 90 minutes, and becomes -90.
                            string[] t = value.Split(':');
                            int minutes = Convert.ToInt32(t[0].Replace("-", "")) * 60 + Convert.ToInt32(t[1].Replace("-", ""));
                            if (value.Contains("-")) minutes *= -1;

                            hourPackageResume.Manual = true;
                            hourPackageResume.TotalManual = minutes;
                            hourPackageResume.Locked = true;
                        }

                        // The hour-package record is written right away, apart from the
                        // work-summary save below. It sets recalcData but not save.
                        Database.UpdateHourPackageResumeDto(hourPackageResume);
                        recalcData = true;
                    }
                }

                if (e.OldValues["ExtraHoursAproved"].ToString() != e.NewValues["ExtraHoursAproved"].ToString())
                {
                    // The parameter-based default is passed with the new value when the approval
                    // flag changes.
                    workResume.ExtraHoursAproved = SharedUtils.GetBool(e.NewValues["ExtraHoursAproved"], !ParametersDto.ApprovalExtraHoursRequired);

                    save = true;
                }

                // A change to the package approval applies only when a package record exists,
                // including one built earlier in this call. It is saved at once and does not
                // trigger a recalculation.
                if (e.OldValues["HourPackageApproved"].ToString() != e.NewValues["HourPackageApproved"].ToString())
                {
                    if (hourPackageResume != null)
                    {
                        hourPackageResume.Approved = SharedUtils.GetBool(e.NewValues["HourPackageApproved"], ParametersDto.HoursPackageAutomaticallyApproved);
                        Database.UpdateHourPackageResumeDto(hourPackageResume);
                    }
                }

                if (e.OldValues["EfectiveWorkHoursManual"].ToString() != e.NewValues["EfectiveWorkHoursManual"].ToString())
                {
                    workResume.EfectiveWorkHoursManual = SharedUtils.GetBool(e.NewValues["EfectiveWorkHoursManual"], true);

                    save = true;
                }

                // The manual effective hours are stored as the minimum date plus the entered span,
                // the same encoding used for ExtraHoursManualValue.
                if (e.OldValues["EfectiveWorkHoursManualValue"].ToString() != e.NewValues["EfectiveWorkHoursManualValue"].ToString())
                {
                    TimeSpan ts = SharedUtils.GetTimeSpanFromString(e.NewValues["EfectiveWorkHoursManualValue"].ToString());
                    workResume.EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate().Add(ts);

                    save = true;
                }

                // Observations may be null on either side, so both sides are turned into strings
                // before comparing.
                string oldValueObservations = e.OldValues["Observations"] == null ? "" : e.OldValues["Observations"].ToString();
                string newValueObservations = e.NewValues["Observations"] == null ? "" : e.NewValues["Observations"].ToString();

                if (oldValueObservations != newValueObservations)
                {
                    workResume.Observations = newValueObservations;

                    save = true;
                }

                // The summary is saved once, after all column changes, inserted or updated
                // according to IsNew.
                if (save)
                {
                    if (workResume.IsNew)
                    {
                        Database.AddWorkResumeDto(workResume);
                    }
                    else
                    {
                        Database.UpdateWorkResumeDto(workResume);
                    }
                }

                // Only movement, extra-hour and package changes set recalcData. The recalculation
                // also needs the AutomaticRecalcData parameter and covers just this employee on
                // this one day.
                if (recalcData && TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    TimeTrackLogic.Logic.Core.RecalcData(new List<Guid>() { workResume.IdEmployee }, workResume.Date, SharedUtils.GetEndDay(workResume.Date), true);
                }

                // Reloads the grid through the normal consult path; with no employees selected,
                // this shows the selection warning instead.
                RefreshData(false);
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(new StackTrace(ex, true).GetFrame(0).GetFileLineNumber().ToString() + " gridExceptionList_RowUpdating: " + ex.Message, ex);
        }
    }
    /// <summary>
    /// Replaces one movement slot. oldDate is the stored time of the current movement and locates
    /// it, and newTimeValue is the edited "hh:mm" text, with "" meaning clear the slot.
    /// </summary>
    private void ProcessMovements(WorkResumeDto workResume, DateTime startOfDay, DateTime endOfDay, string newTimeValue, string oldValue, DateTime oldDate)
    {
        try
        {
            TimeSpan ts = TimeSpan.Zero;
            // A non-empty value that is not a valid TimeSpan leaves the slot unchanged: nothing is
            // ignored and nothing is added.
            if (newTimeValue != "" && !TimeSpan.TryParse(newTimeValue, out ts))
                return;


            if (oldValue != "")
            {
                // The previous movement is marked Ignored and updated, not deleted.
                var movRemove = Database.GetMovementDtoByEmployeeAndDate(workResume.IdEmployee, oldDate, false);
                if (movRemove != null)
                {
                    movRemove.Ignored = true;
                    Database.UpdateMovementDto(movRemove);
                }
            }

            if (newTimeValue != "")
            {
                // The time is added to the day's date, so "08:15" gives that day at 08:15.
                // SharedUtils.CorrectDate then adjusts it with the day bounds worked out by the
                // caller.
                DateTime adjustedDate = SharedUtils.CorrectDate(workResume.Date.Date.Add(ts), startOfDay, endOfDay);

                bool approvedOrNot = true;

                // Users with AdminApprovalBool set keep approvedOrNot true. For other users,
                // CheckApprovedOrNot decides from the acting employee, the target employee and the
                // user's AutomaticApproval.
                if (!TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
                {
                    approvedOrNot = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("moviments", Guid.Empty, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, workResume.IdEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, true, true);
                }

                var resultMoviment = Core.AddMovementDto(adjustedDate, workResume.IdEmployee, MovementSource.Manually, Oids.idMovimentsTypeEntryWork, null, "", false, false, "",
                        this.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, approvedOrNot);

                if (resultMoviment.Success)
                {
                    // An unapproved movement gets an approval record linked to its new id.
                    // Tracking requests are then checked for every movement that was added.
                    if (!approvedOrNot)
                    {
                        TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("moviments", resultMoviment.Data.IdMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, workResume.IdEmployee, approvedOrNot, true);
                    }

                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(resultMoviment.Data.IdMoviments, "moviments", workResume.IdEmployee, approvedOrNot, false, this.EmployeeDetails.Employee.IdEmployees);
                }
                else
                {
                    // A failed add sends its error message to the client through the grid's alert
                    // JS properties.
                    this.gridExceptionList.JSProperties["cpAlertIcon"] = "e";
                    this.gridExceptionList.JSProperties["cpAlertMessage"] = resultMoviment.ErrorMessage;
                }
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(new StackTrace(ex, true).GetFrame(0).GetFileLineNumber().ToString() + " ProcessMovements: ", ex);
        }
    }
    #endregion
}
