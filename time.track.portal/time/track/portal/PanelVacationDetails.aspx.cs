/*
 * Backs the vacation editing panel for the employee selected in the base page. On first load it
 * fills the vacation types, shows that employee in a locked selection tree, and then either loads
 * the stored vacation or sets both dates to the selected day. Saving sends whole-day bounds and
 * the chosen type to Core.CheckVacationsToAddOrEdit and shows the result in an alert box. Changing
 * either date turns the type list on or off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic.Dtos;
using time.track.logic;
using time.track.utils;
using SharedUtils = time.track.utils.SharedUtils;
using Shared = time.track.utils.Shared;
using TimeTrackLogic = time.track.logic.Logic;
using time.track.utils.Enums;
using DevExpress.Web;
using time.track.resources.Resources;
using Resources = time.track.resources;

namespace time.track.portal
{
    public partial class PanelVacationDetails : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateUserAccess())
                    return;

                loadLanguageResources();

                // Controls are filled only on the first request. Postbacks keep their posted
                // values, and there is no grid that needs binding again.
                if (!IsCallback && !IsPostBack)
                {
                    AddViewPageAudit("Vacations", "");

                    LoadInitialData();

                    // The employee comes from the cached employee table. If none matches, the tree
                    // keeps its default selection and is still disabled.
                    EmployeeDto employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == EmployeeTreatmentViewModelSelected.IdEmployee);
                    if (employee != null)
                    {
                        SelectionTree.SetCustomSelection(new List<TreeDto>() { new TreeDto { Id = employee.IdEmployees, Name = employee.Name } });
                    }

                    SelectionTree.TreeDeps.Enabled = false;

                    // A stored vacation fills the form. A missing or new one only gets both dates
                    // set to the selected day.
                    if (PanelVacationVacationSelected != null && !PanelVacationVacationSelected.Vacation.IsNew)
                    {
                        BindDetails();
                    }
                    else
                    {
                        this.ASPxDateEditStartDate.Date = EmployeeTreatmentViewModelSelected.Date;
                        this.ASPxDateEditEndDate.Date = EmployeeTreatmentViewModelSelected.Date;
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error(ex.Message, ex);
            }
        }
        private void LoadInitialData()
        {
            ASPxComboBoxType.DataSource = AuxiliarTables.VacationTypes;
            ASPxComboBoxType.DataBind();
        }

        private void BindDetails()
        {
            this.ASPxDateEditStartDate.Date = PanelVacationVacationSelected.StartDate;
            this.ASPxDateEditEndDate.Date = PanelVacationVacationSelected.EndDate;
            this.ASPxTextBoxObservations.Text = PanelVacationVacationSelected.Observations;
            this.ASPxComboBoxType.Value = PanelVacationVacationSelected.TypeVacation;
        }
        private void loadLanguageResources()
        {
            this.ASPxLabelEmployees.Text = "*" + Resources.Resources.Localization.Resx.Employees + ":";
            this.ASPxLabelObservations.Text = Resources.Resources.Localization.Resx.Description + ":";
            this.ButtonSave.Text = Resources.Resources.Localization.Resx.Save;
            this.ASPxLabelDateStart.Text = Resources.Resources.Localization.Resx.StartDate + ":";
            this.ASPxLabelDateEnd.Text = Resources.Resources.Localization.Resx.EndDate + ":";
            this.ASPxLabelType.Text = Resources.Resources.Localization.Resx.VacationsType + ":";
        }
        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            // A vacation type must be chosen before anything is sent to the check.
            if (ASPxComboBoxType.SelectedItem == null)
            {
                ShowAlertBox(Resources.Resources.Localization.Resx.PleaseIntroduceTheAbsencesReasean, "Error");
                return;
            }

            Guid idType = SharedUtils.GetGuid(ASPxComboBoxType.Value);
            // Start is cut to midnight, while the end date goes through SharedUtils.GetEndDay. No
            // times of day are read from the form.
            DateTime start= ASPxDateEditStartDate.Date.Date;
            DateTime end= utils.SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);
            string observations = ASPxTextBoxObservations.Text;

            try
            {
                // Passes the selected vacation's Vacation object together with the employee id,
                // both bounds, the type, the observations and the portal URL.
                var resDto = Core.CheckVacationsToAddOrEdit(PanelVacationVacationSelected.Vacation, EmployeeTreatmentViewModelSelected.IdEmployee, start, end, idType, observations, TimeTrackLogic.PortalUrl);
                if (!resDto.Success)
                {
                    string typeError = "Warning";
                    // Only Generic and CustomPanel failures are shown as errors. Every other
                    // failure type is shown as a warning.
                    if (resDto.ErrorType == ErrorType.Generic || resDto.ErrorType == ErrorType.CustomPanel)
                        typeError = "Error";

                    ShowAlertBox(resDto.ErrorMessage, typeError);
                    return;
                }

                ShowAlertBox(Resources.Resources.Localization.Resx.TheVacationsOfTheEmployeeWithTheNumber + " " + EmployeeTreatmentViewModelSelected.Number.ToString() + " - " + EmployeeTreatmentViewModelSelected.Name + " " + Resources.Resources.Localization.Resx.ThereWhereAddedF, "Success");
            }
            catch (Exception ex)
            {
                // Any exception is logged and only the generic error text is shown.
                Shared.Log.Error("Error: ", ex);
                ShowAlertBox(Resources.Resources.Localization.Resx.Error, "Error");
            }
        }
        protected void ASPxDateEdit2_DateChanged(object sender, EventArgs e)
        {
            // The type list is disabled when the start's day of the year comes before the end's.
            // For example, days 3 and 5 disable it, and the same day enables it again.
            if (ASPxDateEditStartDate.Date.DayOfYear < ASPxDateEditEndDate.Date.DayOfYear)
            {
                ASPxComboBoxType.Enabled = false;
            }
            else
            {
                ASPxComboBoxType.Enabled = true;
            }
        }
        protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
        {
            // Applies the same rule as the end-date handler, so the type list ends up in the same
            // state whichever date was changed.
            if (ASPxDateEditStartDate.Date.DayOfYear < ASPxDateEditEndDate.Date.DayOfYear)
            {
                ASPxComboBoxType.Enabled = false;
            }
            else
            {
                ASPxComboBoxType.Enabled = true;
            }
        }
    }
}
