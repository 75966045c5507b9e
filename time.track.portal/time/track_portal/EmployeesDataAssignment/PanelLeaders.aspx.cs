/*
 * Adds a chosen leader, with a level and a set of approval types, to every employee currently
 * selected for data assignment. Page_Load checks access and localizes the labels and list items.
 * Only on the first load does it record a view audit and fill the leader combo with enabled
 * employees. ButtonSave_Click reads the leader, the level and the approval types, then adds a
 * superior link for each selected employee who does not yet have this leader. Existing links are
 * left unchanged. The approval-type list box sits inside the drop-down editor and is reached by
 * control id through GetListBox.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using time.track.logic.Dtos;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelLeaders : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            // Runs on every request, postbacks included, so the localized texts are set again each
            // time before the first-load check.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Leaders");
                ASPxComboBoxEditLeader.DataSource = EmployeeDetails.EmployeeEnabledList;
                ASPxComboBoxEditLeader.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;
            ASPxLabelLeader.Text = time.track.resources.Resources.Localization.Resx.Leadership + ":";
            ASPxLabelLevel.Text = time.track.resources.Resources.Localization.Resx.LeaderLevel + ":";
            ASPxLabelTipoAprov.Text = time.track.resources.Resources.Localization.Resx.TypeOfApproval + ":";

            ASPxListBox listBox = GetListBox();
            if (listBox != null)
            {
                // Items are matched by value: "0" absences, "1" vacations, "2" movements. Items
                // with any other value keep their markup text.
                foreach (ListEditItem item in listBox.Items)
                {
                    if (item.Value.ToString().Equals("0"))
                        item.Text = time.track.resources.Resources.Localization.Resx.Absences;
                    else if (item.Value.ToString().Equals("1"))
                        item.Text = time.track.resources.Resources.Localization.Resx.Vacations;
                    else if (item.Value.ToString().Equals("2"))
                        item.Text = time.track.resources.Resources.Localization.Resx.Movements;
                }
            }

            // The display text lists all three names, each followed by ";", for example
            // "Absences;Vacations;Movements;" in English.
            ASPxDropDownEditTypeOfLevel.Text = time.track.resources.Resources.Localization.Resx.Absences + ";" 
                + time.track.resources.Resources.Localization.Resx.Vacations + ";" 
                + time.track.resources.Resources.Localization.Resx.Movements + ";";
        }

        private ASPxListBox GetListBox()
        {
            // FindControl yields null when no such id exists, which is why the localizer checks
            // the result before using it.
            return (ASPxListBox)ASPxDropDownEditTypeOfLevel.FindControl("ASPxListBoxTypeOfLevel");
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // A missing leader shows the required-fields alert and stops before any database read.
            if (ASPxComboBoxEditLeader.SelectedItem == null)
            {
                this.ShowAlertBox(string.Format(time.track.resources.Resources.Localization.Resx.RequiredFields + ": " + time.track.resources.Resources.Localization.Resx.Leadership), "Error");
                return;
            }

            Guid idEmployeeSuperior = SharedUtils.GetGuid(ASPxComboBoxEditLeader.Value);
            // If the converted value is Guid.Empty, the handler ends with no alert and no writes.
            if (idEmployeeSuperior == Guid.Empty)
                return;

            // Existing links for all selected employees are loaded once, so the loop checks for
            // duplicates in memory rather than querying per employee.
            var employeeSuperiorDtoList = Database.GetEmployeeSuperiorListDto(EmployeesDataAssignmentIdsSelected);
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                if (employeeSuperiorDtoList.Where(x => x.IdEmployees == idEmployee).ToList().FirstOrDefault(x => x.IdEmployeesSuperior == idEmployeeSuperior) == null)//ainda não existe
                {
                    // Every new link gets the same level from the spin editor and the selected
                    // approval types joined with ";".
                    Database.AddEmployeeSuperiorDto(new EmployeeSuperiorDto()
                    {
                        IdEmployees = idEmployee,
                        IdEmployeesSuperior = idEmployeeSuperior,
                        Level = SharedUtils.GetInt(ASPxSpinEditLeaders.Value),
                        TypeOfLevel = GetListBoxSelectedValues(GetListBox(), ";")
                    });
                }
            }

            this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.LeaderSuccess, "Success");
        }
    }
}
