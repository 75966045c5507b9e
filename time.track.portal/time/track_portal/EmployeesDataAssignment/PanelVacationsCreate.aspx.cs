/*
 * Books vacation for each selected employee over the range chosen in two date editors. The save
 * handler widens the range to whole days and rejects a reversed range. It then calls
 * Core.CheckVacationsToAddOrEdit once per employee and reports each outcome in its own alert.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.logic;
using time.track.logic.Dtos;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacationsCreate : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("DataAtribs", "VacationsBooking");

                this.ASPxDateEditStartDate.Date = DateTime.Now;
                this.ASPxDateEditEndDate.Date = DateTime.Now;
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The start is cut to midnight and the end goes through GetEndDay, so picking the same
            // day for both still yields one full day.
            DateTime startDate = this.ASPxDateEditStartDate.Date.Date;
            DateTime endDate = SharedUtils.GetEndDay(this.ASPxDateEditEndDate.Date);

            if (startDate > endDate)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error");
                return;
            }

            //Para cada funcionário seleccionado
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // Ids with no match in the cached employee table are skipped without any alert.
                var dtoEmployee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(f => f.IdEmployees == idEmployee);

                if (dtoEmployee != null)
                {
                    var create = Core.CheckVacationsToAddOrEdit(null, idEmployee, startDate, endDate,
                        Oids.idVacationsDay, string.Empty, TimeTrackLogic.PortalUrl);

                    // A null result falls to the success branch, so only an explicit Success ==
                    // false shows the returned error message.
                    if(create != null && create.Success == false)
                    {
                        ShowAlertBox(create.ErrorMessage, "e");
                    }
                    else
                    {
                        // The message names the employee by number and name, so several employees
                        // produce several distinct alerts.
                        ShowAlertBox(
                            Resx.TheVacationsOfTheEmployeeWithTheNumber + " " + dtoEmployee.Number + " - "
                            + dtoEmployee.Name + " " + Resx.ThereWhereAddedF, "Info");
                    }
                }
            }
        }
    }
}
