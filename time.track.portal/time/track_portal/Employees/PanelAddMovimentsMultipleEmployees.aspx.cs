/*
 * Adds one manual movement to a set of employees with the same values. Page_Load checks access and
 * sets labels on every request. On the first full load it also audits, hides the employee tree
 * when dataassignment=true, and binds the lists. ButtonSave_Click runs the demo-limit and
 * justification checks, builds one timestamp and gets the employees from
 * EmployeesDataAssignmentIdsSelected or SelectionTree. It passes each employee to ProcessMovement,
 * which reads the shared form controls again for every employee and calls Core.CheckMovementToAdd.
 * The form is reset by calling loadInitialData again after the loop.
 */
#region

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using time.track.resources;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using Resx = time.track.resources.Resources.Localization.Resx;
using SharedUtils = time.track.logic.SharedUtils;
using Enums = time.track.utils.Enums;

#endregion

namespace time.track_portal.Employees
{
    /// <summary>
    /// Page that adds one movement with the same date, time, type and justification to many
    /// employees at once.
    /// </summary>
    public class PanelAddMovimentsMultipleEmployees : BasePageExtended
    {
        #region controls

        protected UpdatePanel UpdatePanel1;
        protected ASPxButton ButtonSave;
        protected HtmlGenericControl employeeTree;
        protected ASPxLabel ASPxLabelDepartamento;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabelDateText;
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
        protected ASPxCheckBox ASPxCheckBoxApproved;

        #endregion

        #region events

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // Nothing is set on the page before this check, so a request without access returns
            // with no labels and no bound lists.
            if (!ValidateUserAccess()) return;

            // This call is outside the first-load block, so the localized labels are rewritten on
            // postbacks and callbacks as well.
            loadLanguageResources();

            //callback = partial refresh 
            if (!IsCallback && !IsPostBack)
            {
                // The view audit is logged once per first full load, not again on each save
                // postback.
                AddViewPageAudit("DataAtribs", "Movements");

                // With dataassignment=true the employees come from
                // EmployeesDataAssignmentIdsSelected, so the selection tree is hidden.
                if (Request.QueryString["dataassignment"] != null)
                    if (Request.QueryString["dataassignment"].ToString() == "true")
                        employeeTree.Visible = false;

                // Binding runs only on the first load, so a postback keeps what the user picked in
                // the lists.
                loadInitialData();
            }
        }

        #endregion

        #endregion

        #region methods

        #region loadInitialData

        private void loadInitialData()
        {
            ASPxComboBoxType.DataSource = AuxiliarTables.MovimentTypes;
            ASPxComboBoxType.DataBind();
            // This page has no edit mode, so this default type is never replaced by a stored
            // value.
            ASPxComboBoxType.Value = Oids.idMovimentsTypeEntryWork;

            // New movements default to the current date and time.
            ASPxDateEdit.Date = DateTime.Now;
            ASPxTimeEdit.DateTime = DateTime.Now;

            ASPxComboBoxWorkCode.DataSource = Core.GetTaskManagementsWithTime();
            ASPxComboBoxWorkCode.DataBind();
            // Preselecting the first task means ProcessMovement usually finds a SelectedItem and
            // sends its value instead of "0".
            ASPxComboBoxWorkCode.SelectedIndex = 0;

            ASPxComboBoxMovimentsReasons.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons;
            ASPxComboBoxMovimentsReasons.DataBind();
        }

        #endregion

        #region loadLanguageResources

        private void loadLanguageResources()
        {
            ASPxLabelDateText.Text = Resx.Date + ":";
            ASPxLabelType.Text = Resx.Type + ":";
            ASPxLabelTime.Text = Resx.Hour + ":";
            ASPxLabelMovimentsReasons.Text = Resx.Justification + ":";
            ASPxLabelJustification.Text = Resx.Justification + ":";
            ASPxLabelWorkCode.Text = Resx.TaskCode + ":";
            
            ButtonSave.Text = Resx.Save;
        }

        #endregion

        #region ButtonSave_Click

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (TimeTrackLogic.UseCloud && TimeTrackLogic.fLicence.CloudDemo)
            {
                var totalMovements = Database.GetAllMovementDto().Count;
                // The movement must exceed the limit to be blocked. With a limit of 100, a count
                // of 100 still allows the save and 101 blocks it.
                if (totalMovements != -1 && totalMovements > TimeTrackLogic.fLicence.CloudDemoMovsLimit)
                {
                    ShowAlertBox(Resx.ThisLicenseHasReachedTheLimitOfAllowedMovesCanNotAddMore, "Warning");
                    return; //Não pode adicionar maisproblema
                }
            }

