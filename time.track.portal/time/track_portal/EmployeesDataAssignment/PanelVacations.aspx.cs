/*
 * Overwrites the vacation summary for one chosen year for every employee in
 * EmployeesDataAssignmentIdsSelected. On first load, the year combo is filled from YearDto.GetData
 * with bounds 2010 and 2050, and the current year is preselected. On save, the same day counts,
 * code and notes are written to each employee's existing summary, which is then flagged as
 * manually classified.
 */
using time.track.logic;
using time.track.logic.Dtos;
using Core = time.track.logic.Core;
using SharedUtils = time.track.logic.SharedUtils;
using System;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacations : BasePageExtended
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
                AddViewPageAudit("DataAtribs", "Vacations");
                ASPxComboBoxYear.DataSource = YearDto.GetData(2010, 2050);
                ASPxComboBoxYear.DataBind();
                // Preselecting DateTime.Now.Year only matches an item if YearDto.GetData produced
                // that year.
                ASPxComboBoxYear.Value = DateTime.Now.Year;
            }
        }

        #endregion

        #region methods

        private void loadLanguageResources()
        {
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;
            ASPxLabelYear.Text = time.track.resources.Resources.Localization.Resx.Year + ":";
            ASPxLabelOlder.Text = time.track.resources.Resources.Localization.Resx.NoOfDaysNotUsedInThePreviousYear + ":";
            ASPxLabelNumberDaysActual.Text = time.track.resources.Resources.Localization.Resx.NoDaysToUseInTheCurrentYear + ":";
            ASPxLabelCode.Text = time.track.resources.Resources.Localization.Resx.Code + ":";
            ASPxLabelNotes.Text = time.track.resources.Resources.Localization.Resx.Notes + ":";
        }

        #endregion

        #region Buttons Events
        
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The selected year is converted to an int and used to fetch each employee's summary
            // through Core.GetVacationResumeDto.
            int year = Convert.ToInt32(ASPxComboBoxYear.SelectedItem.Value);
            string code = ASPxTextBoxCode.Text;
            string notes = ASPxTextBoxNotes.Text;
            
            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                var list = Core.GetVacationResumeDto(idEmployee,year);
                // Employees with no summary for that year are skipped; this panel never creates
                // one.
                if (list != null)
                {
                    // Both spin values go through SharedUtils.GetFloat. The same numbers replace,
                    // rather than add to, each employee's current figures, and ManualyClassified
                    // is set to true on every record written.
                    list.Total = SharedUtils.GetFloat(ASPxSpinEditNumberDaysActual.Value);
                    list.Older = SharedUtils.GetFloat(ASPxSpinEditOlder.Value);      
                    list.Code = code;
                    list.Notes = notes;
                    list.ManualyClassified = true;
                    Database.UpdateVacationResumeDto(list);
                }
            }    
            // Success is shown no matter how many summaries were actually found and updated.
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.VacationsSuccess, "Success");
        }

        #endregion
    }
}
