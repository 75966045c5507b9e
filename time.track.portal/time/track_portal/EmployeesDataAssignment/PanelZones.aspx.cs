/*
 * Grants zone access to the employees listed in EmployeesDataAssignmentIdsSelected. On first load,
 * the list box inside the zones drop-down is bound to AuxiliarTables.Zones. On save, each
 * employee's AllowAllZones flag is written; when that flag is off, one EmployeeZoneDto is added
 * for each selected zone the employee does not already have. Zones already linked are never
 * removed here, so a save only widens an employee's zone set. The checkbox handler disables the
 * drop-down while all zones are allowed.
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
    public partial class PanelZones : BasePageExtended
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
                // The view audit and the list binding run only on the first request, not on
                // postbacks or callbacks.
                AddViewPageAudit("DataAtribs", "Zones");
                var listBox = GetListBox();
                if (listBox != null)
                {
                    listBox.DataSource = AuxiliarTables.Zones;
                    listBox.DataBind();
                }
            }
        }

        #endregion

        #region methods

        private void loadLanguageResources()
        {
            ASPxLabelZones.Text = time.track.resources.Resources.Localization.Resx.Zones + ":";
            ASPxCheckBoxAllZones.Text = time.track.resources.Resources.Localization.Resx.AllowMovementsInAllZones;
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;
        }

        private ASPxListBox GetListBox()
        {
            // The list box is a child of the drop-down edit, so it is found by ID. A null result
            // means the ID was not found, and every caller checks for it.
            return (ASPxListBox)ASPxDropDownEditZones.FindControl("listBoxZones");
        }

        #endregion

        #region Buttons Events

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            var listBox = GetListBox();
            // The empty-selection error fires only when the all-zones box is off and the list box
            // exists. Without the list box, only the AllowAllZones flag is saved.
            if (!ASPxCheckBoxAllZones.Checked &&
                listBox != null && 
                listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.SelectZone, "Error");
                return;
            }

            // Existing zone links for every selected employee are loaded in one call, then
            // narrowed per employee inside the loop.
            var listEmpsZones = Database.GetEmployeeZoneListDto(EmployeesDataAssignmentIdsSelected);
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Lookups use the cached AuxiliarTables.Employees list; an employee not in it gets
                // no flag change and no zones.
                var empl = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (empl != null)
                {
                    // The flag is saved as 1 when all zones are allowed and 0 otherwise, for each
                    // found employee on every save.
                    empl.AllowAllZones = ASPxCheckBoxAllZones.Checked ? 1 : 0;
                    Database.UpdateEmployeeDto(empl);

                    if (listBox != null)
                    {
                        if (!ASPxCheckBoxAllZones.Checked)
                        {
                            // A zone link is inserted only when this employee lacks it. For
                            // example, selecting Z1 and Z2 for someone already linked to Z2
                            // inserts only Z1. Links to zones left unselected remain.
                            var listAssignmentsOld = listEmpsZones.Where(x => x.IdEmployees == idEmployee).ToList();
                            foreach (ListEditItem item in listBox.SelectedItems)
                            {
                                var idZone = SharedUtils.GetGuid(item.Value);
                                if (listAssignmentsOld.FirstOrDefault(x => x.IdZones == idZone) == null)
                                {
                                    var empzone = new EmployeeZoneDto
                                    {
                                        IdEmployees = idEmployee,
                                        IdZones = idZone
                                    };
                                    Database.AddEmployeeZoneDto(empzone);
                                }
                            }
                        }
                    }
                }
            }
            // Separate success texts report explicit zone assignment and the allow-all case.
            if (!ASPxCheckBoxAllZones.Checked)
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ZonesSuccess, "Success");
            else
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ZonesSuccess2, "Success");
        }

        #endregion

        #region Checkbox Events
        
        protected void ASPxCheckBoxAllZones_CheckedChanged(object sender, EventArgs e)
        {
            // The drop-down is disabled while all zones are allowed, because the save ignores zone
            // selections in that mode.
            if (ASPxCheckBoxAllZones.Checked)
                ASPxDropDownEditZones.Enabled = false;
            else ASPxDropDownEditZones.Enabled = true;
        }

        #endregion
    }
}
