/*
 * Lets a user set automatic scheduling limits for the employees already selected in
 * EmployeesDataAssignmentIdsSelected. Page_Load fills the date editors and the two list boxes only
 * on the first request. ButtonSave_Click later reads those controls back. It writes one parameter
 * record per employee and one allowed-schedule record per employee and selected schedule.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.resources.Resources.Localization;
using time.track.logic;
using time.track.logic.Dtos;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelAiSchedule : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("DataAtribs", "AutomaticScales");

                this.ASPxDateEditStartDate.Date = DateTime.Now.Date;
                // The default end is placed fifty years ahead and passed through
                // SharedUtils.GetEndDay, so the range stays open-ended unless the user narrows it.
                this.ASPxDateEditEndDate.Date = SharedUtils.GetEndDay(DateTime.Now.AddYears(50));

                this.ASPxListBoxDaysOfWeek.DataSource = WeekDayDto.GetDataWithHoliday();
                this.ASPxListBoxDaysOfWeek.DataBind();

                this.ASPxListBoxSchedule.DataSource = EmployeeDetails.ScheduleEnabledList;
                this.ASPxListBoxSchedule.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Equal dates pass, so a single-day range is accepted.
            if(this.ASPxDateEditStartDate.Date > this.ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateIsGreaterThanTheEndDate, "w");
                return;
            }

            // Read once, outside the loop, because the same schedule set is applied to every
            // employee.
            var idsSchedules = GetListBoxSelectedValues<Guid>(this.ASPxListBoxSchedule);
            
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // AllowedDays holds the selected day values joined with ";". An empty spin edit is
                // read as 0, the fallback passed to GetInt.
                var aiEmployeeParameter = new AiEmployeeParameterDto
                {
                    IdEmployee = idEmployee,
                    AllowedDays = GetListBoxSelectedValues(this.ASPxListBoxDaysOfWeek, ";"),
                    StartDate = this.ASPxDateEditStartDate.Date,
                    EndDate = this.ASPxDateEditEndDate.Date,
                    MinConsecutiveWorkDays = SharedUtils.GetInt(ASPxSpinEditMinConsecutiveWorkDays.Value, 0),
                    MaxConsecutiveWorkDays = SharedUtils.GetInt(ASPxSpinEditMaxConsecutiveWorkDays.Value, 0),
                    MaxConsecutiveOffDays = SharedUtils.GetInt(ASPxSpinEditMaxConsecutiveOffDays.Value, 0),
                };
                TimeTrackLogic.Logic.Database.AddAiEmployeeParameterDto(aiEmployeeParameter);

                // Records multiply: with 3 employees and 2 schedules selected, 3 parameter records
                // and 6 allowed-schedule records are written. With no schedule selected, only the
                // parameter records are written.
                foreach (Guid idSchedule in idsSchedules)
                {
                    var aiEmployeeAllowedSchedule = new AiEmployeeAllowedScheduleDto
                    {
                        IdEmployee = idEmployee,
                        IdSchedule = idSchedule,
                        StartDate = this.ASPxDateEditStartDate.Date,
                        EndDate = this.ASPxDateEditEndDate.Date,
                    };
                    TimeTrackLogic.Logic.Database.AddAiEmployeeAllowedScheduleDto(aiEmployeeAllowedSchedule);
                }
            }

            // Shown once after the loop, even when no employee was selected.
            ShowAlertBox(Resx.AddedSuccessfullyF, "Success");
        }
    }
}
