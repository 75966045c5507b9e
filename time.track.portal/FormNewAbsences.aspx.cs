/*
 * Creates or edits absence records for one or more employees through a DevExpress web form.
 * Page_Load reads an optional idAbsence from the query string ("-1" means a new absence) and, on
 * the first request, checks the create or update right, fills the form with defaults and, when
 * editing, loads the stored values. Justification documents are uploaded to a temp folder and
 * tracked in the dtJustifications table, which the grid rebinds on each request and which save,
 * download and delete all read or change. ButtonNew_Click validates the form and then, for each
 * chosen employee, checks overlaps, contingents and approval. It writes through
 * Core.ProcessAbsencesToDB, reports the returned codes and finally clears the temp folder.
 */
using DevExpress.Utils;
using DevExpress.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

public partial class WorkFlow_FormNewAbsences : BasePageExtended
{
    /// <summary>
    /// Holds the absence id from the query string as text. "-1" means a new absence, and the access
    /// check, BindDetails and the insert-versus-update choice in ButtonNew_Click all test against
    /// that value.
    /// </summary>
    private string idAbsence = "-1";
    /// <summary>
    /// Localized texts for the delete confirmation, filled by loadLanguageResources on every
    /// request; public so they can be read from outside the class.
    /// </summary>
    public string delete, yes, no;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Stops the whole page load when ValidateUserAccess returns false, so no parameters,
        // resources or grid binding are processed.
        if (!ValidateUserAccess())
        {
            return;
        }
        #region get parameters from url
        try
        {
            if (Request.QueryString["idAbsence"] != null)
            {
                idAbsence = Request.QueryString["idAbsence"].ToString();
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error getting idEmployee to add data to form: ", ex);
            // Any failure while reading the query string falls back to "-1", so the page then
            // behaves as a new-absence form.
            idAbsence = "-1";
        }
        #endregion

        // Runs on every request, not only the first load, so labels and prompt strings are set
        // before any control event handler runs.
        loadLanguageResources();

        // Defaults, the access check and binding happen only on the first request; on postbacks
        // and callbacks the controls keep their posted values.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Absences", "");
            #region Access Rights & Role
            // && binds tighter than ||, so this reads as: no Create right while adding (idAbsence
            // "-1"), or no Update right while editing. Either case shows the warning and sends the
            // user to their home URL.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalAbsencesCreate) && idAbsence == "-1" ||
                !TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalAbsencesUpdate) && idAbsence != "-1")
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }
            #endregion
            // The day count starts at 1 because loadInitialData sets both the start date and the
            // end date to today.
            ASPxLabelNumberDay.Text = "1";
            loadInitialData();

            // Users whose role has OnlyIsDataBool set get the employee selector and the
            // justification memo hidden; ButtonNew_Click then records absences only for
            // themselves.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                ShowHideControls(false);
            }
            // Runs after loadInitialData, so the stored values overwrite the defaults.
            if (idAbsence != "-1" && idAbsence != null)
            {
                BindDetails(idAbsence);
            }

            UpdateTempPath();
        }

        // Rebinds on every request, postbacks and callbacks included, not only on first load; it
        // is skipped while no justification table exists.
        if (dtJustifications != null)
        {
            ASPxGridView1.DataSource = dtJustifications;
            this.ASPxGridView1.DataBind();
        }
    }

    #region load data
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.AbsencesVacations, Resx.Absences);
        SetActiveMenuItems("ParentAbsencesVacations", "Absences");

        PageHeaderLabel.Text = Resx.Absences;

        // A leading asterisk marks mandatory fields; the observations, number-of-days and
        // justification labels have none.
        ASPxLabelDep.Text = "*" + Resx.Department + "/" + Resx.Employee + ":";
        ASPxLabel5.Text = "*" + Resx.StartDate + ":";
        ASPxLabelBreakStart.Text = "*" + Resx.StartTime + ":";
        ASPxLabel2.Text = "*" + Resx.Reason + ":";
        ASPxLabel4.Text = Resx.Observations + ":";
        ASPxLabel1.Text = "*" + Resx.EndDate + ":";
        ASPxLabelBreakEnd.Text = "*" + Resx.EndTime + ":";
        ASPxLabel3.Text = Resx.NumberOfDays + ":";
        ASPxLabel7.Text = Resx.Justification + ":";

        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;

        ConfigureGridResources(ASPxGridView1);

        delete = Resx.DeleteQuestion;
        yes = Resx.Confirm;
        no = Resx.Cancel;
    }

    /// <summary>
    /// Bind data for specified employee
    /// </summary>
    /// <param name="id"></param>
    private void BindDetails(string id)
    {
        // Only the first row is used. If the absence is not found, the form keeps the defaults set
        // by loadInitialData.
        DataTable dtAbsences = TimeTrackLogic.Logic.DbMethods.GetAbsence(id);
        if (dtAbsences != null && dtAbsences.Rows.Count > 0)
        {
            // The date editors and time editors are fed from the same startDate and endDate
            // columns, and each editor shows only its own part.
            ASPxDateEdit1.Date = Convert.ToDateTime(dtAbsences.Rows[0]["startDate"]);
            ASPxDateEdit2.Date = Convert.ToDateTime(dtAbsences.Rows[0]["endDate"]);
            ASPxTimeEditStart.DateTime = Convert.ToDateTime(dtAbsences.Rows[0]["startDate"]);
            ASPxTimeEditEnd.DateTime = Convert.ToDateTime(dtAbsences.Rows[0]["endDate"]);

            // Selects the reason whose value matches the stored reason id as text. If none
            // matches, the first reason selected by loadInitialData stays.
            for (int i = 0; i < ASPxComboBoxMotivo.Items.Count; i++)
            {
                if (ASPxComboBoxMotivo.Items[i].Value.ToString() == dtAbsences.Rows[0]["reason"].ToString())
                { ASPxComboBoxMotivo.SelectedIndex = i; break; }
            }

            // Reset to 1 rather than computed from the loaded dates; the DateChanged handlers
            // update it only when the user changes a date.
            ASPxLabelNumberDay.Text = "1";
            ASPxMemoJustificacao.Text = dtAbsences.Rows[0]["justify"].ToString();
            ASPxMemoObservacoes.Text = dtAbsences.Rows[0]["comments"].ToString();

            // Replaces the initial table with this absence's stored documents. The grid key must
            // be idAbsencesJustification, because download and delete look rows up by that column.
            dtJustifications = TimeTrackLogic.Logic.DbMethods.getJustificationNameFromDatabase(idAbsence);
            ASPxGridView1.KeyFieldName = "idAbsencesJustification";
            ASPxGridView1.DataSource = dtJustifications;
            ASPxGridView1.DataBind();

            // Guid.Parse throws if idEmployee is not a valid GUID. An employee missing from the
            // auxiliary list leaves the tree selection unchanged.
            EmployeeDto employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(dtAbsences.Rows[0]["idEmployee"].ToString()));
            if (employee != null)
            {
                SelectionTree.SetCustomSelection(new List<TreeDto>() { new TreeDto { Id = employee.IdEmployees, Name = employee.Name } });
            }
            // The employee selector is locked in edit mode, so an existing absence cannot be moved
            // to another employee from this form.
            SelectionTree.DdNodes.ClientEnabled = false;
        }
    }


    private void ShowHideControls(bool value)
    {
        ASPxLabelDep.Visible = value;
        // Errors from the selection tree controls are swallowed, so the label and memo below are
        // still hidden.
        try
        {
            SelectionTree.DdNodes.Visible = value;
            SelectionTree.TreeDeps.Visible = value;
        }
        catch { }

        ASPxLabel7.Visible = value;
        ASPxMemoJustificacao.Visible = value;
    }


    protected void ASPxComboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    private void loadInitialData()
    {
        // The reason combo shows Name and holds IdReasons as its value; ButtonNew_Click parses
        // that value back as a Guid.
        ASPxComboBoxMotivo.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
        ASPxComboBoxMotivo.TextField = "Name";
        ASPxComboBoxMotivo.ValueField = "IdReasons";

        ASPxComboBoxMotivo.DataBind();

        ASPxComboBoxMotivo.SelectedIndex = 0;

        ASPxDateEdit2.Date = DateTime.Now;
        ASPxDateEdit1.Date = DateTime.Now;

        // Default times span the whole day, 00:00:00 to 23:59:59. Once ButtonNew_Click drops the
        // seconds, this becomes the 00:00 to 23:59 same-day case, which is replaced by the
        // employee's schedule.
        ASPxTimeEditStart.DateTime = new DateTime(
            DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 00, 00, 00);

        ASPxTimeEditEnd.DateTime = new DateTime(
            DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

        // Loads an initial justification table, so uploads have a table to add rows to and the
        // grid can bind before any absence is chosen.
        dtJustifications = TimeTrackLogic.Logic.DbMethods.getJustificationNameFromDatabase("00000000-0000-0000-0000-000000000000");
    }

    #endregion

    /// <summary>
    /// Insert Absences to database
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // Filled by ProcessAbsencesToDB through its ref parameter; its first entry is used as the
        // record id for approval alerts.
        List<Guid> idList = null;
        try
        {
            // Combines the date editor's day with the time editor's hour and minute, and forces
            // seconds to 0. For example, a start of 09:30 and an end of 18:00 on the same day give
            // a 8.5-hour range, and an end time of 23:59:59 becomes 23:59.
            DateTime startDate = new DateTime(ASPxDateEdit1.Date.Year, ASPxDateEdit1.Date.Month, ASPxDateEdit1.Date.Day,
                    ASPxTimeEditStart.DateTime.Hour, ASPxTimeEditStart.DateTime.Minute, 00);

            DateTime endDate = new DateTime(ASPxDateEdit2.Date.Year, ASPxDateEdit2.Date.Month, ASPxDateEdit2.Date.Day,
                ASPxTimeEditEnd.DateTime.Hour, ASPxTimeEditEnd.DateTime.Minute, 0);

            // Equal start and end pass; only a start strictly later than the end is rejected.
            if (startDate > endDate)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheStartDateIsGreaterThanTheEndDate, "Error");
                ASPxDateEdit2.Focus();
                return;
            }

            //obter lista de ids dos colaboradores selecionados (efetivar e multipla )
            List<Guid> auxList = new List<Guid>();

            ArrayList lisReturn;

            // Restricted users always record only for themselves and the tree is ignored; all
            // other users must pick at least one employee.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                auxList.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
            }
            else
            {
                List<EmployeeReportDto> lisReportDtos = this.SelectionTree.GetSelectedNodesReport();

                if (lisReportDtos.Count == 0)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                foreach (EmployeeReportDto employeeTreeDto in lisReportDtos)
                {
                    auxList.Add(employeeTreeDto.IdEmployees);
                }
            }


            // Checked after the employee list, so a missing employee selection is reported first.
            if (ASPxComboBoxMotivo.SelectedItem == null)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseIntroduceTheAbsencesReasean, "Error");
                return;
            }

            //reajustar valores
            Guid idReasons = Guid.Parse(ASPxComboBoxMotivo.SelectedItem.Value.ToString());
            string Observacoes = ASPxMemoObservacoes.Text;
            string Justification = ASPxMemoJustificacao.Text;

            int NumberDays = 0;
            try
            {
                NumberDays = Convert.ToInt32(ASPxLabelNumberDay.Text);
            }
            catch
            {
            }

            // insert is set inside the loop from idAbsence and read after it to pick the success
            // message. anySaved becomes true once any employee's save returns no error code.
            bool insert = false;
            bool anySaved = false;

            // Check if selected reason is calendar days
            ReasonDto reason = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(x => x.IdReasons == idReasons);
            bool isCalendarReason = reason != null && reason.CalendarDays == 1;// 1 => calendar
            bool madatoryDocument = reason != null && reason.MandatoryAddJustificationDocument;
            string reasonName = reason == null ? string.Empty : reason.Name;
            // Full paths of uploaded files still in the temp folder; a missing folder counts as no
            // files.
            string[] files = Directory.Exists(tempPath) ? Directory.GetFiles(tempPath) : new string[0];

            // A mandatory document is satisfied by either a row in the justification grid or a
            // file waiting in the temp folder.
            if (madatoryDocument && dtJustifications.Rows.Count == 0 && files.Length == 0)
            {
                ShowAlertBox(Resx.MandatoryAddJustificationDocument, "Error");
                return;
            }

            //Check if date is for justification or not
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool && TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysToJustifyAbsences > 0 &&
                startDate.AddDays(TimeTrackLogic.Logic.Parameters.ParametersDto.NumberDaysToJustifyAbsences) < DateTime.Now)
            {
                // Only restricted users are bound by the justification window. With
                // NumberDaysToJustifyAbsences set to 5, a start more than 5 days before now is
                // rejected, and a value of 0 turns the check off. The check uses the start before
                // any schedule adjustment.
                ShowAlertBox("Já não é possível criar / editar esta ausência pois já terminou o período permitido para justificação!", "Error");
                return;
            }

            //percorrer ids collections para adicionar        
            DateTime selectedStartDate = startDate;
            DateTime selectedEndDate = endDate;
            foreach (Guid xid in auxList)
            {
                // Restores the entered range on each pass, because the schedule lookup below may
                // have replaced startDate and endDate for the previous employee.
                startDate = selectedStartDate;
                endDate = selectedEndDate;
                ArrayList lisErrors = new ArrayList();
                string xidString = xid.ToString();

                /* OBTER O 1 e ULTIMO TURNO REFERENETE A DATA SELECCIONADA */
                if (startDate.Hour == 00 && startDate.Minute == 00 && endDate.Hour == 23 && endDate.Minute == 59 &&
                    startDate.Date == endDate.Date)
                {
                    // A whole-day request (00:00 to 23:59 on one day) is narrowed to that
                    // employee's scheduled start and end for the day; without a schedule, the full
                    // day is kept.
                    ScheduleDto scheduleDto = Core.GetScheduleFromDate(xidString, startDate);
                    if (scheduleDto != null)
                    {
                        startDate = scheduleDto.StartOfDay;
                        endDate = scheduleDto.EndOfDay;
                    }
                }
                bool isEmployeeSelectedToWork = false;
                // idAbsence is the same for every employee, so every pass either inserts or
                // updates.
                if (idAbsence == "-1") //Ainda não existem ausencias registadas, vai passar para inserir
                {
                    insert = true;
                    // Any existing absence overlapping the range skips this employee with an
                    // alert; the remaining employees are still processed.
                    DataTable dtEmployeeAbsencesDate = TimeTrackLogic.Logic.DbMethods.GetEmployeeDatePeriodAbsences(xidString, startDate, endDate);
                    if (dtEmployeeAbsencesDate.Rows.Count > 0)
                    {
                        ShowAlertBox(Resx.AlreadyScheduledAbsencesForThisDate, "Error");
                        continue;
                    }
                }
                else
                {
                    // Verifica se motivo foi alterado, se sim, tem de apagar todo contingente do motivo anterior e criar de novo com o motivo desejado
                    DataTable absences = TimeTrackLogic.Logic.DbMethods.GetAbsence(idAbsence);
                    // When editing and the reason has changed, the old reason's contingent is
                    // removed over the old dates and isEmployeeSelectedToWork is passed as true to
                    // CheckReasonsContingent. The calendar flag passed is the new reason's.
                    if (absences != null && absences.Rows.Count > 0)
                    {
                        if (absences.Rows[0]["reason"].ToString() != idReasons.ToString())
                        {
                            isEmployeeSelectedToWork = true;
                            TimeTrackLogic.Logic.Core.DeleteEmployeeContingent(absences.Rows[0]["reason"].ToString(), xidString, Convert.ToDateTime(absences.Rows[0]["startDate"]), Convert.ToDateTime(absences.Rows[0]["endDate"]), isCalendarReason);
                        }
                    }
                    // When the edited absence belongs to the logged-in user, the first approval
                    // record found for it is deleted before approval is checked again below.
                    if (TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() == xidString)
                    {
                        DataTable dt = TimeTrackLogic.Logic.DbMethods.GetApprovalsById(idAbsence);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            TimeTrackLogic.Logic.DbMethods.DeleteApprovals(dt.Rows[0]["idApprovals"].ToString());
                        }
                    }
                }

                //Check Approval
                bool isAutomaticApproval = TimeTrackLogic.Logic.Core.CheckApprovedOrNot("absences", idAbsence, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), xidString, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, insert);
                // approved defaults to true and follows the user's AdminApprovalBool only when
                // NeedApprovedBySuperior is set. It is passed to ProcessAbsencesToDB separately
                // from isAutomaticApproval.
                bool approved = true;
                // Verificar se as ferias têm de ser aprovadas pelo administrador
                if (!TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior)
                {
                    approved = true;
                }
                else
                {
                    approved = TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool;
                }

                // Check Reasons
                string errorReasons = TimeTrackLogic.Logic.Core.CheckReasonsContingent(xidString, "", idReasons.ToString(), startDate, endDate, isCalendarReason, insert, isEmployeeSelectedToWork, idAbsence);

                // A non-empty message from CheckReasonsContingent is shown and this employee is
                // skipped.
                if (errorReasons != "")
                {
                    ShowAlertBox(errorReasons, "Error");
                    continue;
                }

                // Joins the temp file paths with a semicolon after each one, so two files give
                // "a;b;". Every employee gets the same list.
                string filesQuotes = "";

                for (int i = 0; i < files.Length; i++)
                {
                    filesQuotes += files[i] + ";";
                }

                // An insert passes Guid.Empty. An update passes idAbsence parsed as a Guid, or
                // Guid.Empty if it does not parse.
                Guid id = Guid.Empty;
                if (!insert && !Guid.TryParse(idAbsence, out id))
                {
                    id = Guid.Empty;
                }

                // The flag after approved is true when the absence is for someone other than the
                // logged-in user. The returned list is checked below for negative codes.
                lisReturn = TimeTrackLogic.Logic.Core.ProcessAbsencesToDB(
                    Guid.Parse(xidString),
                    startDate,
                    endDate,
                    idReasons,
                    Observacoes,
                    isAutomaticApproval,
                    insert,
                    id,
                    isCalendarReason,
                    filesQuotes,
                    approved,
                    xidString != TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                    ref idList, "", "Portal"
                    );

                // Alerts are requested before the return codes below are examined. If
                // ProcessAbsencesToDB returned no ids, id is used instead, which is Guid.Empty on
                // insert.
                if (!isAutomaticApproval)
                {
                    if (idList.Count == 0)
                    {
                        idList.Add(id);
                    }
                    // Two alert types are raised with the same link to the consult page, filtered
                    // by employee and by start date in yyyy-MM-dd form.
                    TimeTrackLogic.Logic.Core.needToSendAlert(xidString, Oids.idAlertsTypeEmployeesVacationsFaults.ToString(), startDate, "", "", "", "", "",
                        idList[0].ToString(), "", "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + xidString +
                        "&date=" + startDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Absence, reasonName);

                    TimeTrackLogic.Logic.Core.needToSendAlert(xidString, Oids.idAlertsTypeMarkAbsences.ToString(), startDate, "", "", "", "", "",
                        idList[0].ToString(), "", "AbsencesVacations/FormConsultAbsences.aspx?idEmployee=" + xidString +
                        "&date=" + startDate.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Absence, reasonName);
                }

                if (lisErrors == null)
                {
                    lisErrors = new ArrayList();
                }
                // An empty result list means nothing was written; the messages are joined with no
                // separator and shown as Info.
                if (lisReturn.Count == 0)
                {
                    if (insert)
                    {
                        lisErrors.Add(time.track.resources.Resources.Localization.Resx.AbsencesNotBeenAddedToTheEmployee);
                        lisErrors.Add(time.track.resources.Resources.Localization.Resx.ThisMayNotHaveSetSchedulesForDaySInQuestion);
                    }
                    else
                    {
                        lisErrors.Add(time.track.resources.Resources.Localization.Resx.ErrorUpdatingTheAbsenceOfTheEmployee);
                    }
                    string allErrors = string.Empty;
                    for (int i = 0; i < lisErrors.Count; i++)
                    {
                        allErrors += lisErrors[i].ToString();
                    }
                    ShowAlertBox(allErrors, "Info");
                }
                else if (lisReturn.Contains(-2)) //NAO TEM OS DIAS MINIMOS SELECCIONADOS PARA PODER USAR ESTA AUSENCIA (ERROR -2)
                {
                    // Codes are tested in this order, so when several are present only the first
                    // match in this chain is reported.
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.NotHaveTheMinimumNumberOfDaysSelectedToUseThisAbsence, "Warning");
                }
                else if (lisReturn.Contains(-3)) //TEM MAIS DIAS SELECCIONADOS DO QUE OS PERMITIDOS PARA PODER USAR ESTA AUSENCIA (ERROR -3)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.HaveSelectedMoreDaysThanAllowedToBeAbleToUseThisAbsenceReason, "Warning");
                }
                else if (lisReturn.Contains(-4)) //NÃO TEM TEMPO MINIMO SELECCIONADO PARA PODER USAR ESTA RATIO 
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.DoNotHaveTheMinimumTimeSelectedSoYouCanUseThisAbsenceRatio, "Warning");
                }
                else if (lisReturn.Contains(-5)) //TEM TEMPO SELECCIONADO MAIOR DA QUE O PERMITIDO PARA PODER USAR ESTA RATIO
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.SelectedLongerThanAllowedToBeAbleToUseThisAbsenceRatio, "Warning");
                }
                else if (lisReturn.Contains(-6)) // DIA VALIDADO
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                }
                else if (lisReturn.Contains(-1)) //OCORREU ALGUM ERRO
                {
                    if (insert)
                    {
                        lisErrors.Add(Resx.ErrorInsertingTheEmployeesAbsence);
                    }
                    else
                    {
                        lisErrors.Add(Resx.ErrorUpdatingTheAbsenceOfTheEmployee);
                    }
                    string allErrors = string.Empty;
                    for (int i = 0; i < lisErrors.Count; i++)
                    {
                        allErrors += lisErrors[i].ToString();
                    }
                    ShowAlertBox(allErrors, "Error");
                }
                else
                {
                    // With a non-empty list and none of the known codes, the save counts as done.
                    // Recalculation, when AutomaticRecalcData is set, covers this employee's range
                    // after any schedule adjustment.
                    anySaved = true;
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                    {
                        TimeTrackLogic.Logic.Core.RecalcData(null, xidString, startDate, endDate, false, null, null);
                    }
                }
            }

            // If no employee was saved, the method ends here: the per-employee alerts stay and the
            // temp files are kept.
            if (!anySaved)
            {
                return;
            }
            if (insert)
            {
                // The success message carries FormConsultAbsences.aspx as its target page.
                ShowAlertBox(Resx.TheEmployeesAbsenceHasBeenAdded, "Success", "FormConsultAbsences.aspx");
            }
            else
            {
                ShowAlertBox(Resx.EmployeeAbsenceUpdated, "Success", "FormConsultAbsences.aspx");
            }

            //Delete all temp files
            try
            {
                // Removes the temp folder and its files after a save; a failure is only logged and
                // does not undo the saved absences.
                DirectoryInfo di = new DirectoryInfo(tempPath);
                di.Delete(true);
            }
            catch (Exception ex)
            {
                Log.Error("Error delete files from temp folder", ex);
            }

        }
        catch (Exception ex)
        {
            // Any unexpected exception shows the insert error text, even when editing.
            Log.Error("Error add new absence", ex);
            ShowAlertBox(Resx.ErrorInsertingTheEmployeesAbsence, "Error");
        }
    }

    protected void ButtonCancel_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("FormConsultAbsences.aspx");
    }

    protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
    {
        // Calculate number of days
        DateTime startDay = ASPxDateEdit1.Date;
        DateTime endDay = ASPxDateEdit2.Date;

        // Calculate number of days
        int numberOfDays = this.CalculateNumberDays(startDay, endDay);
        // Only a positive count is shown, so an end date before the start leaves the previous
        // value in place.
        if (numberOfDays > 0)
        {
            ASPxLabelNumberDay.Text = Convert.ToString(numberOfDays);
        }

    }

    protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
    {
        // Calculate number of days
        DateTime startDay = ASPxDateEdit1.Date;
        DateTime endDay = ASPxDateEdit2.Date;

        // Calculate number of days
        int numberOfDays = this.CalculateNumberDays(startDay, endDay);
        // Same rule as the start-date handler: a non-positive count leaves the field unchanged.
        if (numberOfDays > 0)
        {
            ASPxLabelNumberDay.Text = Convert.ToString(numberOfDays);
        }
    }

    private int CalculateNumberDays(DateTime startDay, DateTime endDay)
    {
        try
        {
            TimeSpan span = endDay - startDay;
            // Counts both ends: a start on the 1st and an end on the 3rd give a 2-day span, so 3.
            // span.Days drops partial days, and an end one day before the start gives 0.
            return Convert.ToInt32(span.Days) + 1;
        }
        catch
        {
            return -1;
        }

    }

    protected void ImageButtonDownload_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        try
        {
            string id = e.CommandArgument.ToString();
            // Quotes in the id are doubled, so it stays a single string literal in the DataTable
            // filter expression.
            DataRow[] rows = dtJustifications.Select(string.Format("idAbsencesJustification = '{0}'", id.Replace("'", "''")));
            if (rows != null && rows.Length > 0)
            {
                // Rows added by SavePostedFile also carry the uploaded bytes, so new uploads
                // download the same way as stored documents.
                byte[] bytes = (byte[])rows[0]["justificationBytes"];
                // GetFileName keeps only the last path part, so the written file stays inside the
                // id folder.
                string fileName = Path.GetFileName(rows[0]["justificationName"].ToString());
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                // Each download is written to DownloadsPath/id/name, overwriting any earlier copy.
                // It is then opened in a new browser window through the matching DownloadsUrl, and
                // the URL is JavaScript-encoded before it goes into the script.
                string filePath = Path.Combine(TimeTrackLogic.DownloadsPath, id, fileName);
                time.track.logic.Utils.EnsureDirectoryExists(filePath);
                FileStream stream = new FileStream(filePath, FileMode.Create);
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();

                System.IO.FileInfo file = new System.IO.FileInfo(filePath);
                if (file.Exists)
                {
                    string link = TimeTrackLogic.DownloadsUrl + id + "/" + file.Name;
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + System.Web.HttpUtility.JavaScriptStringEncode(link) + "','_blank');", true);
                }
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error download file from server: " + ex.Message, ex);
        }
    }

    private string SavePostedFile(UploadedFile uploadedFile)
    {
        // Returns an empty string for an invalid upload or for a name that reduces to nothing, "."
        // or "..". The return value goes back to the client as callback data.
        if (!uploadedFile.IsValid)
        {
            return string.Empty;
        }
        string filePath = Path.GetFileName(uploadedFile.FileName);
        if (string.IsNullOrEmpty(filePath) || filePath == "." || filePath == "..")
        {
            return string.Empty;
        }
        // Saved under tempPath, overwriting any file with the same name; ButtonNew_Click later
        // picks it up through Directory.GetFiles.
        string fullFilePath = tempPath + "\\" + filePath;
        uploadedFile.SaveAs(fullFilePath, true);
        if (dtJustifications != null)
        {
            // Values are positional, so their order must match the justification table's columns:
            // three new ids, then the name, then the bytes.
            dtJustifications.Rows.Add(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), filePath, uploadedFile.FileBytes);
            ASPxGridView1.KeyFieldName = "idAbsencesJustification";
            ASPxGridView1.DataSource = dtJustifications;
            ASPxGridView1.DataBind();
        }

        return filePath;
    }

    protected void UploadFile(object sender, FileUploadCompleteEventArgs e)
    {
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is cancelled. The row is removed in the database and from the
        // table, so rows that exist only in the temp folder remain; a row that has no database
        // entry is such an upload, and its temp file goes too, so it is not attached on save.
        e.Cancel = true;

        try
        {
            // Key values of "-1" or empty are ignored.
            string id = e.Keys["idAbsencesJustification"].ToString();
            if (id != "-1" && id != "")
            {
                // A positive delete count marks a stored document; any other result is treated as
                // an upload still in the temp folder.
                bool saved = TimeTrackLogic.Logic.DbMethods.deleteJustificationFromDatabase(id) > 0;
                foreach (DataRow row in dtJustifications.Select(string.Format("idAbsencesJustification = '{0}'", id.Replace("'", "''"))))
                {
                    if (!saved)
                        File.Delete(tempPath + "\\" + row["justificationName"]);
                    dtJustifications.Rows.Remove(row);
                }
                ASPxGridView1.KeyFieldName = "idAbsencesJustification";
                ASPxGridView1.DataSource = dtJustifications;
                ASPxGridView1.DataBind();
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error delete Absence: " + ex.Message, ex);
        }
    }

}
