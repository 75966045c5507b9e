/*
 * Lets a user record a time-clock movement for an employee, or replace an existing one, from a
 * portal page. On the first full load it audits the view, reads the edited movement when an edit
 * id is set, and fills the form through loadInitialData. Labels are localized on every request.
 * Saving checks the demo licence limit, a required justification and locked days. When editing, it
 * hides the old movement before looking for nearby movements, and brings it back if the save is
 * rejected or fails. A successful insert then records approvals, an audit entry, tracking and
 * parameter checks, alerts for unapproved movements and an optional recalculation.
 */
#region

using System;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using Resx = time.track.resources.Resources.Localization.Resx;

#endregion

namespace time.track_portal.Employees
{
    /// <summary>
    /// Edit state lives in idMovimentsEdit, dtMovimentsEdit, idEmployeeEdit and dateEmployeeEdit.
    /// Page_Load and loadInitialData fill these, and ButtonSave_Click reads them.
    /// </summary>
    public class PanelAddMoviments : BasePageExtended
    {
        #region controls

        protected UpdatePanel UpdatePanel1;
        protected ASPxButton ButtonSave;
        protected ASPxLabel ASPxLabelNumberText;
        protected ASPxLabel ASPxLabelNumber;
        protected ASPxLabel ASPxLabelNameText;
        protected ASPxLabel ASPxLabelName;
        protected ASPxLabel ASPxLabelDate;
        protected ASPxDateEdit ASPxDateEdit;
        protected ASPxLabel ASPxLabelTime;
        protected ASPxTimeEdit ASPxTimeEdit;
        protected ASPxLabel ASPxLabelType;
        protected ASPxComboBox ASPxComboBoxType;
        protected ASPxLabel ASPxLabelWorkCode;
        protected ASPxComboBox ASPxComboBoxWorkCode;
        protected ASPxLabel ASPxLabelMovimentsReasons;
        protected ASPxComboBox ASPxComboBoxMovimentsReasons;
        protected ASPxLabel ASPxLabelJustification;
        protected ASPxTextBox ASPxTextBoxJustification;
        /// <summary>
        /// Only made visible in edit mode, where its Checked state becomes the approval flag of the
        /// replacement movement.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxApproved;

        #endregion

        #region events

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // A failed access check stops the whole load, including label localization.
            if (!ValidateUserAccess()) return;

            // Runs on callbacks and postbacks too, so label texts are set on every request.
            loadLanguageResources();

            // callback = partial refresh 
            if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("DataAtribs", "Movement");

                    // Edit mode starts only when idMovimentsEdit is non-empty. Otherwise
                    // idEmployeeEdit and dateEmployeeEdit keep whatever values they already hold.
                    if (!string.IsNullOrEmpty(idMovimentsEdit))
                    {
                        dtMovimentsEdit = TimeTrackLogic.Logic.DbMethods.GetMovimentByID(idMovimentsEdit);
                        if (dtMovimentsEdit != null && dtMovimentsEdit.Rows.Count > 0)
                        {
                            ASPxCheckBoxApproved.Visible = true; // Liberado pode editar o campo approved na alteração 
                            idEmployeeEdit = dtMovimentsEdit.Rows[0]["idEmployee"].ToString();
                            dateEmployeeEdit = Convert.ToDateTime(dtMovimentsEdit.Rows[0]["date"]);
                            ASPxTextBoxJustification.Text = dtMovimentsEdit.Rows[0]["justification"].ToString();
                        }
                    }

