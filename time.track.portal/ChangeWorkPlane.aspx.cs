/*
 * Lets a user swap the daily work plan of one employee on one date. The employee is the current
 * user's own record when the role is data-only, and otherwise the focused node of the selection
 * tree. LoadSchedulesTime looks up the employee's base schedule and any existing change for the
 * date. It keeps their ids in sessionIdPrimarySchedule and sessionIdSchedulesChange and shows the
 * schedule in force. ButtonChange_Click reruns that lookup, then deletes, updates or inserts the
 * change, and each update or insert is also written to the system audit in four languages.
 */
using System;
using Resources = time.track.resources.Resources;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using System.Web.UI;

public partial class Schedules_ChangeWorkPlane : BasePageExtended
{
    /// <summary>
    /// Access is checked before anything else. The labels are set on every request, while the page
    /// audit and the initial data run only on the first load that is neither a callback nor a
    /// postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalChangeWorkPlan)) return;

        loadLanguageResources();

        if (IsCallback || IsPostBack) return;

        AddViewPageAudit("ChangesInTheWorkPlan");
        LoadInitialData();
        // The old plan box only displays the schedule found by the lookup; its id is carried in
        // tbIdOldSchedule.
        ASPxTextBoxOldSchedule.Enabled = false;
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, "Pedido trocas de horário");
        SetActiveMenuItems("ParentSchedules", "ChangeWorkPlane");

        PageHeaderLabel.Text = "Pedido trocas de horário";
        ASPxLabelEmployee.Text = Resources.Localization.Resx.Employee + ":";
        ASPxLabelDate.Text = Resources.Localization.Resx.Date + ":";
        Label12.Text = Resources.Localization.Resx.Alteration;
        ASPxLabelOldSchedule.Text = Resources.Localization.Resx.OldDailyPlan;
        ASPxLabelNewSchedule.Text = Resources.Localization.Resx.NewDailyPlan;
        ButtonSave.Text = Resources.Localization.Resx.Save;
        ButtonBack.Text = Resources.Localization.Resx.Cancel;
    }

    /// <summary>
    /// Hides the employee tree for data-only roles and resets both ids to "0", which the rest of
    /// the page treats as no schedule and no change. It then fills the new-plan combo, whose value
    /// is the schedule id, so ButtonChange_Click can compare the selection with
    /// sessionIdPrimarySchedule as text.
    /// </summary>
    private void LoadInitialData()
    {
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            // Target this employee
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployee.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        sessionIdSchedulesChange = "0";
        sessionIdPrimarySchedule = "0";

        // List schedules
        ASPxComboBoxNewSchedule.ValueField = "IdSchedules";
        ASPxComboBoxNewSchedule.TextField = "Name";
        ASPxComboBoxNewSchedule.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleEnabledList;
        ASPxComboBoxNewSchedule.DataBind();
    }

    /// <summary>
    /// Resolves the employee, clears the previous result, then reads the base schedule and any
    /// change for the chosen date. Example: base schedule A with a change to B on that day gives
    /// sessionIdPrimarySchedule = A and sessionIdSchedulesChange = the change row's id, and shows
    /// B's name with B's id in tbIdOldSchedule. With no change, A is shown and the change id stays
    /// "0".
    /// </summary>
    private void LoadSchedulesTime()
    {
        string idEmployee;

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployee = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
        }
        else
        {
            var node = SelectionTree.GetFocusedNode();
            // With no focused node the method returns before the stored ids are reset.
            if (node == null)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            // Department nodes share the tree with employees; only a node whose id is not a
            // department id is accepted.
            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == node.Id))
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }
            idEmployee = node.Id.ToString();
        }

        var date = ASPxDateEdit1.Date;
        // Reset before the queries so a date without data does not keep the values of an earlier
        // lookup.
        sessionIdPrimarySchedule = "0";
        sessionIdSchedulesChange = "0";
        ASPxTextBoxOldSchedule.Text = string.Empty;
        tbIdOldSchedule.Text = string.Empty;

        var dtScheduleTimes = TimeTrackLogic.Logic.DbMethods.GetEmployeeScheduleFromDate(idEmployee, date);
        if (dtScheduleTimes != null && dtScheduleTimes.Rows.Count > 0)
        {
            // Only the first returned row is used.
            sessionIdPrimarySchedule = dtScheduleTimes.Rows[0]["idSchedules"].ToString();
        }

        var dtScheduleChange = TimeTrackLogic.Logic.DbMethods.GetEmployeeScheduleChangeFromDate(idEmployee, date);
        if (dtScheduleChange != null && dtScheduleChange.Rows.Count != 0)
        {
            sessionIdSchedulesChange = dtScheduleChange.Rows[0]["idSchedulesChange"].ToString();
            // An existing change overrides what is shown: the table is replaced by the schedule
            // the change moves to, while sessionIdPrimarySchedule keeps the base one.
            dtScheduleTimes = TimeTrackLogic.Logic.DbMethods.GetSchedule(dtScheduleChange.Rows[0]["idScheduleAfter"].ToString());
        }

        if (dtScheduleTimes != null && dtScheduleTimes.Rows.Count > 0)
        {
            var idSchedule = dtScheduleTimes.Rows[0]["idSchedules"].ToString();
            // If the id is not in the cached schedule list, schedule is null and the name is left
            // empty.
            var schedule = TimeTrackLogic.Logic.AuxiliarTables.Schedules.FirstOrDefault(x => x.IdSchedules == new Guid(idSchedule));

            if (dtScheduleTimes != null)
            {
                ASPxTextBoxOldSchedule.Text = schedule != null ? schedule.Name : string.Empty;
                tbIdOldSchedule.Text = idSchedule.ToString();
            }

            // A schedule id equal to this fixed value triggers the no-schedule warning; the name
            // and id fields are still filled above.
            if (idSchedule == "0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af")
            {
                ShowAlertBox(Resources.Localization.Resx.TheEmployeeHasNoScheduledForTheSelectedDay, "Warning", "");
            }
        }

    }

    protected void ButtonAddSchedule_Click(object sender, EventArgs e)
    {
        // Redirect in order to add a work schedule
        Page.Response.Redirect("../Schedules/ScheduleDetails.aspx");
    }

    /// <summary>
    /// Reruns the lookup so the ids match the current employee and date. It then repeats the
    /// employee checks because an early return in LoadSchedulesTime does not stop this handler.
    /// </summary>
    protected void ButtonChange_Click(object sender, EventArgs e)
    {
        LoadSchedulesTime();

        string employeeName;
        string idEmployeeEstablishment;
        DateTime day;
        string idOldSchedule;

        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            idEmployeeEstablishment = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            employeeName = TimeTrackLogic.Logic.EmployeeDetails.Employee.Name;
        }
        else
        {
            var node = SelectionTree.GetFocusedNode();
            if (node == null)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }

            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == node.Id))
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return;
            }
            idEmployeeEstablishment = node.Id.ToString();
            employeeName = node.Name;
        }

        day = Convert.ToDateTime(ASPxDateEdit1.Date);

        try
        {
            idOldSchedule = tbIdOldSchedule.Text.ToString();
        }
        catch (Exception)
        {
            return;
        }

        // Choosing the original schedule again deletes the existing change and stops there.
        if (ASPxComboBoxNewSchedule.SelectedItem.Value.ToString() == sessionIdPrimarySchedule && sessionIdSchedulesChange != "0")
        {
            // Just delete the change if you return to the employee's original work schedule
            TimeTrackLogic.Logic.DbMethods.DelSchedulesChanges(sessionIdSchedulesChange);
            ShowAlertBox(Resources.Localization.Resx.ChangeWasSuccessful, "Success", "");
            return;
        }

        // Origin is 0 when a data-only user changes their own plan and 1 when the employee was
        // picked from the tree.
        var origin = TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? 0 : 1;

        // An existing change for the date is updated in place; otherwise a new one is inserted,
        // with the shown schedule as the old one.
        if (sessionIdSchedulesChange != "0")
        {
            // The audit text takes the employee name, the date as yyyy-MM-dd and the new plan's
            // display text.
            var actionRecordPT = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "PT"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var actionRecordEN = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "EN"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var actionRecordFR = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "FR"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var actionRecordES = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "ES"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);

            // The update branch and the insert branch log under different audit identifiers.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", actionRecordPT, actionRecordEN, actionRecordFR, actionRecordES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            var result = TimeTrackLogic.Logic.DbMethods.UpdateSchedulesChanges(sessionIdSchedulesChange, day, idEmployeeEstablishment, ASPxComboBoxNewSchedule.SelectedItem.Value.ToString(), idOldSchedule, string.Empty, origin);

            // UpdateSchedulesChanges reports success as 0 and any other value is shown as an
            // error; the audit entry is written before the result is known.
            if (result == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.ChangeWasSuccessful, "Success", "");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorMakeTheChange, "Error", "");

            }
            return;
        }
        else
        {
            var actionRecordPT = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "PT"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var actionRecordEN = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "EN"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var actionRecordFR = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "FR"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);
            var actionRecordES = string.Format(Shared.Rm_GetString("ChangedEmployeeWorkPlan0OnDate1To2", "ES"), employeeName, day.ToString("yyyy-MM-dd"), ASPxComboBoxNewSchedule.SelectedItem.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b855", actionRecordPT, actionRecordEN, actionRecordFR, actionRecordES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // addSchedulesChanges returns a string, and only "-1" counts as failure.
            if (TimeTrackLogic.Logic.DbMethods.addSchedulesChanges(day, idEmployeeEstablishment, ASPxComboBoxNewSchedule.SelectedItem.Value.ToString(), idOldSchedule, string.Empty, origin) != "-1")
            {
                ShowAlertBox(Resources.Localization.Resx.ChangeWasSuccessful, "Success", "");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorMakeTheChange, "Error", "");
            }
        }
    }

    protected void ButtonCancelar_Click(object sender, EventArgs e)
    {
        // Redirect to home
        Page.Response.Redirect("~/Common/DashboardStack.aspx");
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Call to the search to load the default working day of the employee or the one that has performed a timetable change
        LoadSchedulesTime();
    }
}
