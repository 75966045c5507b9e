/*
 * Sets one marital status on every employee currently selected for data assignment. Page_Load
 * checks access and relabels the radio items on every request, but records the view audit only on
 * the first load. ButtonSave_Click looks up each selected id in the AuxiliarTables.Employees list
 * and sets the status on the object it finds. It then writes that object through
 * Database.UpdateEmployeeDto. Ids missing from that list are skipped without notice.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using time.track.logic;
using time.track.logic.Dtos;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelMaritalStatus : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            // This runs before the first-load check, so the radio items are relabeled on postbacks
            // as well.
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "MaritalStatus");
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelMaritalStatus.Text = time.track.resources.Resources.Localization.Resx.MaritalStatus + ":";
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;

            // Items are matched by value string: 0 single, 1 married, 2 divorced, 3 widowed, 4
            // unmarried partners, 5 separate. Items with any other value keep their markup text.
            for(int i = 0; i < ASPxRadioButtonListMaritalStatus.Items.Count; i++)
            {
                if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("0"))
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = time.track.resources.Resources.Localization.Resx.Single;
                else if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("1"))
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = time.track.resources.Resources.Localization.Resx.Married;
                else if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("2"))
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = time.track.resources.Resources.Localization.Resx.Divorced;
                else if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("3"))
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = time.track.resources.Resources.Localization.Resx.Widowed;
                else if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("4"))
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = time.track.resources.Resources.Localization.Resx.UnmarriedPartners;
                else if (ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("5"))
                    ASPxRadioButtonListMaritalStatus.Items[i].Text = time.track.resources.Resources.Localization.Resx.Separate;
            }
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Returns with no alert when nothing is selected.
            if (ASPxRadioButtonListMaritalStatus.SelectedIndex < 0) return;

            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Lookup uses the in-memory AuxiliarTables list rather than a database query.
                EmployeeDto EmployeeDto = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (EmployeeDto != null)
                {
                    // The stored status is the selected position in the list, not the item value,
                    // so items must stay in value order 0 to 5. With nothing selected, nothing is
                    // written.
                    EmployeeDto.MaritalStatus = ASPxRadioButtonListMaritalStatus.SelectedIndex;
                    Database.UpdateEmployeeDto(EmployeeDto);
                }
            }

            // The success alert is shown even when none of the selected ids was found and nothing
            // was updated.
            this.ShowAlertBox(time.track.resources.Resources.Localization.Resx.MaritalStatusSuccess, "Success");
        }
    }
}
