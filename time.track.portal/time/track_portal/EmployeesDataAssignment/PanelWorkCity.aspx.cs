/*
 * Sets the work city of every employee in EmployeesDataAssignmentIdsSelected to the city picked in
 * one combo box. On first load, the combo is bound to the cached city list and preselected to
 * Oids.idCity. On save, the choice is written to each employee found in AuxiliarTables.Employees
 * through Database.UpdateEmployeeDto.
 */
using System;
using System.Linq;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using Core = time.track.logic.Core;
using SharedUtils = time.track.logic.SharedUtils;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelWorkCity : BasePageExtended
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
                AddViewPageAudit("DataAtribs", "CityOfWork");
                // Binding and the initial Oids.idCity selection happen only on the first load, so
                // postbacks do not reset the user's pick.
                ASPxComboBoxWorkCity.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Cities;
                ASPxComboBoxWorkCity.DataBind();
                ASPxComboBoxWorkCity.Value = Oids.idCity;
            }
        }

        #endregion

        #region methods

        private void loadLanguageResources()
        {
            ASPxLabelWorkCity.Text = time.track.resources.Resources.Localization.Resx.CityOfWork + ":";
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;
        }

        #endregion

        #region buttons events

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Oids.idCity is passed as the second argument to SharedUtils.GetGuid, the same ID
            // used as the initial selection. The one resulting value goes to every employee.
            Guid? idCity = SharedUtils.GetGuid(ASPxComboBoxWorkCity.Value, Oids.idCity);
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Employees missing from the cached AuxiliarTables.Employees list are skipped
                // without notice, and the success alert still shows.
                var empl = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (empl != null)
                {
                    empl.WorkCity = idCity;
                    Database.UpdateEmployeeDto(empl);
                }
            }
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ChangedWithASuccess, "Success");
        }

        #endregion
    }
}