                    // Must run after the edit row is read, because it uses the employee, the date
                    // and the row's work code and type.
                    loadInitialData();
                }
        }

        #endregion

        #endregion

        #region methods

        #region loadInitialData

        /// <summary>
        /// Binds the combo boxes and fills the fields. The type starts as the entry-work type and
        /// the work code as the first item. In edit mode, the stored row's values replace both at
        /// the end.
        /// </summary>
        private void loadInitialData()
        {
            ASPxComboBoxType.DataSource = AuxiliarTables.MovimentTypes;
            ASPxComboBoxType.DataBind();
            ASPxComboBoxType.Value = Oids.idMovimentsTypeEntryWork;

            if (idEmployeeEdit != null)
            {
                // Guid.Parse throws if idEmployeeEdit is not a GUID. If no employee matches, the
                // name and number labels stay unchanged.
                var employeeDto = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployeeEdit));
                if (employeeDto != null)
                {
                    ASPxLabelName.Text = employeeDto.Name;
                    ASPxLabelNumber.Text = employeeDto.Number.ToString();
                }
            }

            // The same value fills both editors. On save, the date part of one and the time part
            // of the other are combined again.
            ASPxDateEdit.Date = dateEmployeeEdit;
            ASPxTimeEdit.DateTime = dateEmployeeEdit;

            ASPxComboBoxWorkCode.DataSource = Core.GetTaskManagementsWithTime();
            ASPxComboBoxWorkCode.DataBind();
            ASPxComboBoxWorkCode.SelectedIndex = 0;

            // Reasons are bound but none is selected. Picking one copies its text into the
            // justification box through the ValueChanged handler.
            ASPxComboBoxMovimentsReasons.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons;
            ASPxComboBoxMovimentsReasons.DataBind();

            // Edit mode: the stored work code and type override the defaults set above, as strings
            // of the row's columns.
            if (dtMovimentsEdit != null && dtMovimentsEdit.Rows.Count > 0)
            {
                ASPxComboBoxWorkCode.Value = dtMovimentsEdit.Rows[0]["workCode"].ToString();
                ASPxComboBoxType.Value = dtMovimentsEdit.Rows[0]["movimentType"].ToString();
            }
        }

        #endregion

        #region loadLanguageResources

        private void loadLanguageResources()
        {
            ASPxLabelNumberText.Text = Resx.Number + ":";
            ASPxLabelNameText.Text = Resx.Name + ":";
            ASPxLabelDate.Text = Resx.Date + ":";
            ASPxLabelType.Text = Resx.Type + ":";
            ASPxLabelTime.Text = Resx.Hour + ":";
            // The reasons label and the justification label both use the Justification text.
            ASPxLabelMovimentsReasons.Text = Resx.Justification + ":";
            ASPxLabelJustification.Text = Resx.Justification + ":";
            ASPxLabelWorkCode.Text = Resx.TaskCode + ":";
            
            ButtonSave.Text = Resx.Save;
        }

        #endregion

        #region ButtonSave_Click

        /// <summary>
        /// Saves the form as a new movement. In edit mode, the new movement replaces the existing
        /// one, which is marked ignored.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Only cloud demo licences are limited. The save is blocked only when the count is
            // strictly above the limit and is not -1. With a limit of 100, a count of 100 still
            // allows adding, while 101 blocks.
            if (TimeTrackLogic.UseCloud && TimeTrackLogic.fLicence.CloudDemo)
            {
                var totalMovements = Database.GetAllMovementDto().Count;
                if (totalMovements != -1 && totalMovements > TimeTrackLogic.fLicence.CloudDemoMovsLimit)
                {
                    ShowAlertBox(Resx.ThisLicenseHasReachedTheLimitOfAllowedMovesCanNotAddMore, "Warning");
                    return; //Não pode adicionar maisproblema
                }
            }

            // The justification is required whenever the RequiredObservationOnMobile parameter is
            // set. Only null or empty text is rejected, so whitespace passes.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.RequiredObservationOnMobile && string.IsNullOrEmpty(ASPxTextBoxJustification.Text))
            {
                ShowAlertBox(string.Format(Resx._0_IsRequired, Resx.Justification), "Warning");
                return;
            }

            // True while the edited movement is marked ignored and has not yet been replaced, so
            // the catch block knows to restore it.
            var restoreEdited = false;

            try
            {
                // Combines the date editor's day with the time editor's hour, minute and second,
                // which drops milliseconds.
                var dateMoviment = new DateTime(ASPxDateEdit.Date.Year, ASPxDateEdit.Date.Month, ASPxDateEdit.Date.Day, ASPxTimeEdit.DateTime.Hour, ASPxTimeEdit.DateTime.Minute,
                                                ASPxTimeEdit.DateTime.Second);

                // Blocks a day locked for the employee. When the target is the logged-in user's
                // own employee record, a day locked to employees is blocked as well. A null or
                // invalid idEmployeeEdit throws here and ends in the generic error alert.
                if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployeeEdit), dateMoviment) ||
                    (idEmployeeEdit == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployeeEdit), dateMoviment))) 
                {
                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                // The old movement is hidden before the grace-window query so it is not counted as
                // a conflict with its own replacement.
                if (!string.IsNullOrEmpty(idMovimentsEdit)) 
                {
                    TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMovimentsEdit, true);
                    restoreEdited = true;
                }

                // The window spans TimeBetweenMovs minutes on each side. With 5, a movement at
                // 08:30 searches from 08:25 to 08:35.
                var lastMovimentInsideInterval = 
                    TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsFrominterval(idEmployeeEdit, dateMoviment.AddMinutes(-TimeTrackLogic.Logic.Parameters.ParametersDto.TimeBetweenMovs), dateMoviment.AddMinutes(TimeTrackLogic.Logic.Parameters.ParametersDto.TimeBetweenMovs), true);

                if (lastMovimentInsideInterval == null || lastMovimentInsideInterval.Rows.Count == 0)
                {
                    // A new movement gets its approval from CheckApprovedOrNot with a "-1" id,
                    // while an edit takes it from the checkbox.
                    var approved = string.IsNullOrEmpty(idMovimentsEdit)
                                    ? TimeTrackLogic.Logic.Core.CheckApprovedOrNot("moviments",
                                                                                   "-1",
                                                                                   TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                                                                                   idEmployeeEdit,
                                                                                   TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, true, true)
                                    : ASPxCheckBoxApproved.Checked;
                    // Stays true unless NeedApprovedBySuperior is set, in which case the user's
                    // AdminApprovalBool decides.
                    var adminApproval = true;

                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior)
                        adminApproval = TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool;

                    var idSource = "1b427d1e-48e0-43b4-b960-30020af78eaa";
                    var dateInsert = "";
                    var justification = ASPxTextBoxJustification.Text;
                    // A null type value throws here, which ends in the generic error alert.
                    var idMovimentType = ASPxComboBoxType.Value.ToString();
                    // "0" is sent when no work code is selected.
                    var idWorkCode = ASPxComboBoxWorkCode.Value != null ? ASPxComboBoxWorkCode.Value.ToString() : "0";
                    var idUserInsert = TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString();

                    var latitude = "";
                    var longitude = "";
                    var idZone = "";

                    // Edits carry over the original coordinates and zone. Commas become dots, so
                    // the decimal separator is a dot whatever culture formatted the stored values.
                    if (dtMovimentsEdit != null && dtMovimentsEdit.Rows.Count > 0)
                    {
                        latitude = dtMovimentsEdit.Rows[0]["latitude"].ToString().Replace(",", ".");
                        longitude = dtMovimentsEdit.Rows[0]["longitude"].ToString().Replace(",", ".");
                        idZone = dtMovimentsEdit.Rows[0]["idZones"].ToString();
                    }

                    var idMoviment = TimeTrackLogic.Logic.DbMethods.addMoviment(dateMoviment, idEmployeeEdit, idMovimentType, idSource, dateInsert, idUserInsert, justification, idWorkCode, latitude, longitude, approved, true, false, adminApproval, 0, true, idZone);

                    // Turning the "-1" result into an exception sends control to the catch block,
                    // which restores the edited movement.
                    if (idMoviment == "-1")
                        throw new Exception("Movement insert failed");

                    // After a successful insert, the old movement stays ignored because the new
                    // one replaces it.
                    restoreEdited = false;

                    if (idMoviment != "-1")
                    {
                        TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("moviments",
                                                                       idMoviment,
                                                                       TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
                                                                       idEmployeeEdit,
                                                                       approved, false);

                        AddSystemAudit("MovementForEmployee0WithDate1",
                                                                        "4a6e396f-1d89-4f5d-b315-097aa408b855",
                                                                        TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                                                                        TimeTrackLogic.Logic.EmployeeDetails.Employee.Name,
                                                                        SharedUtils.DateTimeToStringOnlyDate(dateMoviment));

                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviment, "moviments", idEmployeeEdit, approved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
                        TimeTrackLogic.Logic.Core.CheckMovementsParameters(idEmployeeEdit, idWorkCode, dateMoviment, idSource, "", "", null, approved);
                    }

                    // An unapproved movement raises two alerts, each linking to the approval page
                    // for this employee and the movement's day in yyyy-MM-dd.
                    if (!approved)
                    {
                        TimeTrackLogic.Logic.Core.needToSendAlert(
                           idEmployeeEdit, "a09ef9a1-0b2a-45eb-a11d-9d55572efee1", dateMoviment, "", "", "", "", "", idMoviment, "", "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployeeEdit + "&date=" +
                            dateMoviment.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);

                        TimeTrackLogic.Logic.Core.needToSendAlert(
                        idEmployeeEdit, "6534b33a-e945-432a-90fa-645669c3eb03", dateMoviment, "", "", "", "", "", idMoviment, "", "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployeeEdit + "&date=" +
                            dateMoviment.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement, "", -1);
                    }

                    ShowAlertBox(Resx.SuccessfullyAddedMovement, "Success");

                    // Recalculation covers only the day of the movement, from dateMoviment to
                    // dateMoviment.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                        TimeTrackLogic.Logic.Core.RecalcData(null, idEmployeeEdit, dateMoviment, dateMoviment, true);
                }
                else
                {
                    // On a conflict, the original movement is restored before the warning, so an
                    // edit that is rejected leaves the data as it was.
                    if (!string.IsNullOrEmpty(idMovimentsEdit)) 
                        TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMovimentsEdit, false);

                    ShowAlertBox(Resx.AlreadyHaveAMovementWithinTheGracePeriod, "Warning");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including parse errors and the insert exception above, ends here
                // with a debug log and the error alert.
                Log.Debug("Error add new moviment", ex);

                // A failure while restoring is logged on its own, so the user still sees the error
                // alert.
                if (restoreEdited)
                {
                    try
                    {
                        TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMovimentsEdit, false);
                    }
                    catch (Exception exRestore)
                    {
                        Log.Debug("Error restoring edited moviment", exRestore);
                    }
                }

                ShowAlertBox(Resx.ErrorAddingMovement, "Error");
            }
        }

        #endregion

        #region ASPxComboBoxMovimentsReasons_ValueChanged

        protected void ASPxComboBoxMovimentsReasons_ValueChanged(object sender, EventArgs e)
        {
            // Overwrites any typed justification with the selected reason's display text.
            ASPxTextBoxJustification.Text = ASPxComboBoxMovimentsReasons.Text;
        }

        #endregion

        #endregion
    }
}
