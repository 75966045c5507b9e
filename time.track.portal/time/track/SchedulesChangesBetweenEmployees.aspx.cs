/*
 * Lets a user look up the schedules two employees have on a date and submit a request to swap
 * them. GetIdEmployees resolves both employee ids and returns empty strings, after an alert, when
 * a pick is missing or is a department. LoadSchedulesTime feeds those ids to UpdateTextBox, which
 * writes each employee's schedule id and name into the text boxes. ButtonChange_Click refreshes
 * those boxes before sending their contents as the swap request.
 */
using DevExpress.Web;
using System;
using System.Data;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

namespace time.track
{
    public partial class Schedules_SchedulesChangesBetweenEmployees : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // If access validation fails, the rest of the page load is skipped.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalSchedulesChangesEmployees)) return;
            // Unlike the report pages, labels are set only on the first load here, so postbacks
            // rely on view state to keep them.
            if (!IsCallback && !IsPostBack)
            {
                loadLanguageResources();
                AddViewPageAudit("Trocas entre Funcionários");
                LoadInitialData();
            }
        }

        private void loadLanguageResources()
        {
            // The breadcrumb, header and audit entry use the same fixed literal title instead of a
            // resource string.
            UpdateBreadcrumbText(Resx.Schedules, "Trocas entre Funcionários");
            SetActiveMenuItems("ParentSchedules", "SchedulesChangesBetweenEmployees");
            
            PageHeaderLabel.Text = "Trocas entre Funcionários";
            ASPxLabelDate.Text = Resx.Date + ":";
            ButtonSave.Text = Resx.Save;
        }
        private void LoadInitialData()
        {
            // For restricted roles, the first employee is always the logged-in employee, so the
            // first tree and its label are hidden.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                SelectionTree1.TreeDeps.Enabled = false;
                SelectionTree1.TreeDeps.Visible = false;
                ASPxLabelEmployee1.Visible = false;
                SelectionTree1.DdNodes.Visible = false;
            }
            sessionIdSchedulesChange = "0";
            // The date defaults to now, so the first lookup uses today's schedules.
            ASPxDateEdit.Date = DateTime.Now;
        }
        /// <summary>
        /// Returns the pair of employee ids. A pair of empty strings means an alert has already
        /// been shown, and callers must stop.
        /// </summary>
        private (string, string) GetIdEmployees()
        {
            string idEmployees1;
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                // Restricted roles use their own employee id and skip the tree check.
                idEmployees1 = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString();
            }
            else
            {
                TreeDto focusedNode1 = SelectionTree1.GetFocusedNode();
                if (focusedNode1 == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return (string.Empty, string.Empty);
                }

                // The trees contain both departments and employees. A focused node whose Id
                // matches any department's IdDepartment is rejected, because only an employee can
                // take part in a swap.
                if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == focusedNode1.Id))
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                    return (string.Empty, string.Empty);
                }

                idEmployees1 = focusedNode1.Id.ToString();
            }

            // The second employee always comes from the second tree, whatever the role, with the
            // same null and department checks.
            TreeDto focusedNode2 = SelectionTree2.GetFocusedNode();
            if (focusedNode2 == null)
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return (string.Empty, string.Empty);
            }

            if (TimeTrackLogic.Logic.AuxiliarTables.Departments.Any(x => x.IdDepartment == focusedNode2.Id))
            {
                ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook, "Error", "");
                return (string.Empty, string.Empty);
            }
            string idEmployees2 = focusedNode2.Id.ToString();
            return (idEmployees1, idEmployees2);
        }
        private void LoadSchedulesTime()
        {
            var (idEmployees1, idEmployees2) = GetIdEmployees();

            // An empty id means an alert was already shown, so the text boxes are left untouched.
            if (string.IsNullOrEmpty(idEmployees1) || string.IsNullOrEmpty(idEmployees2))
            {
                return;
            }

            UpdateTextBox(1, idEmployees1, ASPxDateEdit.Date);
            UpdateTextBox(2, idEmployees2, ASPxDateEdit.Date);
        }
        /// <summary>
        /// Fills the text boxes for employee 1 or 2 (the option values 1 and 2). A schedule change
        /// registered for that date takes precedence: its idScheduleAfter is shown instead of the
        /// assigned schedule. If no row is found, the text boxes are cleared.
        /// </summary>
        private void UpdateTextBox(int option, string idEmployees, DateTime date)
        {
            DataTable dataTable;
            // Only the first row of each lookup is used, both for the change record and for the
            // schedule.
            DataTable dataTable2 = TimeTrackLogic.Logic.DbMethods.GetEmployeeScheduleChangeFromDate(idEmployees, date);
            if (dataTable2 != null && dataTable2.Rows.Count > 0)
            {
                // The change row's idScheduleAfter is looked up as a schedule, so the boxes get
                // that schedule's idSchedules and name columns.
                dataTable = TimeTrackLogic.Logic.DbMethods.GetSchedule(dataTable2.Rows[0]["idScheduleAfter"].ToString());
            }
            else
            {
                dataTable = TimeTrackLogic.Logic.DbMethods.GetEmployeeScheduleFromDate(idEmployees, date);
            }

            // Option 1 writes the first employee's boxes, and any other value writes the second's.
            // Without a row, the matching boxes are blanked so stale values from a previous lookup
            // aren't kept.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                if (option == 1)
                {
                    ASPxTextBoxEmployee1IdSchedule.Text = dataTable.Rows[0]["idSchedules"].ToString();
                    ASPxTextBoxEmployee1Schedule.Text = dataTable.Rows[0]["name"].ToString();
                }
                else
                {
                    ASPxTextBoxEmployee2IdSchedule.Text = dataTable.Rows[0]["idSchedules"].ToString();
                    ASPxTextBoxEmployee2Schedule.Text = dataTable.Rows[0]["name"].ToString();
                }
            }
            else if (option == 1)
            {
                ASPxTextBoxEmployee1IdSchedule.Text = string.Empty;
                ASPxTextBoxEmployee1Schedule.Text = string.Empty;
            }
            else
            {
                ASPxTextBoxEmployee2IdSchedule.Text = string.Empty;
                ASPxTextBoxEmployee2Schedule.Text = string.Empty;
            }
        }
        private TimeSpan convertDateTimeToTimeSpan(DateTime value)
        {
            return new TimeSpan(value.Hour, value.Minute, value.Second);
        }
        /// <summary>
        /// Leaves this page for the schedule details page without passing any data.
        /// </summary>
        protected void ButtonAddSchedule_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect("../Schedules/ScheduleDetails.aspx");
        }
        protected void ButtonChange_Click(object sender, EventArgs e)
        {
            // The text boxes are refreshed first, so the schedule ids sent below match the
            // currently selected employees and date.
            LoadSchedulesTime();

            // The ids are resolved again for the request itself. If either is empty, an alert was
            // already shown and nothing is submitted.
            var (idEmployees1, idEmployees2) = GetIdEmployees();

            if (string.IsNullOrEmpty(idEmployees1) || string.IsNullOrEmpty(idEmployees2))
            {
                return;
            }

            DateTime Date = ASPxDateEdit.Date;
            string idSchedules1 = ASPxTextBoxEmployee1IdSchedule.Text;
            string idSchedules2 = ASPxTextBoxEmployee2IdSchedule.Text;
            // Both values are 1 for users without OnlyIsDataBool and 0 for those with it.
            int allowSaveAndSendPersonnelCard = (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? 1 : 0);
            int flag = (!TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool ? 1 : 0);
            // The logged-in employee is passed as the requester, along with both employees, their
            // schedule ids and the date. A result of zero or more counts as success, and anything
            // negative falls through to the error alert.
            if (TimeTrackLogic.Logic.DbMethods.AddSchedulesChangesRequest(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployees1, idEmployees2, idSchedules1, idSchedules2, Date, allowSaveAndSendPersonnelCard, flag) >= 0)
            {
                ShowAlertBox(Resx.ChangeWasSuccessful, "Success", "");
                return;
            }

            ShowAlertBox(Resx.ErrorMakeTheChange, "Error", "");
        }
        protected void ButtonCancelar_Click(object sender, EventArgs e)
        {
            // Cancelling discards any input and returns to the dashboard.
            Page.Response.Redirect("~/Common/DashboardStack.aspx");
        }
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            // Only refreshes the schedule boxes for the current selections and date, without
            // submitting anything.
            LoadSchedulesTime();
        }
    }
}
