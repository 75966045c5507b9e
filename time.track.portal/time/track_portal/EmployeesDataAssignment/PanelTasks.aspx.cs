/*
 * Assigns task-management tasks to the employees listed in EmployeesDataAssignmentIdsSelected. On
 * first load, the list box inside the drop-down is bound to AuxiliarTables.TaskManagements. On
 * save, each employee's AllowAllTasks flag is written; when that flag is off, one
 * EmployeeTaskManagementDto is added for each selected task the employee does not already have.
 * Existing assignments are never removed here, so saving only grows an employee's task list. The
 * checkbox handler keeps the drop-down disabled while all tasks are allowed.
 */
using System;
using System.Linq;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using Core = time.track.logic.Core;
using SharedUtils = time.track.logic.SharedUtils;
using System.Security.Policy;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelTasks : BasePageExtended
    {
        #region events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;
            loadLanguageResources();

            // fill data only in the first time the page is loaded
            if (!IsCallback && !IsPostBack)
            {
                // Auditing and binding happen only on the first request, so postbacks and
                // callbacks neither log another view nor rebind the list.
                AddViewPageAudit("DataAtribs", "Tasks");
                var listBox = GetListBox();
                if (listBox != null)
                {
                    listBox.DataSource = AuxiliarTables.TaskManagements;
                    listBox.DataBind();
                }
            }
        }

        #endregion

        #region methods

        private void loadLanguageResources()
        {
            ASPxLabelTasks.Text = time.track.resources.Resources.Localization.Resx.Tasks + ":";
            ASPxCheckBoxAllTasks.Text = time.track.resources.Resources.Localization.Resx.AllowMovementsAllTasks;
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;
        }

        private ASPxListBox GetListBox()
        {
            // The list box sits inside the drop-down edit, so it is found by ID rather than
            // through a designer field. A missing ID yields null, which every caller checks before
            // use.
            return (ASPxListBox)ASPxDropDownEditTasks.FindControl("listBoxTasks");
        }

        #endregion

        #region Buttons Events

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            var listBox = GetListBox();
            // The save is blocked only when the all-tasks box is off and the found list box has
            // nothing selected. If the list box cannot be found, the check is skipped and only the
            // flag is saved.
            if (!ASPxCheckBoxAllTasks.Checked &&
                listBox != null && 
                listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.SelectTask, "Error");
                return;
            }

            // Current assignments for all selected employees are fetched once before the loop and
            // filtered per employee below, so the database is not queried once per employee.
            var listEmpsTasks = Database.GetEmployeeTaskManagementListDto(EmployeesDataAssignmentIdsSelected);
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Employees are looked up in the cached AuxiliarTables.Employees; an ID with no
                // match there is skipped without any message.
                var empl = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (empl != null)
                {
                    // The flag is stored as 1 or 0 and written for each found employee, even when
                    // its value is unchanged.
                    empl.AllowAllTasks = ASPxCheckBoxAllTasks.Checked ? 1 : 0;
                    Database.UpdateEmployeeDto(empl);

                    if (listBox != null)
                    {
                        if (!ASPxCheckBoxAllTasks.Checked)
                        {
                            // A task is added only if this employee lacks it. For example,
                            // selecting A and B for someone who already has A adds only B.
                            // Existing tasks that are not selected stay assigned.
                            var listAssignmentsOld = listEmpsTasks.Where(x => x.IdEmployees == idEmployee).ToList();
                            foreach (ListEditItem item in listBox.SelectedItems)
                            {
                                var idTask = SharedUtils.GetGuid(item.Value);
                                if (listAssignmentsOld.FirstOrDefault(x => x.IdTaskManagement == idTask) == null)
                                {
                                    var emptask = new EmployeeTaskManagementDto
                                    {
                                        IdEmployees = idEmployee,
                                        IdTaskManagement = idTask
                                    };
                                    Database.AddEmployeeTaskManagementDto(emptask);
                                }
                            }
                        }
                    }
                }
            }
            // The success text depends on the mode: one message for explicit task assignment,
            // another for the allow-all case.
            if (!ASPxCheckBoxAllTasks.Checked)
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TasksSuccess, "Success");
            else
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TasksSuccess2, "Success");
        }

        #endregion

        #region Checkbox Events

        protected void ASPxCheckBoxAllTasks_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the drop-down while all tasks are allowed matches the save, which ignores
            // list selections in that mode.
            if (ASPxCheckBoxAllTasks.Checked)
                ASPxDropDownEditTasks.Enabled = false;
            else ASPxDropDownEditTasks.Enabled = true;
        }

        #endregion
    }
}