            // This check runs before any employee is processed, so a missing justification writes
            // nothing for anyone.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.RequiredObservationOnMobile && string.IsNullOrEmpty(ASPxTextBoxJustification.Text))
            {
                ShowAlertBox(string.Format(Resx._0_IsRequired, Resx.Justification), "Warning");
                return;
            }

            try
            {
                // The query string is read again on each save, because the Page_Load value only
                // affects the first render.
                var dataassignment = false;
                if (Request.QueryString["dataassignment"] != null)
                {
                    if (Request.QueryString["dataassignment"].ToString() == "true")                        
                        dataassignment = true;                    
                }

                // The timestamp is built once, so every employee gets the same second.
                // Milliseconds are dropped.
                var dateMoviment = new DateTime(ASPxDateEdit.Date.Year, ASPxDateEdit.Date.Month, ASPxDateEdit.Date.Day, ASPxTimeEdit.DateTime.Hour, ASPxTimeEdit.DateTime.Minute,
                                                ASPxTimeEdit.DateTime.Second);

                if (dataassignment)
                {
                    // No empty check runs on this path, so an empty selection still shows the
                    // success message.
                    foreach (var idEmployees in EmployeesDataAssignmentIdsSelected)
                    {
                        ProcessMovement(idEmployees, dateMoviment);
                    }
                }
                else
                {
                    var idsEmployees = this.SelectionTree.GetSelectedEmployees();

                    // On an empty tree selection the method returns before writing anything and
                    // before the form reset, so the user's entries stay.
                    if (idsEmployees.Count == 0)
                    {
                        ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                        return;
                    }

                    foreach (var idEmployees in idsEmployees)
                    {
                        ProcessMovement(idEmployees, dateMoviment);
                    }                    
                }

                // Success is shown even when some employees failed. Each failure raised its own
                // alert in ProcessMovement.
                ShowAlertBox(Resx.SuccessfullyAddedMovement, "Success");

                // The form is reset after saving, which puts the date and time back to now.
                loadInitialData();
            }
            catch (Exception ex)
            {
                // Errors are only logged here, and no message is shown to the user.
                Log.Debug("Error add new moviment", ex);
            }
        }

        #endregion

        #region ProcessMovement

        /// <summary>
        /// Validation for each employee, including locked days, the grace period and approvals, is
        /// left to CheckMovementToAdd. A failure for one employee does not stop the others.
        /// </summary>
        private void ProcessMovement(Guid idEmployees, DateTime dateMoviment)
        {
            // "0" is sent as the work code when no task item is selected.
            var workCode = ASPxComboBoxWorkCode.SelectedItem != null ? ASPxComboBoxWorkCode.Value.ToString() : "0";
            // Oids.idMovimentsTypeEntryWork is passed as the default to GetGuid, the same type
            // loadInitialData preselects.
            Guid idMovimentType = SharedUtils.GetGuid(ASPxComboBoxType.Value, Oids.idMovimentsTypeEntryWork);

            // Every employee gets the same justification, work code and inserting user. The
            // approved flag comes straight from ASPxCheckBoxApproved, not from a per-employee
            // approval calculation.
            var resultMoviment = Core.CheckMovementToAdd(idEmployees,
                                Enums.MovementSource.Manually,
                                dateMoviment,
                                idMovimentType,
                                null, "", false, true,
                                ASPxTextBoxJustification.Text,
                                EmployeeDetails.User.IdUsers,
                                workCode,
                                1, null, "", 0, 0d, 0d, 0,
                                ASPxCheckBoxApproved.Checked);

            if (!resultMoviment.Success)
            {
                // An alert is raised for each failed employee, and the loop in ButtonSave_Click
                // still goes on to the next one.
                ShowAlertBox(resultMoviment.ErrorMessage, "e");
            }
        }

        #endregion

        #region ASPxComboBoxMovimentsReasons_ValueChanged

        protected void ASPxComboBoxMovimentsReasons_ValueChanged(object sender, EventArgs e)
        {
            // Picking a reason overwrites whatever justification was typed. The text box can still
            // be edited before saving.
            ASPxTextBoxJustification.Text = ASPxComboBoxMovimentsReasons.Text;
        }

        #endregion

        #endregion
    }
}
