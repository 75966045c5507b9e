/*
 * Shows one selected employee's records that are waiting for approval and lets the user approve or
 * reject them, grouped as movements, absences, vacations, extra hours and hour packages over the
 * selected work resume's StartOfDay to EndOfDay span. On the first request, LoadInitData queries
 * the database for the five lists and stores each one in session. It then binds them to five
 * grids, one per tab. On later postbacks and callbacks, Page_Load rebinds the grids from those
 * session lists, so selections and edits resolve against the same objects that were loaded. Each
 * approve or delete handler does the same steps: it reads the selected keys from its grid, finds
 * the matching DTOs in the session list, checks the day lock, changes and saves each record,
 * optionally sends alerts and tracking updates, and shows a summary. It then triggers an optional
 * recalculation and calls LoadInitData to refresh everything from the database.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.resources.Resources.Localization;
using DevExpress.XtraPrinting;
using log4net;
using time.track.utils;
using time.track.logic;
using time.track.logic.Dtos;
using Shared = time.track.utils.Shared;
using SharedUtils = time.track.logic.SharedUtils;

public partial class PanelApprovalList : BasePageExtended
{
    /// <summary>
    /// Server controls declared in the markup: a tab control holding five grids, with approve and
    /// delete buttons for every grid except the extra-hours grid, which is edited row by row
    /// through ASPxGridViewExtraHours_RowUpdating.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxCheckBox ASPxCheckBoxAdminApproval;
    protected ASPxPageControl ASPxPageControl1;
    protected ContentControl ContentControl1;
    protected ASPxGridView ASPxGridView1;
    protected ASPxButton ASPxButtonApproveSelected;
    protected ASPxButton ASPxButtonDeleteSelected;
    protected ContentControl ContentControl5;
    protected ASPxGridView ASPxGridViewAbsences;
    /// <summary>
    /// Holds text entered on the client. The absence handlers write it into Justify when approving,
    /// and into both Justify and Comments when deleting.
    /// </summary>
    protected HiddenField SendA;
    protected ASPxButton ASPxButtonApproveSelectedAbsences;
    protected ASPxButton ASPxButtonDeleteSelectedAbsences;
    protected ContentControl ContentControl2;
    protected ASPxGridView ASPxGridViewVacations;
    /// <summary>
    /// Holds text entered on the client. The vacation handlers copy it into Observations on both
    /// approval and deletion, with no default when it is empty.
    /// </summary>
    protected HiddenField SendB;
    protected ASPxButton ASPxButtonApproveSelectedVacations;
    protected ASPxButton ASPxButtonDeleteSelectedVacations;
    protected ContentControl ContentControl3;
    protected ASPxGridView ASPxGridViewExtraHours;
    protected ContentControl ContentControl4;
    protected ASPxGridView ASPxGridViewPackageHours;
    protected ASPxButton ASPxButtonApproveSelectedPackageHours;
    protected ASPxButton ASPxButtonDeleteSelectedPackageHours;

    /// <summary>
    /// Protected so the page markup can read it; it keeps this fixed Portuguese text because no
    /// code here reassigns it.
    /// </summary>
    protected string textMoviments = "Aprovações";
    /// <summary>
    /// Stays empty until loadLanguageResources fills it from Resx; that happens on every request,
    /// so the markup always sees the localized question.
    /// </summary>
    protected string questionApprove = "";
    protected string questionDelete = "";

    /// <summary>
    /// The movements pending approval. It is kept in session so the objects bound to the grid
    /// survive postbacks, and the handlers change these same instances before saving them. Only
    /// LoadInitData assigns it.
    /// </summary>
    public List<MovementDto> PanelApprovalMovementList
    {
        get
        {
            return GetSessionValue<List<MovementDto>>("PanelApprovalMovementList");
        }
        set
        {
            SetSessionValue("PanelApprovalMovementList", value);
        }
    }
    /// <summary>
    /// Absences with reason text for the grid; the handlers use the inner Absence object for
    /// updates.
    /// </summary>
    public List<AbsenceWithReasonDto> PanelApprovalAbsenceList
    {
        get
        {
            return GetSessionValue<List<AbsenceWithReasonDto>>("PanelApprovalAbsenceList");
        }
        set
        {
            SetSessionValue("PanelApprovalAbsenceList", value);
        }
    }
    /// <summary>
    /// The vacations shown in the vacations grid. The approve and delete handlers look up selected
    /// rows here by IdVacations.
    /// </summary>
    public List<VacationDto> PanelApprovalVacationList
    {
        get
        {
            return GetSessionValue<List<VacationDto>>("PanelApprovalVacationList");
        }
        set
        {
            SetSessionValue("PanelApprovalVacationList", value);
        }
    }
    /// <summary>
    /// Work-resume rows for the extra-hours grid; ASPxGridViewExtraHours_RowUpdating edits rows in
    /// place by IdWorkResume.
    /// </summary>
    public List<WorkResumeDto> PanelApprovalWorkResumeDtoList
    {
        get
        {
            return GetSessionValue<List<WorkResumeDto>>("PanelApprovalWorkResumeDtoList");
        }
        set
        {
            SetSessionValue("PanelApprovalWorkResumeDtoList", value);
        }
    }
    /// <summary>
    /// Hour-package summaries for the package-hours grid, looked up by IdHoursPackageResume.
    /// </summary>
    public List<HourPackageResumeDto> PanelApprovalHourPackageList
    {
        get
        {
            return GetSessionValue<List<HourPackageResumeDto>>("PanelApprovalHourPackageList");
        }
        set
        {
            SetSessionValue("PanelApprovalHourPackageList", value);
        }
    }
    /// <summary>
    /// Entry point for every request. It checks access, localizes the grids, and then either loads
    /// fresh data (first request) or rebinds the cached session lists (postback or callback). Any
    /// exception is logged with its message and does not reach the caller.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When access is refused, nothing is localized or bound for the rest of this request.
            if (!ValidateUserAccess())
            {
                return;
            }

            // Runs before the load/rebind branch, so tab titles, grid texts and the confirmation
            // questions are set on every request, including callbacks.
            loadLanguageResources();

            // Only a plain first request hits the database here. Button clicks and grid callbacks
            // start from the session lists that this load saved.
            if (!IsCallback && !IsPostBack)
            {
                // Recorded once per first visit, not on each postback.
                AddViewPageAudit("Approvals", "");
                LoadInitData();
            }
            else
            {
                // DevExpress grids need their data source on each postback or callback to resolve
                // selected rows and row edits. Binding from session avoids querying the database
                // again on every round trip.
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((ex.Message), ex);
        }

    }

    /// <summary>
	/// vincula a informação das listas às grelhas na página
	/// </summary>
	private void BindGridView()
    {
        // Each grid is bound straight to its session list, so the grid rows and the handlers'
        // lookups refer to the same DTO instances.
        this.ASPxGridView1.DataSource = PanelApprovalMovementList;
        this.ASPxGridView1.DataBind();

        this.ASPxGridViewAbsences.DataSource = PanelApprovalAbsenceList;
        this.ASPxGridViewAbsences.DataBind();

        this.ASPxGridViewVacations.DataSource = PanelApprovalVacationList;
        this.ASPxGridViewVacations.DataBind();

        this.ASPxGridViewExtraHours.DataSource = PanelApprovalWorkResumeDtoList;
        this.ASPxGridViewExtraHours.DataBind();

        this.ASPxGridViewPackageHours.DataSource = PanelApprovalHourPackageList;
        this.ASPxGridViewPackageHours.DataBind();

    }

    /// <summary>
    /// Applies grid resources to all five grids and then names the tabs by position. Indexes 0 to 4
    /// must match the markup's tab order of movements, absences, vacations, extra hours and package
    /// hours.
    /// </summary>
    private void loadLanguageResources()
    {
        ConfigureGridResources(ASPxGridView1);
        ConfigureGridResources(ASPxGridViewAbsences);
        ConfigureGridResources(ASPxGridViewVacations);
        ConfigureGridResources(ASPxGridViewExtraHours);
        ConfigureGridResources(ASPxGridViewPackageHours);

        ASPxPageControl1.TabPages[0].Text = Resx.Movements;
        ASPxPageControl1.TabPages[1].Text = Resx.Absences;
        ASPxPageControl1.TabPages[2].Text = Resx.Vacations;
        ASPxPageControl1.TabPages[3].Text = Resx.ExtraHours;
        ASPxPageControl1.TabPages[4].Text = Resx.PackageHours;

        // These localized strings overwrite the empty defaults on every request.
        this.questionApprove = Resx.WantApproveSelectedRecords;
        this.questionDelete = Resx.WantDeleteSelectedRecords;

    }

    /// <summary>
    /// Reloads all five lists for the selected employee from the database, replaces the session
    /// copies, and rebinds. Every handler calls it at the end, so the grids drop the records that
    /// were just approved or rejected.
    /// </summary>
    private void LoadInitData()
    {
        // A user without AdminApprovalBool gets the admin-approval box unchecked and disabled,
        // which sends the approve handlers down the approval-chain path.
        if (!TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool)
        {
            ASPxCheckBoxAdminApproval.Checked = false;
            ASPxCheckBoxAdminApproval.Enabled = false;
        }

        // Both bounds come from the selected employee's current work resume, and all five queries
        // share this same range.
        DateTime StartOfWeek = EmployeeTreatmentViewModelSelected.WorkResume.StartOfDay;
        DateTime EndOfWeek = EmployeeTreatmentViewModelSelected.WorkResume.EndOfDay;

        // The database methods take a list of employee ids; here it holds only the selected
        // employee.
        List<Guid> ls_idEmployees = new List<Guid> { EmployeeTreatmentViewModelSelected.IdEmployee };

        //Movements, Absences, Vacations, PackageHours, ExtraHours

        PanelApprovalMovementList = Database.GetMovementListDtoNotApproved(ls_idEmployees, StartOfWeek, EndOfWeek);
        PanelApprovalAbsenceList = Database.GetAbsencesWithReasonListDto(ls_idEmployees, StartOfWeek, EndOfWeek, null, 0, 2);
        PanelApprovalVacationList = Database.GetVacationListDto(ls_idEmployees, StartOfWeek, EndOfWeek, 2);
        PanelApprovalWorkResumeDtoList = Database.GetWorkResumeListDto(ls_idEmployees, StartOfWeek, EndOfWeek);
        PanelApprovalHourPackageList = Database.GetHourPackageResumeListDtoNotApproved(ls_idEmployees, StartOfWeek, EndOfWeek);

        // Binding here covers both the first request and the refresh after an action.
        BindGridView();
    }

    #region Movements

    /// <summary>
    /// Approves the selected movements. With the admin-approval box checked, each one is marked
    /// approved and approved-by-superior directly. Otherwise the approval chain may leave it
    /// pending. Only records that are saved successfully are counted, tracked and alerted.
    /// </summary>
    protected void ASPxButtonApproveSelected_Click(object sender, EventArgs e)
    {

        try
        {
            // OfType<Guid> drops any selected value that is not a Guid, such as a null, so those
            // rows are never processed.
            List<Guid> ls_Selected = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList();
            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseTheDataToApprove, "Warning");
                return;
            }

            int c = 0;
            bool approvalsArePending = false;
            foreach (var idSelected in ls_Selected)
            {
                // Looked up in the session list loaded earlier; a selected id with no match there
                // is skipped without a message.
                MovementDto md = PanelApprovalMovementList.FirstOrDefault(x => x.IdMoviments == idSelected);
                if (md != null)
                {
                    // The lock check uses the selected employee's work resume and date, not the
                    // movement's own data, so every iteration gets the same result. When it is
                    // true, the warning is raised once per selected record and nothing is saved.
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }
                    // The admin path skips CheckApprovedOrNot and AddOrUpdateApprovals and sets
                    // both flags to true.
                    if (ASPxCheckBoxAdminApproval.Checked)
                    {
                        md.Approved = true;
                        md.ApprovedBySuperior = true;
                    }
                    else
                    {
                        // Defaults to approved. A user whose AdminApprovalBool is true, but who
                        // left the box unchecked, approves directly without any approval-chain
                        // calls, and ApprovedBySuperior is not set.
                        bool approved = true;
                        if (TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool == false)
                        {
                            // CheckApprovedOrNot gives this approver's decision for the movement,
                            // and AddOrUpdateApprovals records it. A return of -2 makes the
                            // movement count as pending, and it is neither saved nor counted.
                            approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("moviments", md.IdMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, md.IdEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval);
                            int val = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("moviments", md.IdMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, md.IdEmployee, approved);
                            if (val == -2)
                            {
                                approvalsArePending = true;
                                continue;
                            }
                        }

                        // A decision of false is still saved, with Approved set to false, and it
                        // switches the summary to the pending-approval message.
                        if (approved == false)
                            approvalsArePending = true;

                        md.Approved = approved;
                    }

                    // Tracking and both alerts run only after a successful save. The alert link
                    // carries today's date rather than the movement's date.
                    if (Database.UpdateMovementDto(md))
                    {
                        c++;
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(md.IdMoviments, "moviments", md.IdEmployee, true, false, EmployeeDetails.IdEmployee);

                        TimeTrackLogic.Logic.Core.NeedToSendAlert(md.IdEmployee, Oids.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "",
                            md.IdMoviments, Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + md.IdEmployee.ToString() + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(md.IdEmployee, Oids.idAlertsTypeApproveMoviments, DateTime.Now, "", "", "", "", "",
                            md.IdMoviments, Resx.Approved, "Attendance/EmployeeMovements.aspx?idEmployee=" + md.IdEmployee.ToString() + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                    }
                }
            }

            // The summary reports only saved records; for example, with c = 3 and one record
            // pending it shows the approved prefix, 3, the movements text, and then the
            // pending-approval sentence, joined with no separator.
            if (approvalsArePending == true)
            {
                ShowAlertBox(Resx.ApprovalCompletedApprovedM + " " + c + " " + Resx.NewSMovementS + Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Info");
            }
            else
            {
                ShowAlertBox(Resx.ApprovalCompletedApprovedM + " " + c + " " + Resx.NewSMovementS, "Success");
            }

            // Recalculation runs once per click for the selected employee and date, after all the
            // updates, and only when the AutomaticRecalcData parameter is on.
            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    /// <summary>
    /// Rejects the selected movements by setting Ignored and saving; no row is deleted. Tracking is
    /// called with the flag pair false/true, the opposite of the approve path, and the alerts carry
    /// Resx.Disapproved.
    /// </summary>
    protected void ASPxButtonDeleteSelected_Click(object sender, EventArgs e)
    {
        try
        {
            List<Guid> ls_Selected = ASPxGridView1.GetSelectedFieldValues("IdMoviments").OfType<Guid>().ToList();
            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseTheDataToDelete, "Warning");
                return;
            }

            int c = 0;

            foreach (var idSelected in ls_Selected)
            {
                MovementDto md = PanelApprovalMovementList.FirstOrDefault(x => x.IdMoviments == idSelected);
                if (md != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    // Ignored is the only field changed here; the approval flags keep whatever
                    // values they had.
                    md.Ignored = true;

                    if (Database.UpdateMovementDto(md))
                    {
                        c++;
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(md.IdMoviments, "moviments", md.IdEmployee, false, true, EmployeeDetails.IdEmployee);

                        TimeTrackLogic.Logic.Core.NeedToSendAlert(md.IdEmployee, Oids.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "",
                            md.IdMoviments, Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + md.IdEmployee.ToString() + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(md.IdEmployee, Oids.idAlertsTypeApproveMoviments, DateTime.Now, "", "", "", "", "",
                            md.IdMoviments, Resx.Disapproved, "Attendance/EmployeeMovements.aspx?idEmployee=" + md.IdEmployee.ToString() + "&date=" + DateTime.Now.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                    }
                }
            }

            // The summary is always shown as Success, even when c is 0 because every record was
            // locked or failed to save.
            ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + c + " " + Resx.Movements, "Success");

            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    #endregion

    #region Absences

    /// <summary>
    /// Approves the selected absences, following the same admin and approval-chain logic as
    /// movements. It also writes the SendA text into the absence's Justify field before saving.
    /// </summary>
    protected void ASPxButtonApproveSelectedAbsences_Click(object sender, EventArgs e)
    {
        // Read before the try block, so an error here is not caught by the handler's logger.
        string send = SendA.Value.ToString();
        if (String.IsNullOrEmpty(send))
        {
            // Used as the justification when the client sent no text.
            send = "Ausência aprovada ";
        }
        try
        {
            List<Guid> ls_Selected = ASPxGridViewAbsences.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();

            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseTheAbsencesToApprove, "Warning");
                return;
            }
            int c = 0;
            bool approvalsArePending = false;

            foreach (var idSelected in ls_Selected)
            {
                AbsenceWithReasonDto ad = PanelApprovalAbsenceList.FirstOrDefault(x => x.IdAbsences == idSelected);
                if (ad != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    if (ASPxCheckBoxAdminApproval.Checked)
                    {
                        ad.Absence.Approved = true;
                        ad.Absence.ApprovedBySuperior = true;
                    }
                    else
                    {
                        bool approved = true;
                        if (TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool == false)
                        {
                            approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("absences", ad.Absence.IdAbsences, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, ad.Absence.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval);
                            int val = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("absences", ad.Absence.IdAbsences, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, ad.Absence.IdEmployees, approved);
                            if (val == -2)
                            {
                                approvalsArePending = true;
                                continue;
                            }
                        }

                        if (approved == false)
                            approvalsArePending = true;

                        ad.Absence.Approved = approved;
                    }

                    // Set only for absences that reach the save, since locked, unmatched and -2
                    // pending records have already been skipped.
                    ad.Absence.Justify = send;

                    // For absences, the alerts are sent before tracking. Tracking is called with
                    // false/true, the same flag pair the delete handlers use.
                    if (Database.UpdateAbsenceDto(ad.Absence))
                    {
                        c++;
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(ad.Absence.IdEmployees, Oids.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "",
                            ad.Absence.IdAbsences, Resx.Approved,
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + ad.Absence.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Absences);
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(ad.Absence.IdEmployees, Oids.idAlertsTypeApproveAbences, DateTime.Now, "", "", "", "", "",
                            ad.Absence.IdAbsences, Resx.Approved,
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + ad.Absence.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Absences);

                        // Runs only when UpdateAbsenceDto returned true, like the alerts above it.
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(ad.Absence.IdAbsences, "absences", ad.Absence.IdEmployees, false, true, EmployeeDetails.IdEmployee);
                    }
                }

            }
            // For example, with 2 absences saved and none pending, the message is the approved
            // prefix, 2 and the absences text, shown as Success.
            if (approvalsArePending == true)
            {
                ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + c + " " + Resx.NewAbsences + Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Info");
            }
            else
            {
                ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + c + " " + Resx.NewAbsences, "Success");
            }

            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    /// <summary>
    /// Rejects the selected absences. Each one gets the SendA text (possibly empty) in Justify and
    /// Comments and a DeletedAt stamp, is saved, and is then passed to delEmployeeAbsences.
    /// </summary>
    protected void ASPxButtonDeleteSelectedAbsences_Click(object sender, EventArgs e)
    {
        string send = SendA.Value.ToString();

        try
        {
            List<Guid> ls_Selected = ASPxGridViewAbsences.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();

            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseAbsencesToDelete, "Warning");
                return;
            }

            int c = 0;

            foreach (var idSelected in ls_Selected)
            {
                AbsenceWithReasonDto ad = PanelApprovalAbsenceList.FirstOrDefault(x => x.IdAbsences == idSelected);
                if (ad != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    // There is no default text here, unlike the approve handler, so an empty SendA
                    // value is stored as an empty justification.
                    ad.Absence.Justify = send;
                    ad.Absence.Comments = send;
                    ad.Absence.DeletedAt = DateTime.Now;

                    if (Database.UpdateAbsenceDto(ad.Absence))
                    {

                        // Called only after the update succeeds. Its result is not checked, and
                        // the record is counted either way.
                        TimeTrackLogic.Logic.DbMethods.delEmployeeAbsences(ad.IdEmployee.ToString(), ad.IdAbsences.ToString());
                        c++;
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(ad.Absence.IdEmployees, Oids.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "",
                            ad.Absence.IdAbsences, Resx.Disapproved,
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + ad.Absence.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Absences);
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(ad.Absence.IdEmployees, Oids.idAlertsTypeApproveAbences, DateTime.Now, "", "", "", "", "",
                            ad.Absence.IdAbsences, Resx.Disapproved,
                            "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + ad.Absence.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Absences);

                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(ad.Absence.IdAbsences, "absences", ad.Absence.IdEmployees, false, true, EmployeeDetails.IdEmployee);
                    }
                }
            }

            // Reports the count of absences whose update succeeded, always as Success.
            ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + c + " " + Resx.Absences + "!", "Success");

            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    #endregion

    #region Vacations

    /// <summary>
    /// Approves the selected vacations with the same admin and approval-chain logic. The SendB text
    /// goes into Observations, and the alert links point at the vacations page for the current
    /// year.
    /// </summary>
    protected void ASPxButtonApproveSelectedVacations_Click(object sender, EventArgs e)
    {
        string send = SendB.Value.ToString();
        try
        {
            List<Guid> ls_Selected = ASPxGridViewVacations.GetSelectedFieldValues("IdVacations").OfType<Guid>().ToList();
            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseTheHolidaysToApprove, "Warning");
                return;
            }
            int c = 0;
            bool approvalsArePending = false;
            foreach (var idSelected in ls_Selected)
            {
                VacationDto vd = PanelApprovalVacationList.FirstOrDefault(x => x.IdVacations == idSelected);
                if (vd != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    if (ASPxCheckBoxAdminApproval.Checked)
                    {
                        vd.Approved = true;
                        vd.ApprovedBySuperior = true;
                    }
                    else
                    {
                        bool approved = true;
                        if (TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool == false)
                        {
                            // The approval-chain calls use the "vacations" key and the vacation's
                            // own employee id; a -2 result leaves the vacation pending and
                            // unsaved.
                            approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("vacations", vd.IdVacations, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, vd.IdEmployees, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval);
                            int val = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("vacations", vd.IdVacations, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, vd.IdEmployees, approved);
                            if (val == -2)
                            {
                                approvalsArePending = true;
                                continue;
                            }
                        }

                        if (approved == false)
                            approvalsArePending = true;

                        vd.Approved = approved;
                    }
                    // Overwrites any existing observations, even with an empty string when the
                    // client sent nothing.
                    vd.Observations = send;

                    if (Database.UpdateVacationDto(vd))
                    {
                        c++;
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(vd.IdEmployees, Oids.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "",
                            vd.IdVacations, Resx.Approved,
                            "AbsencesVacations/Vacations.aspx?idEmployee=" + vd.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(vd.IdEmployees, Oids.idAlertsTypeApproveVacations, DateTime.Now, "", "", "", "", "",
                            vd.IdVacations, Resx.Approved,
                            "AbsencesVacations/Vacations.aspx?idEmployee=" + vd.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(vd.IdVacations, "vacations", vd.IdEmployees, false, true, EmployeeDetails.IdEmployee);
                    }
                }

            }
            // A vacation saved with Approved set to false still counts in c, and it switches the
            // message to the pending variant.
            if (approvalsArePending == true)
            {
                ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + c + " " + Resx.NewVacationS + Resx.ThereAreRecordsThatHaveNotBeenApprovedBecauseTheyRequireAnotherApproval, "Info");
            }
            else
            {
                ShowAlertBox(Resx.ApprovalCompletedApprovedF + " " + c + " " + Resx.NewVacationS, "Success");
            }

            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    /// <summary>
    /// Rejects the selected vacations. Each one gets the SendB text in Observations and a DeletedAt
    /// stamp, and is saved. After a successful save it is deleted through delEmployeeVacations and
    /// triggers three alerts, including an unmark alert.
    /// </summary>
    protected void ASPxButtonDeleteSelectedVacations_Click(object sender, EventArgs e)
    {
        string send = SendB.Value.ToString();
        try
        {
            List<Guid> ls_Selected = ASPxGridViewVacations.GetSelectedFieldValues("IdVacations").OfType<Guid>().ToList();
            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseTheHolidaysToEliminate, "Warning");
                return;
            }

            int c = 0;

            foreach (var idSelected in ls_Selected)
            {
                VacationDto vd = PanelApprovalVacationList.FirstOrDefault(x => x.IdVacations == idSelected);
                if (vd != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    vd.Observations = send;

                    // The DeletedAt stamp is written by the update before delEmployeeVacations
                    // runs.
                    vd.DeletedAt = DateTime.Now;

                    if (Database.UpdateVacationDto(vd))
                    {
                        TimeTrackLogic.Logic.DbMethods.delEmployeeVacations(vd.IdEmployees.ToString(), vd.IdVacations.ToString());
                        c++;
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(vd.IdEmployees, Oids.idAlertsTypeApprovedRejectedInfo, DateTime.Now, "", "", "", "", "",
                            vd.IdVacations, Resx.Disapproved,
                            "AbsencesVacations/Vacations.aspx?idEmployee=" + vd.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(vd.IdEmployees, Oids.idAlertsTypeApproveVacations, DateTime.Now, "", "", "", "", "",
                            vd.IdVacations, Resx.Disapproved,
                            "AbsencesVacations/Vacations.aspx?idEmployee=" + vd.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);
                        // This third alert type is sent only when vacations are deleted, not when
                        // they are approved.
                        TimeTrackLogic.Logic.Core.NeedToSendAlert(vd.IdEmployees, Oids.idAlertsTypeUnmarkVacations, DateTime.Now, "", "", "", "", "",
                            vd.IdVacations, Resx.Disapproved,
                            "AbsencesVacations/Vacations.aspx?idEmployee=" + vd.IdEmployees.ToString() + "&year=" + DateTime.Now.Year.ToString(), "", TimeTrackLogic.PortalUrl, Resx.Vacations);

                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(vd.IdVacations, "vacations", vd.IdEmployees, false, true, EmployeeDetails.IdEmployee);
                    }
                }
            }

            // Always reported as Success, with the count of vacations whose update succeeded.
            ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + c + " " + Resx.Vacations + "!", "Success");

            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    #endregion

    #region PackageHours

    /// <summary>
    /// Approves the selected hour-package summaries by setting Approved and the package-hours real
    /// type. This path ignores the admin box and the approval chain and sends no alerts or tracking
    /// calls.
    /// </summary>
    protected void ASPxButtonApproveSelectedPackageHours_Click(object sender, EventArgs e)
    {

        try
        {
            List<Guid> ls_Selected = ASPxGridViewPackageHours.GetSelectedFieldValues("IdHoursPackageResume").OfType<Guid>().ToList();
            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseTheDataToApprove, "Warning");
                return;
            }

            int c = 0;
            foreach (var idSelected in ls_Selected)
            {
                HourPackageResumeDto md = PanelApprovalHourPackageList.FirstOrDefault(x => x.IdHoursPackageResume == idSelected);
                if (md != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    md.Approved = true;
                    // The real type, not the Approved flag, is what separates approval from
                    // deletion for hour packages.
                    md.IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours;

                    if (Database.UpdateHourPackageResumeDto(md))
                    {
                        c++;
                    }
                }
            }

            // There is no pending variant here, because no approval-chain step can leave a package
            // record pending.
            ShowAlertBox(Resx.ApprovalCompletedApprovedM+  " " +c + " " + Resx.NewRegistrationS, "Success");

            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            //Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    /// <summary>
    /// Rejects hour-package summaries by setting the Ignore real type. Approved is still set to
    /// true, so the record leaves the pending list while its hours are classified as ignored.
    /// </summary>
    protected void ASPxButtonDeleteSelectedPackageHours_Click(object sender, EventArgs e)
    {
        try
        {
            List<Guid> ls_Selected = ASPxGridViewPackageHours.GetSelectedFieldValues("IdHoursPackageResume").OfType<Guid>().ToList();
            if (ls_Selected.Count == 0)
            {
                ShowAlertBox(Resx.YouMustChooseTheDataToDelete, "Warning");
                return;
            }

            int c = 0;

            foreach (var idSelected in ls_Selected)
            {
                HourPackageResumeDto md = PanelApprovalHourPackageList.FirstOrDefault(x => x.IdHoursPackageResume == idSelected);
                if (md != null)
                {
                    bool checkIfDayIsLocked = Core.CheckIfDayIsLocked(EmployeeTreatmentViewModelSelected.WorkResume, EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                    if (checkIfDayIsLocked == true)
                    {
                        ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                        continue;
                    }

                    md.Approved = true;
                    // The only difference from the approve handler is this type id.
                    md.IdTypeHourPackageReal = Oids.idTypeHoursPackageRealIgnore;

                    if (Database.UpdateHourPackageResumeDto(md))
                    {
                        c++;
                    }
                }
            }

            // The count covers only successful updates, and the message is always Success.
            ShowAlertBox(Resx.ProcessConcludedHaveBeenDeleted + " " + c + " " + Resx.Data, "Success");

            if(TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }

            // Recolhe os dados novamente
            LoadInitData();
        }
        catch (Exception ex)
        {
            ((ILog)Shared.Log).Error((""), ex);
        }
    }

    #endregion

    #region ExtraHours

    /// <summary>
    /// Saves an inline edit from the extra-hours grid into the matching session DTO and the
    /// database. It then cancels the grid's own update and reloads all lists.
    /// </summary>
    protected void ASPxGridViewExtraHours_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The cast assumes the grid's key field is IdWorkResume and holds a Guid; any other key
        // value throws here, and this handler has no catch.
        Guid idWorkResume = (Guid)e.Keys["IdWorkResume"];

        // If no row matches, nothing is saved, but the edit is still cancelled and the data
        // reloaded.
        WorkResumeDto selectedRaw = PanelApprovalWorkResumeDtoList.FirstOrDefault(x => x.IdWorkResume == idWorkResume);

        if (selectedRaw != null)
        {
            // GetBool is given true as its second argument for the approval flag. The three text
            // fields below store a null edit as an empty string rather than null.
            selectedRaw.ExtraHoursAproved = SharedUtils.GetBool(e.NewValues["extraHoursAproved"], true);
            selectedRaw.Compensation = e.NewValues["Compensation"] == null ? string.Empty : e.NewValues["Compensation"].ToString();
            selectedRaw.Fundament = e.NewValues["Fundament"] == null ? string.Empty : e.NewValues["Fundament"].ToString();
            selectedRaw.ValidationObs = e.NewValues["ValidationObs"] == null ? string.Empty : e.NewValues["ValidationObs"].ToString();

            // The result of the update is ignored, and no message is shown to the user either way.
            TimeTrackLogic.Logic.Database.UpdateWorkResumeDto(selectedRaw);
        }

        // Cancelling stops the grid from applying the update to its list data source itself.
        // CancelEdit closes the row editor so the reloaded data is displayed.
        e.Cancel = true;
        this.ASPxGridViewExtraHours.CancelEdit();

        // Reloads from the database, so the grid shows the stored values rather than the edited
        // session object.
        LoadInitData();
    }

    #endregion

}
