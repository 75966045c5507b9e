/*
 * Records one training entry for each employee in EmployeesDataAssignmentIdsSelected, all built
 * from the same form values. Page_Load sets the captions on every request and, on the first load
 * only, logs a view audit and defaults the date to today. ButtonSave_Click requires a name and
 * converts the hours box from colon-separated hours and minutes into a total in minutes. It then
 * calls Database.AddTrainingDto once per employee and shows a success alert.
 */
using time.track.logic;
using time.track.logic.Dtos;
using SharedUtils = time.track.logic.SharedUtils;

using System;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelTraining : BasePageExtended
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
                AddViewPageAudit("DataAtribs", "Training");
                // Setting the default only on first load keeps a date the user has picked across
                // postbacks.
                ASPxDateEditTrainingDate.Date = DateTime.Now;
            }
        }

        #endregion

        #region methods

        private void loadLanguageResources()
        {
            ASPxLabelName.Text = time.track.resources.Resources.Localization.Resx.Name + ":";
            ASPxLabelDescripton.Text = time.track.resources.Resources.Localization.Resx.Description + ":";
            ASPxLabelDate.Text = time.track.resources.Resources.Localization.Resx.Date + ":";
            ASPxCheckBoxEfficiency.Text = time.track.resources.Resources.Localization.Resx.Efficiency;
            ASPxCheckBoxPresence.Text = time.track.resources.Resources.Localization.Resx.Present;
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Confirm;
            ASPxLabelNumberOfHours.Text = time.track.resources.Resources.Localization.Resx.NHours + ":";
            ASPxLabelArea.Text = time.track.resources.Resources.Localization.Resx.Area + ":";

            ASPxLabelSchedule.Text = time.track.resources.Resources.Localization.Resx.Schedule + ":";
            ASPxLabelCertified.Text = time.track.resources.Resources.Localization.Resx.Certificado + ":";
            ASPxLabelEntity.Text = time.track.resources.Resources.Localization.Resx.EntityName + ":";
            ASPxLabelInitiative.Text = time.track.resources.Resources.Localization.Resx.Iniciative + ":";
            ASPxLabelEntityName.Text = time.track.resources.Resources.Localization.Resx.TrainEntity + ":";
            ASPxLabelTheme.Text = time.track.resources.Resources.Localization.Resx.Theme + ":";
            ASPxLabelValueTraining.Text = time.track.resources.Resources.Localization.Resx.Value + ":";
        }

        #endregion

        #region Buttons Events

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Only an exactly empty name is rejected; a name made only of spaces passes.
            if (ASPxTextBoxName.Text == "")
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.Add_name, "Error");
                return;
            }
            // Split always returns at least one element, so hourValue[0] exists even when the box
            // is empty.
            var hourValue = ((ASPxTextBoxNumberOfHours.Text).Split(':'));
            // Hours times 60 plus minutes, each part passed through SharedUtils.GetInt with 0 as
            // its second argument. If the parts parse, "2:30" gives 2*60+30 = 150, "3" gives 180,
            // and any part after a second colon is ignored.
            var horalTotal = (hourValue.Length != 0 ? SharedUtils.GetInt(hourValue[0], 0) : 0) * 60 + (hourValue.Length > 1 ? SharedUtils.GetInt(hourValue[1], 0) : 0);

            foreach (var idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // A new DTO is built per employee because each row carries its own IdEmployee; the
                // second .Date drops the time of day from the chosen date.
                var training = new TrainingDto
                {
                    IdEmployee = idEmployee,
                    Name = ASPxTextBoxName.Text,
                    Area = ASPxTextBoxArea.Text,
                    Description = ASPxTextBoxDescripton.Text,
                    Certified = ASPxTextBoxCertified.Text,
                    DateTraining = ASPxDateEditTrainingDate.Date.Date,
                    Efficiency = ASPxCheckBoxEfficiency.Checked,
                    Entity = ASPxTextBoxEntity.Text,
                    EntityName = ASPxTextBoxEntityName.Text,
                    Initiative = ASPxTextBoxInitiative.Text,
                    NumberOfHours = horalTotal,
                    Presence = ASPxCheckBoxPresence.Checked,
                    Schedule = ASPxTextBoxSchedule.Text,
                    Theme = ASPxTextBoxTheme.Text,
                    ValueTraining = ASPxTextBoxValueTraining.Text,
                };
                // Each save inserts new rows; nothing here looks for an existing training with the
                // same values.
                Database.AddTrainingDto(training);
            }
            // The success alert is shown even when no employees are selected, since the loop then
            // does nothing.
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TrainingSuccess, "Success");
        }

        #endregion
    }
}
