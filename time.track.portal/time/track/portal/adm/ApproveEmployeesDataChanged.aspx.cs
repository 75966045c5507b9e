/*
 * Lists pending employee personal-data change requests in a DevExpress grid and lets an
 * administrator approve or reject each one. GetTable loads the change records, wraps them in view
 * models, merges employee display info, keeps the list in session state and binds the grid.
 * Postbacks and callbacks rebind from that session list rather than re-reading the database.
 * Approving marks the record approved and keeps it. Rejecting writes the old value back onto the
 * employee and then deletes the record. After each action the table is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using DevExpress.Web;

using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;
using time.track.utils.ViewModels;

namespace time.track.portal.adm
{
    public partial class ApproveEmployeesDataChanged : BasePageExtended
    {
        /// <summary>
        /// Stored in session under the property's own name, so the list survives between requests
        /// and the command handlers can find rows by id without a database read.
        /// </summary>
        public List<ApproveEmployeesDataChangedViewModel> ApproveEmployeesDataChangedList
        {
            get { return GetSessionValue<List<ApproveEmployeesDataChangedViewModel>>(nameof(ApproveEmployeesDataChangedList)); }
            set { SetSessionValue(nameof(ApproveEmployeesDataChangedList), value); }
        }

        protected new void Page_Load(object sender, EventArgs e)
        {
            // The access check runs before anything else, so a user without the approval function
            // gets no breadcrumbs, audit entry or grid data.
            if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApprovePersonalInfoAdministrator))
            {
                return;
            }

            loadLanguageResources();
            // On the first GET only, the view is audited and the data loaded; every later postback
            // or callback rebinds the cached list, so the grid has rows when its events fire.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApproveEmployeeChanges");
                GetTable();
            }
            else
            {
                BindGridView();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.Employees, Resx.ApproveEmployeeChanges);
            SetActiveMenuItems("ParentEmployees", "ApproveEmployeeChanges");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.ApproveEmployeeChanges;
        }

        private void BindGridView()
        {
            ASPxGridView1.DataSource = ApproveEmployeesDataChangedList;
            ASPxGridView1.DataBind();
        }

        public void GetTable()
        {
            // Reloads from the database every time, replacing whatever list was cached.
            ApproveEmployeesDataChangedList = ViewModelFactory.CreateMany(TimeTrackLogic.Logic.Database.GetEmployeeDataChangedListDto());
            // Fills display fields on the change rows from the current employee list, matched in
            // the merger.
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(ApproveEmployeesDataChangedList, TimeTrackLogic.Logic.EmployeeDetails.EmployeeList);

            BindGridView();
        }

        protected void ButtonAprovar_Command(object sender, CommandEventArgs e)
        {
            try
            {
                var employeeId = Guid.Parse(e.CommandArgument.ToString());
                // The command argument is the change record's id, not the employee id, despite the
                // variable name. A non-Guid argument makes Guid.Parse throw, and the catch below
                // only logs it.
                var employee = ApproveEmployeesDataChangedList.FirstOrDefault(x => x.IdEmployeesDataChanged == employeeId);
                if (employee != null)
                {
                    // Approval changes only the record's Approved flag. The employee's own data is
                    // not written here.
                    employee.EmployeeDataChanged.Approved = true;
                    TimeTrackLogic.Logic.Database.UpdateEmployeeDataChangedDto(employee.EmployeeDataChanged);
                    // The final argument is the logged-in user's employee id. Approve passes true,
                    // false here, while reject passes false, true.
                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(employee.IdEmployee, "editEmployee", employee.IdEmployee, true, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                    GetTable();
                }
            }
            catch (Exception ex)
            {
                // No alert is shown on failure here, unlike the reject handler.
                Log.Error("Error aprove", ex);
            }
        }

        protected void ButtonRecusar_Command(object sender, CommandEventArgs e)
        {
            try
            {
                var employeeDataChangedId = Guid.Parse(e.CommandArgument.ToString());
                var employeeDataChanged = ApproveEmployeesDataChangedList.FirstOrDefault(x => x.IdEmployeesDataChanged == employeeDataChangedId);
                if (employeeDataChanged != null)
                {
                    // The change record is deleted only after the employee is reverted. If the revert
                    // throws, the record stays for another try, and the user is told.
                    var employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == employeeDataChanged.IdEmployee);
                    if (employee != null)
                    {
                        var variableName = employeeDataChanged.EmployeeDataChanged.Name;

                        // A "numberOfChilds" change is written back to the "vigilantNumber"
                        // property, so that name must stay in step with the employee type.
                        if (variableName == "numberOfChilds")
                        {
                            variableName = "vigilantNumber";
                        }

                        // Rejecting writes the stored OldValue back onto the employee. The property
                        // is matched by name without regard to case.
                        SharedUtils.SetPropertyValueIgnoreCase(employee, variableName, employeeDataChanged.EmployeeDataChanged.OldValue);

                        TimeTrackLogic.Logic.Database.UpdateEmployeeDto(employee);
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(employee.IdEmployees, "editEmployee", employee.IdEmployees, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                        // Runs only when the employee was found and updated.
                        RefreshEmployeesDepartmentsData(true);
                    }

                    // Reached even when no employee matched IdEmployee, so an orphan record is
                    // still removed.
                    TimeTrackLogic.Logic.Database.DeleteEmployeeDataChangedDto(employeeDataChanged.IdEmployeesDataChanged);
                    GetTable();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error refuse", ex);
                ShowAlertBox(Resx.ErrorUpdatingData, "Error");
            }
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            GetTable();
        }

        /// <summary>
        /// Turns a change record's field name into a localized label for the grid. Null and unknown
        /// names give an empty string. For example, "emergencyPhone2" gives EmergencyContactNumber
        /// followed by " 2".
        /// </summary>
        protected string GetNameTypeText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            switch (value.ToString())
            {
                case "dateBirth": return Resx.Birthdate;
                case "gender": return Resx.Gender;
                case "maritalStatus": return Resx.MaritalStatus;
                case "identityTicket": return Resx.IdentityTicket;
                case "identityTicketDate": return Resx.DateOfIssue;
                case "identityTicketCity": return Resx.LocalEmission;
                case "fiscalNumber": return Resx.FiscalNumber;
                case "socialSecurity": return Resx.SocialSecurity;
                case "passportNumber": return Resx.Passport;
                case "dependenceNumber": return Resx.DependenceNumber;
                case "numberOfChilds": return Resx.NumberOfChildren;
                case "nationality": return Resx.Nationality;
                case "idAcademicDegree": return Resx.LiteraryAbilities;
                case "nib": return Resx.NIB;
                case "address": return Resx.Address;
                case "postalCode": return Resx.PostalCode;
                case "city": return Resx.City;
                case "personalHousePhone": return Resx.PersonalPhone;
                case "personalMobilePhone": return Resx.PersonalMobilePhone;
                case "personalEmail": return Resx.PersonalEmail;
                // The two emergency contacts share one resource string each, and a numeric suffix
                // tells them apart.
                case "emergencyName1": return Resx.EmergencyContactName + " 1";
                case "emergencyPhone1": return Resx.EmergencyContactNumber + " 1";
                case "emergencyName2": return Resx.EmergencyContactName + " 2";
                case "emergencyPhone2": return Resx.EmergencyContactNumber + " 2";
                default: return string.Empty;
            }
        }
    }
}
