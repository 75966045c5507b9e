/*
 * Moves every employee picked on the assignment screen into one department chosen in a selection
 * tree. Page_Load only checks access, labels the controls and audits the first view.
 * ButtonSave_Click writes the focused node's id into each employee and saves it.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public class PanelDepartments : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxLabel ASPxLabelDepartment;
        protected SelectionTree SelectionTree;
        protected ASPxButton ButtonSave;


        protected void Page_Load(object sender, EventArgs e)  {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)  {
                AddViewPageAudit("DataAtribs", "Department");
            }
        }

        private void loadLanguageResources() {
            ASPxLabelDepartment.Text = Resx.Department + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)  {
            TreeDto nodeSelected = SelectionTree.GetFocusedNode();
            // Without a focused node nothing is saved and an alert is shown.
            if (nodeSelected == null)  {
                ShowAlertBox(Resx.PleaseSelectDepartment, "Error", "");
                return;
            }
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)   {
                // Employees are looked up in the cached AuxiliarTables list; ids with no match
                // there are skipped, and a match is changed in place before it is saved.
                EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null) {
                    employee.IdDepartment = nodeSelected.Id;
                    Database.UpdateEmployeeDto(employee);
                }
            }
            ShowAlertBox(Resx.EmployeesDepartamentSuccess, "Success", "");
            // Runs once after the loop, when every update has been saved.
            RefreshEmployeesDepartmentsData(true, false);
        }
    }
}
