/*
 * Code-behind for a page that lists one selected employee's absences for one day in a DevExpress
 * grid. It lets the user change an absence's reason, delete absences, and turn full-day absences
 * into one-day vacations. The list lives in the inherited PanelAbsenceDtoList. LoadInitData
 * refills it from the database and rebinds the grid. Every handler that changes data ends by
 * calling LoadInitData. Grid edits and deletes are cancelled and carried out through the database
 * layer instead.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Resources = time.track.resources.Resources;
using SharedUtils = time.track.logic.SharedUtils;

/// <summary>
/// Depends on inherited members for its state: the absence list, the selected employee context, the
/// logged-in employee and the database and core services.
/// </summary>
public class PanelAbsenceList : BasePageExtended
{
    /// <summary>
    /// Control fields bound to the page markup; the handlers below only work if these IDs exist
    /// there.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton processOnServerSeeButton;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected ASPxButton ASPxButtonRefresh;
    protected ASPxButton ButtonNew;
    protected ASPxButton ASPxButtonJustify;

    /// <summary>
    /// Holds a default text until loadLanguageResources replaces it with the localized value on
    /// each request.
    /// </summary>
    protected string textAbsences = "Ausências";

    /// <summary>
    /// Localization runs on every request, but only after the access check passes, because a failed
    /// check returns before anything else runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!ValidateUserAccess())
            {
                return;
            }

            loadLanguageResources();

            // The first plain GET records a page-view audit and loads data. Every postback or
            // callback only rebinds, so grid events such as edit, delete and the custom buttons
            // have a data source. This rebind uses the stored list and does not query the
            // database.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Absences", "");
                LoadInitData();
            }
            else
            {
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error(ex.Message, ex);
        }
    }

    #region Private Methods
    /// <summary>
    /// Binds the grid to the current PanelAbsenceDtoList and does not read the database itself.
    /// </summary>
    private void BindGridView()
    {
        // Populate GridViewDataComboBoxColumn
        GridViewDataComboBoxColumn reasonsColumn = ASPxGridView1.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdReasons");

        // The reason combo column gets the reason table as its items so reason ids show as names.
        // If no column has FieldName IdReasons, that step is skipped and the grid is still bound.
        if (reasonsColumn != null)
        {
            reasonsColumn.PropertiesComboBox.DataSource = AuxiliarTables.Reasons;
        }        

        ASPxGridView1.DataSource = PanelAbsenceDtoList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        ConfigureGridResources(ASPxGridView1);
        ButtonNew.Text = Resources.Localization.Resx.New;
        ASPxButtonJustify.Text = Resources.Localization.Resx.JustifyHolidays;
        textAbsences = Resources.Localization.Resx.Absences;
    }

    /// <summary>
    /// Reloads only when both the employee list and a selected employee exist. Otherwise the stored
    /// list and grid stay as they were.
    /// </summary>
    private void LoadInitData()
    {
        if (EmployeesTreatmentList != null && EmployeeTreatmentViewModelSelected != null)
        {
            // Start and end dates are both the selected WorkResume date, so only absences on that
            // one day are fetched.
            PanelAbsenceDtoList = Database.GetAbsencesWithReasonListDto(new List<Guid>() { EmployeeTreatmentViewModelSelected.IdEmployee }
                                                , EmployeeTreatmentViewModelSelected.WorkResume.Date
                                                , EmployeeTreatmentViewModelSelected.WorkResume.Date
                                                , null
                                                ,0
                                                ,1);
            MergeEmployee(PanelAbsenceDtoList);
            BindGridView();
        }
    }
    #endregion

    #region Methods
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // The page-level selection becomes a blank absence flagged IsNew, with an empty reason.
        // The client panel opened next works on this object.
        PanelAbsenceAbsenceSelected = new AbsenceWithReasonDto()
        {
            Absence = new AbsenceDto() { IsNew = true},
            Reason = new ReasonDto()
        };

        // Asks the browser to run the client function showPanel after the response loads; that
        // function must be defined on the page.
        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", $"showPanel();", true);
    }

    protected void ASPxButtonRefresh_Click(object sender, EventArgs e)
    {
        LoadInitData();
    }

    protected void ASPxButtonJustify_Click(object sender, EventArgs e)
    {
        try
        {
            // OfType keeps only Guid values from the selected IdAbsences field values. An empty
            // selection ends with an alert.
            List<Guid> listidAbsences = ((List<object>)ASPxGridView1.GetSelectedFieldValues(new[] { "IdAbsences" })).OfType<Guid>().ToList();

            if (listidAbsences.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.PleaseSelectAtLeastOneLine);
                return;
            }

            // Each selected id is handled on its own, so several alerts can appear in one click
            // and earlier rows stay converted even if a later row fails.
            foreach (Guid id in listidAbsences)
            {
                // Find the absence in the list
                var absenceToMove = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == id);

                if (absenceToMove != null)
                {
                    // Only absences longer than 4 hours count as full days. For example, 8 hours
                    // is converted and 4 hours triggers the full-day alert.
                    if (absenceToMove.Absence.Hours > 4)
                    {
                        var vacationResume = Core.GetVacationResumeDto(absenceToMove.IdEmployee, absenceToMove.StartDate.Year);

                        if(vacationResume != null)
                        {
                            // Available days are Total + Older - Used. For example, 22 + 0 - 22 =
                            // 0 is refused, while 22 + 2 - 23 = 1 is allowed. The year comes from
                            // the absence's StartDate.
                            if((vacationResume.Total + vacationResume.Older - vacationResume.Used) < 1)
                            {
                                ShowAlertBox(Resources.Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable);
                            }
                            else if (Database.DeleteAbsenceDto(id))
                            {
                                // After the delete succeeds, tracking requests for the absence are
                                // processed and contingent values are recalculated for its reason,
                                // before the replacement vacation is created.
                                Core.CheckTrackingRequests(
                                    absenceToMove.IdAbsences,
                                    "absences",
                                    absenceToMove.IdEmployee,
                                    absenceToMove.Absence.Approved,
                                    true,
                                    this.EmployeeDetails.Employee.IdEmployees
                                );

                                Core.RecalcEmployeeContingentValues(absenceToMove.IdEmployee, EmployeeTreatmentViewModelSelected.Date, absenceToMove.IdReasons);

                                // The vacation covers one day, the selected treatment date: it
                                // starts at that date's midnight and ends at GetEndDay of the same
                                // date. The absence's own dates are not used.
                                VacationDto vacation = new VacationDto()
                                {
                                    IdEmployees = absenceToMove.IdEmployee,
                                    DateOfProccess = EmployeeTreatmentViewModelSelected.Date,
                                    StartDate = EmployeeTreatmentViewModelSelected.Date.Date,
                                    EndDate = SharedUtils.GetEndDay(EmployeeTreatmentViewModelSelected.Date),
                                    NumberDays = 1
                                };

                                if (Database.AddVacationDto(vacation))
                                {
                                    // Tracking for the new vacation is run with the approved-style
                                    // flag true and the delete flag false. This is the opposite of
                                    // the absence call above.
                                    Core.CheckTrackingRequests(
                                        vacation.IdVacations,
                                        "vacations",
                                        vacation.IdEmployees,
                                        true,
                                        false,
                                        this.EmployeeDetails.Employee.IdEmployees
                                    );

                                    ShowAlertBox(Resources.Localization.Resx.AbsenceSuccessFullyConverted, "Success", "");
                                }
                                else
                                {
                                    // The vacation was not stored: the deleted absence is written back.
                                    Database.UpdateAbsenceDto(absenceToMove.Absence);
                                    ShowAlertBox(Resources.Localization.Resx.ErrorAddingData, "Error", "");
                                }
                            }
                            else
                            {
                                ShowAlertBox(Resources.Localization.Resx.ErrorDeletingAbsence, "Error", "");
                            }
                        }


                    }
                    else
                    {
                        ShowAlertBox(Resources.Localization.Resx.CanOnlyConvertFulldayAbsences);
                    }
                }
            }

            // A recalculation runs once for the selected employee after the loop, and only when
            // AutomaticRecalcData is on.
            if (ParametersDto.AutomaticRecalcData)
            {
                Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date, false);
            }
            
            LoadInitData();
        }
        catch (Exception ex)
        {
            Shared.Log.Error("EmployeesTreatmentAbsences (ButtonJustify_Click) -", ex);
        }
    }

    /// <summary>
    /// Passes the clicked row button's command argument, as a string, to the inherited
    /// DownloadAbsences.
    /// </summary>
    protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
    {
        DownloadAbsences(e.CommandArgument.ToString());
    }
    #endregion

    #region Events
    /// <summary>
    /// Runs for each rendered row; header and footer rows, and requests without employee details,
    /// are skipped.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data
            && TimeTrackLogic != null
            && TimeTrackLogic.Logic != null
            && TimeTrackLogic.Logic.EmployeeDetails != null)
        {
            ImageButton imageButtonDownload = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, (GridViewDataColumn)ASPxGridView1.Columns["Download"], "ImageButtonDownload");

            if(imageButtonDownload != null)
            {
                // GetInt is given 0 as the default. The download button is shown only when the
                // row's JustificationsCount is above zero.
                int justificationsCount = SharedUtils.GetInt(e.GetValue("JustificationsCount"), 0);

                imageButtonDownload.Visible = justificationsCount > 0 ? true : false;
            }
        }
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is cancelled up front. The row is removed through the database
        // calls below and the grid is refreshed by LoadInitData.
        e.Cancel = true;

        Guid id;
        // The key is parsed as a Guid. An unparsable key or an id not in the current list leaves
        // everything unchanged and shows no alert.
        if (Guid.TryParse(e.Keys["IdAbsences"].ToString(), out id))
        {
            var absenceToDelete = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == id);

            if(absenceToDelete != null)
            {
                if (TimeTrackLogic.Logic.Database.DeleteAbsenceDto(id))
                {
                    DbMethods.delEmployeeAbsences(absenceToDelete.IdEmployee.ToString(), id.ToString());
                    TimeTrackLogic.Logic.Core.RecalcEmployeeContingentValues(absenceToDelete.IdEmployee, EmployeeTreatmentViewModelSelected.WorkResume.Date, absenceToDelete.IdReasons);
                    // The cpAlertIcon and cpAlertMessage values are sent to the client with the
                    // callback response, so client code can show the result. The values are "s"
                    // for success and "w" for warning.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.AbsenceHasBeenDeletedSuccessfully;

                    Core.CheckTrackingRequests(id, "absences", absenceToDelete.IdEmployee, true, true, this.EmployeeDetails.Employee.IdEmployees);

                    // After a delete, automatic recalculation is skipped for administrators.
                    // Non-administrators get it only when AutomaticRecalcData is on.
                    if (ParametersDto.AutomaticRecalcData && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                    {
                        Core.RecalcData(new List<Guid>() { absenceToDelete.IdEmployee }, EmployeeTreatmentViewModelSelected.WorkResume.Date, false);
                    }

                    LoadInitData();
                }
                else
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resources.Localization.Resx.ErrorDeletingAbsence;
                }
            }
        }
    }

    /// <summary>
    /// Only a change of reason is saved; any other edited column values in NewValues are ignored.
    /// </summary>
    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        /*** Update only because the user have changed reason id */
        Guid idAbsence = (Guid)e.Keys["IdAbsences"]; //ID of grid row being update
        var absenceSelected = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == idAbsence); //Absence from screen

        if (absenceSelected != null && e.NewValues["IdReasons"] != null)
        {
            Guid idReasons;
            if (Guid.TryParse(e.NewValues["IdReasons"].ToString(), out idReasons))
            {
                var reasonSelected = AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReasons); //New selected reason

                // Nothing is written if the chosen reason is unknown or equals the current one.
                if (reasonSelected != null && absenceSelected.Absence.Reason != idReasons)
                {
                    // An audit note is appended to the existing comments. It holds a timestamp,
                    // the editor's name, and the old and new reason names.
                    absenceSelected.Absence.Comments += "Alterada em " + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") +
                                                       ", por " + this.EmployeeDetails.Employee.Name +
                                                       ", de " + absenceSelected.ReasonName +
                                                       " para " + reasonSelected.Name + ".";
                    absenceSelected.Absence.Reason = idReasons;
                    TimeTrackLogic.Logic.Database.UpdateAbsenceDto(absenceSelected.Absence);
                    if (ParametersDto.AutomaticRecalcData)
                    {
                        Core.RecalcData(absenceSelected.Absence.IdEmployees, EmployeeTreatmentViewModelSelected.WorkResume.Date, false);
                    }
                }
            }
        }

        // The grid update is always cancelled and the editor closed, whether or not anything was
        // saved. The grid is then reloaded from the database.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        LoadInitData();
    }

    /// <summary>
    /// Only the processOnServerSeeButton button is handled. It selects the clicked row's absence
    /// for the detail panel.
    /// </summary>
    protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        if (e.ButtonID == "processOnServerSeeButton")
        {
            Guid idAbsence = SharedUtils.GetGuid(ASPxGridView1.GetRowValues(e.VisibleIndex, new string[] { "IdAbsences" }));
            PanelAbsenceAbsenceSelected = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == idAbsence);

            if (PanelAbsenceAbsenceSelected != null)
            {
                // The cpShowPanel flag is sent to the client only when the row's id was found in
                // the current list.
                ASPxGridView1.JSProperties["cpShowPanel"] = "true";
            }
        }
    }
    #endregion
}
