/*
 * Sets the gender of every employee picked on the assignment screen from a radio list. Page_Load
 * checks access, localizes the label and the items, and audits the first view. ButtonSave_Click
 * stores the selected item's value on each matching employee.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public class PanelGender : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxLabel ASPxLabelGender;
        protected ASPxRadioButtonList ASPxRadioButtonListGender;
        protected ASPxButton ButtonSave;


        protected void Page_Load(object sender, EventArgs e){
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Gender");
            }
        }

        void loadLanguageResources()
        {
            ASPxLabelGender.Text = Resx.Gender + ":";
            ButtonSave.Text = Resx.Confirm;
            // Items are labelled by value, with "0" as male and "1" as female; items with other
            // values keep their existing text.
            for (Int32 i = 0; i < ASPxRadioButtonListGender.Items.Count; i++)
            {
                if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("0"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Resx.Male;
                }
                else if (ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("1"))
                {
                    ASPxRadioButtonListGender.Items[i].Text = Resx.Female;
                }
            }
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click returns without saving or showing any alert.
            if (ASPxRadioButtonListGender.SelectedItem == null) return;
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Only employees found in the cached AuxiliarTables list are updated; others are
                // skipped silently.
                EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee != null)
                {
                    // The item value, not the selected index, is stored, so it matches the code
                    // whatever the item order.
                    employee.Gender = Convert.ToInt32(ASPxRadioButtonListGender.SelectedItem.Value);
                    Database.UpdateEmployeeDto(employee);
                }
            }
            // Shown once after the loop, even when no employee matched.
            ShowAlertBox(Resx.GenderSuccess, "Success", "");
        }
    }
}
