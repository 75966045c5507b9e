/*
 * Lists employee records waiting for approval and lets the current user approve or refuse each
 * one. The list is kept in session, so postbacks rebind it without going back to the database, and
 * both command handlers look up the clicked row in it. Each pending record has a numeric
 * TypeOfApproval: 1 new, 2 edit, 3 disable, 4 delete, or TypeOfApprovals.enable. Approving records
 * the user's approval first and applies the change only once it is definitive. Refusing applies or
 * undoes the change straight away. Both handlers then update tracking requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;
using time.track.utils.Enums;

namespace time.track.portal
{
    public partial class ApproveEmployees : BasePageExtended
    {
        /// <summary>
        /// Session-backed, so the list survives postbacks and GetTable is the only place that
        /// replaces it.
        /// </summary>
        public List<ApproveEmployeesViewModel> ApproveEmployeesList
        {
            get { return GetSessionValue<List<ApproveEmployeesViewModel>>("ApproveEmployeesList"); }
            set { SetSessionValue("ApproveEmployeesList", value); }
        }

        /// <summary>
        /// Initializes the page and loads the employee approval data when first accessed.
        /// </summary>
        /// <param name="sender">The object that triggered the page load event.</param>
        /// <param name="e">The event arguments containing event data.</param>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApprovePersonalInfo))
                return;

            LoadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApproveEmployeeChanges");
                GetTable();
            }
            else
            {
                // Postbacks and callbacks reuse the session list without running a new query.
                BindGridView();
            }
        }

        /// <summary>
        /// Loads and applies localized resources for the page UI elements.
        /// </summary>
        private void LoadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Employees, Resx.ApproveEmployee);
            SetActiveMenuItems("ParentEmployees", "ApproveEmployee");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resx.ApproveEmployee;
        }

        /// <summary>
        /// Binds the data source to the ASPxGridView1 and refreshes the grid.
        /// </summary>
        private void BindGridView()
        {
            ASPxGridView1.DataSource = ApproveEmployeesList;
            ASPxGridView1.DataBind();
        }

        public void GetTable()
        {
            // Pending employee DTOs become view models, and EmployeeInfoMerger then fills their
            // display fields from the signed-in user's employee list.
            ApproveEmployeesList = ViewModelFactory.CreateMany<time.track.logic.Dtos.EmployeeDto, ApproveEmployeesViewModel>(TimeTrackLogic.Logic.Database.GetEmployeeToApproveListDto());
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveEmployeesList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);
            BindGridView();
        }

        protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
        {
            try
            {
                // A malformed argument makes Guid.Parse throw, and the catch below only logs it.
                // An id missing from the session list does nothing.
                Guid idEmployee = Guid.Parse(e.CommandArgument.ToString());
                ApproveEmployeesViewModel employee = ApproveEmployeesList.FirstOrDefault(x => x.IdEmployee == idEmployee);

                if (employee != null)
                {
                    // Codes of 3 and above all use the "deleteEmployee" approval type, while 1 and
                    // 2 keep their own.
                    string type = "newEmployee";
                    if (employee.TypeOfApproval == 2)//edit
                        type = "editEmployee";
                    else if (employee.TypeOfApproval >= 3)//disable, delete or enable
                        type = "deleteEmployee";

                    // Decides, also using the user's AutomaticApproval setting, whether this
                    // approval makes the change definitive. The result is passed to
                    // AddOrUpdateApprovals and CheckTrackingRequests.
                    bool approved = TimeTrackLogic.Logic.Core.CheckApprovedOrNot(type, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, false, true);

                    int result = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals(type, idEmployee, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved);

                    // −2 means this user already approved and the record is still waiting for
                    // others. The method returns before tracking requests are checked.
                    if (result == -2)
                    {
                        ShowAlertBox(Resx.YouHaveAlreadyApprovedThisRegistryThisIsStillPendingBecauseItNeedsOtherApprovals, "Warning", "");
                        return;
                    }

                    // A partial approval only shows a message; the list is not reloaded and the
                    // tracking check below still runs with approved false.
                    if (!approved)
                    {
                        ShowAlertBox(Resx.RegistrationHasBeenApprovedSuccessfullyHoweverItStillNeedsOtherApprovalsToStayDefinitive, "Info", "");
                    }
                    else
                    {
                        //new
                        if (employee.TypeOfApproval == 1)
                        {
                            employee.TypeOfApproval = 0;
                            employee.Employee.Enable = true;
                            TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                        }
                        //edit
                        else if (employee.TypeOfApproval == 2)
                        {
                            // An edit is stored as a separate pending employee. Its data is copied
                            // onto the existing employee with the same Number, and the pending row
                            // is then deleted even when no match is found.
                            time.track.logic.Dtos.EmployeeDto emp = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.Number == employee.Number);
                            if (emp != null)
                            {
                                employee.Employee.IdEmployees = emp.IdEmployees;
                                TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                            }

                            TimeTrackLogic.Logic.Database.DeleteEmployeeDto(idEmployee);
                        }
                        //disable
                        else if (employee.TypeOfApproval == 3)
                        {
                            employee.TypeOfApproval = 0;
                            employee.Employee.Enable = false;
                            TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                        }
                        //delete
                        else if (employee.TypeOfApproval == 4)
                        {
                            // Deletes the record under the pending id itself.
                            TimeTrackLogic.Logic.Database.DeleteEmployeeDto(idEmployee);
                        }
                        //enable
                        else if (employee.TypeOfApproval == (int)TypeOfApprovals.enable)
                        {
                            employee.TypeOfApproval = 0;
                            employee.Employee.Enable = true;
                            TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                        }

                        // Department and employee caches are refreshed before the list is
                        // reloaded, so the change shows up elsewhere.
                        RefreshEmployeesDepartmentsData();
                        GetTable();
                    }

                    // Runs for both definitive and partial approvals, with false as the fifth
                    // argument; the refuse path passes true there.
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idEmployee, type, idEmployee, approved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Error aprove", ex);
            }
        }

        protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
        {
            try
            {
                Guid idEmployee = Guid.Parse(e.CommandArgument.ToString());
                ApproveEmployeesViewModel employee = ApproveEmployeesList.FirstOrDefault(x => x.IdEmployee == idEmployee);

                if (employee != null)
                {
                    string type = "newEmployee";
                    if (employee.TypeOfApproval == 2)//edit
                        type = "editEmployee";
                    else if (employee.TypeOfApproval >= 3)//disable, delete or enable
                        type = "deleteEmployee";

                    //new
                    if (employee.TypeOfApproval == 1)
                    {
                        // A refused new or edited employee only exists as a pending row, so
                        // deleting it discards the request.
                        TimeTrackLogic.Logic.Database.DeleteEmployeeDto(idEmployee);
                    }
                    //edit
                    else if (employee.TypeOfApproval == 2)
                    {
                        TimeTrackLogic.Logic.Database.DeleteEmployeeDto(idEmployee);
                    }
                    //disable
                    else if (employee.TypeOfApproval == 3)
                    {
                        // Refusing a disable or delete clears the pending code and leaves the
                        // employee enabled.
                        employee.TypeOfApproval = 0;
                        employee.Employee.Enable = true;
                        TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                    }
                    //delete
                    else if (employee.TypeOfApproval == 4)
                    {
                        employee.TypeOfApproval = 0;
                        employee.Employee.Enable = true;
                        TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                    }
                    //enable
                    else if (employee.TypeOfApproval == (int)TypeOfApprovals.enable)
                    {
                        // Refusing an enable only clears the pending code and keeps the current
                        // Enable value.
                        employee.TypeOfApproval = 0;
                        TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee.Employee);
                    }

                    // Unlike approval, refusal always reloads the list, whatever branch ran,
                    // including an unknown code.
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idEmployee, type, idEmployee, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                    GetTable();
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Error refuse", ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the ASPxButtonConsult control and refreshes the data table.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            GetTable();
        }

        /// <summary>
        /// Gets the translated text for the approval type value.
        /// </summary>
        /// <param name="value">The approval type value.</param>
        /// <returns>The translated approval type text, or empty string if invalid.</returns>
        protected string GetApprovalTypeText(object value)
        {
            if (value == null)
                return string.Empty;

            // Non-numeric values give an empty string, as do codes not listed below.
            if (!int.TryParse(value.ToString(), out int approvalType))
                return string.Empty;

            switch (approvalType)
            {
                case 1:  // New employee
                    return Resx.NewEmployee;
                case 2:  // Update employee
                    return Resx.EditEmployee;
                case 3:  // Disable employee
                // Disable and delete show the same text.
                case 4:  // Delete employee
                    return Resx.DeleteEmployee;
                // C# requires distinct case labels, so TypeOfApprovals.enable cannot be 1 to 4
                // here.
                case (int)TypeOfApprovals.enable:
                    return Resx.Enable;
                default:
                    return string.Empty;
            }
        }

    }
}
