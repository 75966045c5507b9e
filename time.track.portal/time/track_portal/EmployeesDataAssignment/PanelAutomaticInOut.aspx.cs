/*
 * Sets up automatic entry and exit movements for every employee picked on the assignment screen.
 * Page_Load checks access and labels the controls. On first load only, it also fills defaults:
 * today's dates, a zero random time, the movement types with entry-work chosen, and all weekdays
 * selected. ButtonSave_Click validates the form, then builds one EmployeeAutomaticInOutDto per
 * selected employee from the same control values and stores it through Database. The schedule
 * checkbox handler disables the hour and type editors, and the save then stops requiring a type.
 */
using DataLayer;
using DevExpress.Web;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

namespace time.track_portal.EmployeesDataAssignment
{
    public class PanelAutomaticInOut : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxButton ButtonSave;
        protected ASPxLabel ASPxLabelStartDate;
        protected ASPxDateEdit ASPxDateEditStartDate;
        protected ASPxLabel ASPxLabelEndDate;
        protected ASPxDateEdit ASPxDateEditEndDate;
        protected ASPxLabel ASPxLabelRandomTime;
        protected ASPxTimeEdit ASPxTimeEditRandomTime;
        protected ASPxLabel ASPxLabelDaysToRepeat;
        protected ASPxDropDownEdit ASPxDropDownEditDaysToRepeat;
        protected ASPxCheckBox ASPxCheckBoxOnlyAddIfHaveMovements;
        protected ASPxCheckBox ASPxCheckBoxSchedule;
        protected ASPxCheckBox ASPxCheckBoxaddEntryExitMovements;
        protected ASPxCheckBox ASPxCheckBoxaddBreakMovements;
        protected ASPxLabel ASPxLabelWorkHours;
        protected ASPxTimeEdit ASPxTimeEditHours;
        protected ASPxLabel ASPxLabelType;
        protected ASPxComboBox ASPxComboBoxEditType;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is checked before anything else; on failure the method stops and no control
            // is touched.
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            // Defaults are set only on the first request, so values the user changed are not reset
            // on postbacks or callbacks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "AutomaticInsAndOuts");
                ASPxDateEditStartDate.Date = DateTime.Now;
                ASPxDateEditEndDate.Date = DateTime.Now;
                // Midnight of today, so the random-time editor starts at 00:00.
                ASPxTimeEditRandomTime.DateTime = DateTime.Now.Date;
                ASPxComboBoxEditType.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentTypes;
                ASPxComboBoxEditType.DataBind();
                ASPxComboBoxEditType.Value = Oids.idMovimentsTypeEntryWork;
                try
                {
                    // The list box lives inside the drop-down and has to be found by id; if it is
                    // missing, the weekday defaults are skipped.
                    ASPxListBox listbox = GetListBox();
                    if (listbox != null)
                    {
                        listbox.Items.Clear();
                        listbox.DataSource = WeekDayDto.GetData();
                        listbox.DataBind();
                        listbox.SelectAll();
                        // The drop-down's text is written by hand to show all seven days, matching
                        // the SelectAll above.
                        ASPxDropDownEditDaysToRepeat.Text = Resx.Sunday + "; " + Resx.Monday + "; " + Resx.Tuesday + "; " + Resx.Wednesday + "; " + Resx.Thursday + "; " + Resx.Friday + "; " + Resx.Saturday + "; ";
                    }
                }
                catch (Exception ex)
                {
                    // A failure while filling the weekdays is logged, and the page still loads
                    // with its other defaults.
                    Log.Error("", ex);
                }
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ASPxCheckBoxSchedule.Text = Resx.AccordingToSchedule;
            ButtonSave.Text = Resx.Confirm;
            ASPxLabelType.Text = Resx.MovementType + ":";
            ASPxLabelWorkHours.Text = Resx.Hour + ":";
            ASPxCheckBoxOnlyAddIfHaveMovements.Text = Resx.OnlyAddsMovementsIfThereAreDeviceMovements;
        }

        private ASPxListBox GetListBox()
        {
            return (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Only the day parts are compared, so equal dates with different times pass.
            if (ASPxDateEditStartDate.Date.Date > ASPxDateEditEndDate.Date.Date)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error", "");
                return;
            }
            // The movement type is required only while the schedule option is off.
            if (!ASPxCheckBoxSchedule.Checked && ASPxComboBoxEditType.SelectedItem == null)
            {
                ShowAlertBox(Resx.PleaseSelectMovimentType, "Error", "");
                return;
            }
            // Every selected employee receives its own record, built from the same form values.
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                DataLayerDtos database = Database;
                // AccordingToSchedule is stored as 1 or 0. Time is the hours editor as a 24-hour
                // string, so 2:05 PM becomes "14:05:00". LastRun is the day before the start date.
                // DaysToRepeat joins the selected weekday values with ';'.
                var employeeAutometicInOut = new EmployeeAutomaticInOutDto
                {
                    IdEmployee = idEmployee,
                    AccordingToSchedule = ASPxCheckBoxSchedule.Checked ? 1 : 0,
                    MovimentType = SharedUtils.GetGuid(ASPxComboBoxEditType.Value, Oids.idMovimentsTypeEntryWork),
                    Time = ASPxTimeEditHours.DateTime.ToString("HH:mm:ss"),
                    BeginDate = ASPxDateEditStartDate.Date.Date,
                    EndDate = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date),
                    DaysToRepeat = GetListBoxSelectedValues(GetListBox(), ";"),
                    LastRun = ASPxDateEditStartDate.Date.Date.AddDays(-1),
                    OnlyAddIfHaveMovements = ASPxCheckBoxOnlyAddIfHaveMovements.Checked,
                    RandomTime = ASPxTimeEditRandomTime.DateTime,
                    AddBreakMovements = ASPxCheckBoxaddBreakMovements.Checked,
                    AddEntryExitMovements = ASPxCheckBoxaddEntryExitMovements.Checked
                };
                database.AddEmployeeAutomaticInOutDto(employeeAutometicInOut);
            }
            ShowAlertBox(Resx.AutomaticInOutSuccess, "Success", "");
        }

        /// <summary>
        /// Runs when the schedule box changes: a checked box disables the hour and type editors,
        /// and an unchecked one enables them again.
        /// </summary>
        protected void ASPxCheckBoxSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (ASPxCheckBoxSchedule.Checked)
            {
                ASPxTimeEditHours.Enabled = false;
                ASPxComboBoxEditType.Enabled = false;
            }
            else
            {
                ASPxTimeEditHours.Enabled = true;
                ASPxComboBoxEditType.Enabled = true;
            }
        }
    }
}
