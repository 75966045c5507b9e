/*
 * Backs the page that creates or edits a daily plan: on a first load it checks the create or
 * update permission, fills the form from the cached schedule, and loads the schedule's breaks and
 * department links into session-held lists. Grid inserts, edits and deletes change only the
 * session break list, flagging rows as new or deleted and cancelling the grid's own data
 * operation, so nothing reaches the database until save. Saving writes the schedule, replays the
 * break list, diffs the department tree selection against the session baseline and then reloads
 * the shared schedule and break caches. A group of state methods keeps the exempt, weekly, monthly
 * and fixed-period controls enabled or disabled in step with their checkboxes.
 */
using System;
using SharedUtils = time.track.logic.SharedUtils;
using Shared = time.track.utils.Shared;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Web;
using System.Data;
using DevExpress.Web.ASPxTreeList;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using static time.track.logic.Oids;

namespace time.track.portal.TimeTrackClock.Schedules
{
    public partial class Schedules_ScheduleDetails : BasePageExtended
    {
        /// <summary>
        /// Working copy of the schedule's breaks, kept in session so grid edits made across
        /// callbacks add up until save. Rows are never removed here; deletions only set IsDeleted,
        /// and BindGridView filters those rows out.
        /// </summary>
        public List<BreakDto> ScheduleBreaksList
        {
            get
            {
                return GetSessionValue<List<BreakDto>>("ScheduleBreaksList");
            }
            set
            {
                SetSessionValue("ScheduleBreaksList", value);
            }
        }

        /// <summary>
        /// Department links as stored when the page first loaded or last saved.
        /// SaveSchedulesDepartments diffs the tree selection against it, so it must not be changed
        /// by tree clicks.
        /// </summary>
        public List<DepartmentDto> ScheduleDepartmentList
        {
            get
            {
                return GetSessionValue<List<DepartmentDto>>("ScheduleDepartmentList");
            }
            set
            {
                SetSessionValue("ScheduleDepartmentList", value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Labels are set on every request, postbacks included, so the localized texts are
            // present each time the page renders.
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // The presence of idSchedule chooses the mode: absent means add, present means
                // edit. ButtonSave_Click repeats the same test.
                bool idScheduleIsEmpty = Request.QueryString["idSchedule"] == null;

                // Add mode needs the create function and edit mode needs the update function;
                // lacking the one for the current mode sends the user back to their home URL.
                if ((!TimeTrackLogic.Logic.FunctionExists(idFunctionstimetrackPortalSchedulesCreate) && idScheduleIsEmpty)
                    || (!TimeTrackLogic.Logic.FunctionExists(idFunctionstimetrackPortalSchedulesUpdate) && !idScheduleIsEmpty))
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning",
                        TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                    return;
                }

                AddViewPageAudit("DailyPlan");
                // Defaults are set before BindDetails so a stored schedule's colors and hour
                // totals overwrite them; in add mode they stay as the initial values.
                LoadAllAuxiliarItems();

                if (!idScheduleIsEmpty)
                {
                    if (Guid.TryParse(Request.QueryString["idSchedule"], out Guid idSchedule))
                    {
                        // The lookup searches only the user's cached ScheduleList. If the id is
                        // not in it, BindDetails gets null and the form keeps its defaults.
                        var schedule = TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.FirstOrDefault(x => x.IdSchedules == idSchedule);
                        BindDetails(schedule);
                    }
                    else
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "ScheduleList.aspx");
                        return;
                    }
                }
                else
                {
                    ScheduleDepartmentList = new List<DepartmentDto>();
                    ScheduleBreaksList = TimeTrackLogic.Logic.Database.GetBreakListDtoBySchedule(idSchedules);
                }
            }

            // The combo's background is repainted from the selected item's text on every request,
            // since Color.FromName maps a color name such as "White" to that color.
            if (ASPxComboBoxColor.SelectedItem != null)
            {
                string colorName = ASPxComboBoxColor.SelectedItem.Text.ToString();
                ASPxComboBoxColor.BackColor = Color.FromName(colorName);
            }

            if (ASPxComboBoxTextColor.SelectedItem != null)
            {
                string colorName = ASPxComboBoxTextColor.SelectedItem.Text.ToString();
                ASPxComboBoxTextColor.BackColor = Color.FromName(colorName);
            }
            
            // The grid is given its data source on every request, callbacks included, so it always
            // shows the current session list minus deleted rows.
            BindGridView();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Schedules, time.track.resources.Resources.Localization.Resx.DailyPlans);
            SetActiveMenuItems("ParentSchedules", "DailyPlans");

            PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.DailyPlans;
            ASPxLabelName.Text = $"*{time.track.resources.Resources.Localization.Resx.Name}:";
            ASPxLabelHourChangeDay.Text = $"{time.track.resources.Resources.Localization.Resx.TheDayShiftTime}:";
            ASPxLabelWorkHours.Text = $"{time.track.resources.Resources.Localization.Resx.WorkHours}:";
            ASPxLabelWorkWeek.Text = $"{time.track.resources.Resources.Localization.Resx.WeeklyWorkingHours}:";
            ASPxLabelDepartamento.Text = $"{time.track.resources.Resources.Localization.Resx.Departments}:";
            ASPxLabelToleranceWeekIsento.Text = $"{time.track.resources.Resources.Localization.Resx.ToleranceWeekIsento}:";
            ASPxCheckBoxMonthIsento.Text = time.track.resources.Resources.Localization.Resx.MonthlyTimeFree;
            ASPxLabelMinMonthWorkHours.Text = $"{time.track.resources.Resources.Localization.Resx.MonthlyWorkingHours}:";
            ASPxLabelToleranceMonthIsento.Text = $"{time.track.resources.Resources.Localization.Resx.MonthlyExemptTolerance}:";
            ASPxCheckBoxIsento.Text = time.track.resources.Resources.Localization.Resx.ExemptOfSchedule;
            ASPxCheckBoxIsentWeek.Text = time.track.resources.Resources.Localization.Resx.ExemptOfWeeklySchedule;
            ASPxLabelPauseTime.Text = $"{time.track.resources.Resources.Localization.Resx.PauseIsentTime}:";
            ASPxLabelWorkHours2.Text = $"{time.track.resources.Resources.Localization.Resx.TimeColor}:";
            ASPxCheckBoxPreviousDay.Text = time.track.resources.Resources.Localization.Resx.Daybefore;
            ASPxCheckBoxRestWeek.Text = $"{time.track.resources.Resources.Localization.Resx.WeekRest}";
            ASPxCheckBoxRestRequired.Text = $"{time.track.resources.Resources.Localization.Resx.WeekRest2}";
            ASPxCheckBoxCountAsNightHours.Text = $"{time.track.resources.Resources.Localization.Resx.CountAsNightHours}";
            Label1.Text = $"{time.track.resources.Resources.Localization.Resx.WorkHours}";
            ASPxLabelAbrev.Text = $"{time.track.resources.Resources.Localization.Resx.AbbreviationOfTheScale}:";
            ASPxTextBoxAbrev.ToolTip = time.track.resources.Resources.Localization.Resx.NoteMaxCharsSchedule;
            ASPxLabelEntryHour.Text = $"{time.track.resources.Resources.Localization.Resx.EntryHour}:";
            ASPxLabelTolBeforeEntry.Text = $"{time.track.resources.Resources.Localization.Resx.ToleranceBeforeIn}:";
            ASPxLabelTolAfterEntry.Text = $"{time.track.resources.Resources.Localization.Resx.ToleranceAfterIn}:";
            ASPxLabelOutHour.Text = $"{time.track.resources.Resources.Localization.Resx.ExitHour}:";
            ASPxLabelTolBeforeOut.Text = $"{time.track.resources.Resources.Localization.Resx.ToleranceBeforeOut}:";
            ASPxLabelAfterOut.Text = $"{time.track.resources.Resources.Localization.Resx.ToleranceAfterOut}:";
            ASPxLabelTextColor.Text = $"{time.track.resources.Resources.Localization.Resx.TextColor}:";
            ASPxCheckBoxIgnorePause.Text = $"{time.track.resources.Resources.Localization.Resx.IgnoreBreakHours}";
            ASPxCheckBoxFirstPeriod.Text = $"{time.track.resources.Resources.Localization.Resx.FixPeriod}";
            ASPxCheckBoxSecondPeriod.Text = $"{time.track.resources.Resources.Localization.Resx.FixPeriod2}";
            ASPxLabelFirstDateFixed.Text = $"{time.track.resources.Resources.Localization.Resx.FixPeriodBegin}:";
            ASPxLabelSecondDateFixed.Text = $"{time.track.resources.Resources.Localization.Resx.FixPeriodEnd}:";
            ASPxLabelSecondDateInitFixed.Text = $"{time.track.resources.Resources.Localization.Resx.FixPeriod2Begin}:";
            ASPxLabelSecondDateEndFixed.Text = $"{time.track.resources.Resources.Localization.Resx.FixPeriod2End}:";
            Label3.Text = $"{time.track.resources.Resources.Localization.Resx.Breaks}";
            ASPxButtonDeleteBreak.Text = $"{time.track.resources.Resources.Localization.Resx.Delete}";
            ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
            ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Back;
            ASPxLabelCode.Text = $"{time.track.resources.Resources.Localization.Resx.Code}:";
            ASPxCheckBoxAtive.Text = $"{time.track.resources.Resources.Localization.Resx.ActiveM}";
            ASPxLabelNotDiscount.Text = $"{time.track.resources.Resources.Localization.Resx.NotDiscountPauseTime}:";
            ASPxCheckBoxAvailableToAll.Text = $"{time.track.resources.Resources.Localization.Resx.availableToAllDepartments}";

            // Applies the base page's grid localization to the breaks grid.
            ConfigureGridResources(ASPxGridView1);
        }

        /// <summary>
        /// Copies every stored schedule field into its control, loads the department and break
        /// baselines into session, and then applies the enable rules. A null schedule leaves the
        /// form and the session lists untouched.
        /// </summary>
        private void BindDetails(ScheduleDto schedule)
        {
            if (schedule != null)
            {
                ASPxTextBoxName.Text = schedule.Name;
                ASPxTimeEditWorkHours.DateTime = schedule.MinWorkHours;
                ASPxTimeEditEntryHour.DateTime = schedule.EntryHour;
                ASPxTimeEditExitHour.DateTime = schedule.ExitHour;
                ASPxTimeEditToleranceBeforeEntry.DateTime = schedule.StartEntryHour;
                ASPxTimeEditToleranceAfterEntry.DateTime = schedule.StopEntryHour;
                ASPxTimeEditToleranceBeforeExit.DateTime = schedule.StartExitHour;
                ASPxTimeEditToleranceAfterExit.DateTime = schedule.StopExitHour;
                ASPxCheckBoxIsento.Checked = schedule.Isento;
                ASPxComboBoxColor.Value = schedule.Color;
                ASPxTextBoxAbrev.Text = schedule.Abbreviation;
                ASPxComboBoxTextColor.Value = schedule.TextColor;
                ASPxCheckBoxIgnorePause.Checked = schedule.IgnoreBreakHours;
                ASPxCheckBoxIsentWeek.Checked = schedule.WeekSchedule;

                // Weekly hours are stored as a DateTime offset from SharedUtils.GetMinimunDate().
                // The year is pinned to 2000 before subtracting, and the resulting TotalHours may
                // exceed 24: saving 40 stores the base plus 40 hours, which reads back here as 40.
                DateTime minDTWeekWork = schedule.MinWeekWorkHours;
                if (minDTWeekWork.Year != 2000)
                {
                    minDTWeekWork = new DateTime(2000, minDTWeekWork.Month, minDTWeekWork.Day, minDTWeekWork.Hour, minDTWeekWork.Minute, minDTWeekWork.Second);
                }
                ASPxSpinEditWeekWorkHours.Value = minDTWeekWork.Subtract(SharedUtils.GetMinimunDate()).TotalHours;

                ASPxTimeEditHourChangeDay.DateTime = schedule.HourToChangeDay;
                ASPxCheckBoxPreviousDay.Checked = schedule.StartPreviousDay;
                ASPxTextBoxCode.Text = schedule.Code;
                ASPxTimeEditPauseTime.DateTime = schedule.IsentoBreakTime;
                ASPxCheckBoxFirstPeriod.Checked = schedule.Fixed1;
                ASPxTimeEditFirstDateFixed.DateTime = schedule.FixedStart1;
                ASPxTimeEditSecondDateFixed.DateTime = schedule.FixedStop1;
                ASPxCheckBoxSecondPeriod.Checked = schedule.Fixed2;
                ASPxTimeEditSecondDateInitFixed.DateTime = schedule.FixedStart2;
                ASPxTimeEditSecondDateEndFixed.DateTime = schedule.FixedStop2;
                ASPxTimeEditNotDiscountBreakIfWorkLessThan.DateTime = schedule.NotDiscountBreakIfWorkLessThan;
                ASPxCheckBoxAvailableToAll.Checked = schedule.AvailableToAllDepartments;
                ASPxCheckBoxAtive.Checked = schedule.Enabled;
                ASPxCheckBoxRestWeek.Checked = schedule.WeeklyComplementaryBreak;
                ASPxCheckBoxRestRequired.Checked = schedule.WeeklyRequiredBreak;
                ASPxTimeEditToleranceWeekIsento.DateTime = schedule.ToleranceWeekIsento;
                ASPxCheckBoxMonthIsento.Checked = schedule.MonthIsento;

                // Same storage as the weekly total: the monthly hours are the offset from the
                // minimum date, so 160 hours round-trips as 160.0.
                DateTime minDTMonthWork = schedule.MinMonthWorkHours;
                if (minDTMonthWork.Year != 2000)
                {
                    minDTMonthWork = new DateTime(2000, minDTMonthWork.Month, minDTMonthWork.Day, minDTMonthWork.Hour, minDTMonthWork.Minute, minDTMonthWork.Second);
                }
                ASPxSpinEditMinMonthWorkHours.Value = minDTMonthWork.Subtract(SharedUtils.GetMinimunDate()).TotalHours;

                ASPxTimeEditToleranceMonthIsento.DateTime = schedule.ToleranceMonthIsento;
                ASPxCheckBoxCountAsNightHours.Checked = schedule.CountAsNightHours;

                // The stored links are the baseline of the save's diff; the department tree is
                // pre-selected only when the schedule is limited to specific departments.
                ScheduleDepartmentList = TimeTrackLogic.Logic.Database.GetDepartmentListDtoBySchedule(schedule.IdSchedules);
                // When the schedule is available to all departments the tree is left unselected,
                // because the save path then ignores the selection.
                if (!ASPxCheckBoxAvailableToAll.Checked)
                {
                    List<TreeDto> selectedNodes = new List<TreeDto>();
                    selectedNodes = ScheduleDepartmentList.Select(scheduleDepartment => new TreeDto
                    {
                        Id = scheduleDepartment.IdDepartment,
                        Name = scheduleDepartment.Name
                    }).ToList();

                    SelectionTree.SetCustomSelection(selectedNodes);
                }

                // Order matters: each later call can override the earlier ones. CheckWeekState
                // forces the exempt box on and disables entry and exit fields, and CheckMonthState
                // in turn forces both the weekly and the exempt boxes on.
                CheckFixedState();
                CheckIsentoState();
                CheckWeekState();
                CheckMonthState();

                ScheduleBreaksList = TimeTrackLogic.Logic.Database.GetBreakListDtoBySchedule(schedule.IdSchedules);
                BindGridView();
            }
        }

        private void BindGridView()
        {
            // The BreakType column's combo gets its list of break types on each bind so the grid
            // can show type names for the stored ids.
            GridViewDataComboBoxColumn FirstComboBox = ASPxGridView1.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "BreakType");
            if (FirstComboBox != null)
            {
                FirstComboBox.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.BreakTypes;
            }

            // ToList gives the grid a snapshot filtered on IsDeleted; the flagged rows stay in the
            // session list so SaveScheduleBreaks can delete them.
            ASPxGridView1.DataSource = ScheduleBreaksList.Where(x => !x.IsDeleted).ToList();
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// The defaults White, Black and 0 hours match the fallbacks ButtonSave_Click uses when no
        /// color is selected.
        /// </summary>
        private void LoadAllAuxiliarItems()
        {
            ASPxComboBoxColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
            ASPxComboBoxColor.DataBind();
            ASPxComboBoxColor.Value = "White";

            ASPxComboBoxTextColor.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ColorsList;
            ASPxComboBoxTextColor.DataBind();
            ASPxComboBoxTextColor.Value = "Black";

            ASPxSpinEditWeekWorkHours.Value = 0;
            ASPxSpinEditMinMonthWorkHours.Value = 0;
        }

        /// <summary>
        /// An exempt schedule has no fixed entry and exit times, so those editors, their tolerances
        /// and the breaks grid are disabled and only the exempt break time stays editable.
        /// CheckWeekState and CheckMonthState can override this afterwards.
        /// </summary>
        private void CheckIsentoState()
        {
            bool isIsento = ASPxCheckBoxIsento.Checked;

            ASPxTimeEditPauseTime.Enabled = isIsento;

            ASPxTimeEditEntryHour.Enabled = !isIsento;
            ASPxTimeEditExitHour.Enabled = !isIsento;
            ASPxTimeEditToleranceBeforeEntry.Enabled = !isIsento;
            ASPxTimeEditToleranceBeforeExit.Enabled = !isIsento;
            ASPxTimeEditToleranceAfterEntry.Enabled = !isIsento;
            ASPxTimeEditToleranceAfterExit.Enabled = !isIsento;
            ASPxGridView1.Enabled = !isIsento;
            ASPxTimeEditNotDiscountBreakIfWorkLessThan.Enabled = !isIsento;
            ASPxButtonDeleteBreak.Enabled = !isIsento;
        }

        /// <summary>
        /// Each fixed period's start and end editors follow their own checkbox; the two periods are
        /// independent.
        /// </summary>
        private void CheckFixedState()
        {
            ASPxTimeEditFirstDateFixed.Enabled = ASPxCheckBoxFirstPeriod.Checked;
            ASPxTimeEditSecondDateFixed.Enabled = ASPxCheckBoxFirstPeriod.Checked;

            ASPxTimeEditSecondDateInitFixed.Enabled = ASPxCheckBoxSecondPeriod.Checked;
            ASPxTimeEditSecondDateEndFixed.Enabled = ASPxCheckBoxSecondPeriod.Checked;
        }

        /// <summary>
        /// A weekly-exempt schedule is also exempt, so the exempt box is checked and locked, the
        /// weekly hours and tolerance become editable, and the fixed-time fields are disabled.
        /// Unchecking only unlocks the exempt box and leaves its current value.
        /// </summary>
        private void CheckWeekState()
        {
            if (ASPxCheckBoxIsentWeek.Checked)
            {
                ASPxCheckBoxIsento.Checked = true;
                ASPxSpinEditWeekWorkHours.Enabled = true;
                ASPxTimeEditToleranceWeekIsento.Enabled = true;
                ASPxCheckBoxIsento.Enabled = false;
                ASPxTimeEditPauseTime.Enabled = true;
                ASPxTimeEditEntryHour.Enabled = false;
                ASPxTimeEditExitHour.Enabled = false;
                ASPxTimeEditToleranceBeforeEntry.Enabled = false;
                ASPxTimeEditToleranceBeforeExit.Enabled = false;
                ASPxTimeEditToleranceAfterEntry.Enabled = false;
                ASPxTimeEditToleranceAfterExit.Enabled = false;
                ASPxTimeEditNotDiscountBreakIfWorkLessThan.Enabled = false;
                ASPxButtonDeleteBreak.Enabled = false;
            }
            else
            {
                ASPxSpinEditWeekWorkHours.Enabled = false;
                ASPxTimeEditToleranceWeekIsento.Enabled = false;
                ASPxCheckBoxIsento.Enabled = true;
            }
        }

        /// <summary>
        /// Monthly exemption implies weekly and daily exemption: both boxes are checked and locked,
        /// and the weekly editors are disabled in favor of the monthly ones.
        /// </summary>
        private void CheckMonthState()
        {
            if (ASPxCheckBoxMonthIsento.Checked)
            {
                ASPxCheckBoxIsento.Checked = true;
                ASPxCheckBoxIsento.Enabled = false;
                ASPxCheckBoxIsentWeek.Checked = true;
                ASPxCheckBoxIsentWeek.Enabled = false;
                ASPxSpinEditWeekWorkHours.Enabled = false;
                ASPxTimeEditToleranceWeekIsento.Enabled = false;

                ASPxSpinEditMinMonthWorkHours.Enabled = true;
                ASPxTimeEditToleranceMonthIsento.Enabled = true;
            }
            else
            {
                // The weekly controls are enabled first and CheckWeekState then settles them: with
                // the weekly box unchecked they end up disabled again, and with it checked they
                // stay enabled.
                ASPxCheckBoxIsentWeek.Enabled = true;
                ASPxSpinEditWeekWorkHours.Enabled = true;
                ASPxTimeEditToleranceWeekIsento.Enabled = true;

                ASPxSpinEditMinMonthWorkHours.Enabled = false;
                ASPxTimeEditToleranceMonthIsento.Enabled = false;
                CheckWeekState();
            }
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The permission rule is checked again here because the check in Page_Load runs only
            // on the first, non-postback request.
            bool addMode = Request.QueryString["idSchedule"] == null;
            if ((!TimeTrackLogic.Logic.FunctionExists(idFunctionstimetrackPortalSchedulesCreate) && addMode)
                || (!TimeTrackLogic.Logic.FunctionExists(idFunctionstimetrackPortalSchedulesUpdate) && !addMode))
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning",
                    TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }

            // A non-empty name is required; the abbreviation fallback below relies on it having a
            // first character.
            if (string.IsNullOrEmpty(ASPxTextBoxName.Text))
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseEnterTheNameOfThePlanTime, "Error","");
                return;
            }

            if (ValidateFields())
            {
                // In edit mode the cached DTO from ScheduleList is fetched and its fields are
                // overwritten in place rather than on a copy.
                ScheduleDto schedule = addMode
                    ? new ScheduleDto()
                    : TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.FirstOrDefault(x =>
                        x.IdSchedules == Guid.Parse(Request.QueryString["idSchedule"].ToString()));

                schedule.Name = ASPxTextBoxName.Text;
                schedule.MinWorkHours = ASPxTimeEditWorkHours.DateTime;
                schedule.EntryHour = ASPxTimeEditEntryHour.DateTime;
                schedule.ExitHour = ASPxTimeEditExitHour.DateTime;
                schedule.StartEntryHour = ASPxTimeEditToleranceBeforeEntry.DateTime;
                schedule.StopEntryHour = ASPxTimeEditToleranceAfterEntry.DateTime;
                schedule.StartExitHour = ASPxTimeEditToleranceBeforeExit.DateTime;
                schedule.StopExitHour = ASPxTimeEditToleranceAfterExit.DateTime;
                schedule.Isento = ASPxCheckBoxIsento.Checked;
                schedule.Color = ASPxComboBoxColor.SelectedItem == null ? "White" : ASPxComboBoxColor.SelectedItem.Text;
                // A blank abbreviation falls back to the name's first character, so the name
                // "Morning" gives "M".
                schedule.Abbreviation = string.IsNullOrEmpty(ASPxTextBoxAbrev.Text) ? ASPxTextBoxName.Text[0].ToString() : ASPxTextBoxAbrev.Text;
                schedule.TextColor = ASPxComboBoxTextColor.SelectedItem == null ? "Black" : ASPxComboBoxTextColor.SelectedItem.Text;
                schedule.IgnoreBreakHours = ASPxCheckBoxIgnorePause.Checked;
                schedule.WeekSchedule = ASPxCheckBoxIsentWeek.Checked;
                // Weekly hours are encoded as the minimum date plus that many hours, which is the
                // inverse of the subtraction in BindDetails.
                schedule.MinWeekWorkHours = SharedUtils.GetMinimunDate().AddHours(Convert.ToDouble(ASPxSpinEditWeekWorkHours.Value));
                schedule.HourToChangeDay = ASPxTimeEditHourChangeDay.DateTime;
                schedule.StartPreviousDay = ASPxCheckBoxPreviousDay.Checked;
                schedule.Code = ASPxTextBoxCode.Text;
                schedule.IsentoBreakTime = ASPxTimeEditPauseTime.DateTime;
                schedule.Fixed1 = ASPxCheckBoxFirstPeriod.Checked;
                schedule.FixedStart1 = ASPxTimeEditFirstDateFixed.DateTime;
                schedule.FixedStop1 = ASPxTimeEditSecondDateFixed.DateTime;
                schedule.Fixed2 = ASPxCheckBoxSecondPeriod.Checked;
                schedule.FixedStart2 = ASPxTimeEditSecondDateInitFixed.DateTime;
                schedule.FixedStop2 = ASPxTimeEditSecondDateEndFixed.DateTime;
                schedule.NotDiscountBreakIfWorkLessThan = ASPxTimeEditNotDiscountBreakIfWorkLessThan.DateTime;
                schedule.AvailableToAllDepartments = ASPxCheckBoxAvailableToAll.Checked;
                schedule.Enabled = ASPxCheckBoxAtive.Checked;
                schedule.WeeklyComplementaryBreak = ASPxCheckBoxRestWeek.Checked;
                schedule.WeeklyRequiredBreak = ASPxCheckBoxRestRequired.Checked;
                schedule.ToleranceWeekIsento = ASPxTimeEditToleranceWeekIsento.DateTime;
                schedule.MonthIsento = ASPxCheckBoxMonthIsento.Checked;
                schedule.MinMonthWorkHours = SharedUtils.GetMinimunDate().AddHours(Convert.ToDouble(ASPxSpinEditMinMonthWorkHours.Value));
                schedule.ToleranceMonthIsento = ASPxTimeEditToleranceMonthIsento.DateTime;
                schedule.CountAsNightHours = ASPxCheckBoxCountAsNightHours.Checked;

                // Breaks and departments are written only after the schedule row itself is added
                // or updated, because both use schedule.IdSchedules.
                if (addMode ? TimeTrackLogic.Logic.Database.AddScheduleDto(schedule) : TimeTrackLogic.Logic.Database.UpdateScheduleDto(schedule))
                {
                    SaveScheduleBreaks(schedule);
                    SaveSchedulesDepartments(schedule);
                    // The stored links become the baseline again, so a second save of the same
                    // schedule links no department twice.
                    if (!addMode)
                        ScheduleDepartmentList = TimeTrackLogic.Logic.Database.GetDepartmentListDtoBySchedule(schedule.IdSchedules);

                    // Reloads the application-wide schedule and break tables and the user's
                    // schedule list, filtered by the user's departments, so list pages and later
                    // lookups see the change.
                    TimeTrackLogic.Logic.AuxiliarTables.Schedules = TimeTrackLogic.Logic.Database.GetAllScheduleDto();
                    TimeTrackLogic.Logic.EmployeeDetails.ScheduleList = TimeTrackLogic.Logic.Database.GetScheduleListDtos(TimeTrackLogic.Logic.EmployeeDetails.DepartmentList.Select(x => x.IdDepartment).ToList());
                    TimeTrackLogic.Logic.AuxiliarTables.Breaks = TimeTrackLogic.Logic.Database.GetAllBreakDto();

                    // The success alert redirects to the list page. If SaveSchedulesDepartments
                    // already raised its error alert, that one is shown instead.
                    ShowAlertBox(addMode ? time.track.resources.Resources.Localization.Resx.DailyPlanSuccessfullyAdded : time.track.resources.Resources.Localization.Resx.DailyPlanChangedSuccessfully, "Success", "ScheduleList.aspx");
                }
                else
                {
                    ShowAlertBox(addMode ? time.track.resources.Resources.Localization.Resx.ErrorAddingPlanDiary : time.track.resources.Resources.Localization.Resx.ErrorChangingPlanDiary, "Error", "");
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Leaves without saving; pending edits to the session break list are not written.
            Page.Response.Redirect("ScheduleList.aspx");
        }

        protected void ASPxCheckBoxIsento_CheckedChanged(object sender, EventArgs e)
        {
            CheckIsentoState();
        }

        /// <summary>
        /// Exempt schedules skip the time check. Otherwise only the time of day is compared, so an
        /// entry and exit both at 08:00 are rejected whatever their date parts.
        /// </summary>
        protected bool ValidateFields()
        {
            if (ASPxCheckBoxIsento.Checked)
            {
                return true;
            }

            if (ASPxTimeEditEntryHour.DateTime.TimeOfDay == ASPxTimeEditExitHour.DateTime.TimeOfDay)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheRangeStartTimeCanNotBeEqualToTheEndTime, "Warning", "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Breaks are kept in session and persisted as one batch. Each item goes to exactly one
        /// branch, in this order: IsNew rows are inserted, IsDeleted rows are removed, and
        /// everything else is updated. A row that is both new and deleted is not inserted.
        /// </summary>
        protected void SaveScheduleBreaks(ScheduleDto schedule)
        {
            // For an exempt schedule, a non-empty session list triggers removal of all the
            // schedule's stored breaks and the flags are ignored; with an empty list nothing is
            // touched.
            if (schedule.Isento && ScheduleBreaksList.Count > 0)
            {
                TimeTrackLogic.Logic.Database.DeleteScheduleBreakDtoBySchedule(schedule.IdSchedules);
            }
            else if (!schedule.Isento)
            {
                foreach (BreakDto breakItem in ScheduleBreaksList)
                {
                    if (breakItem.IsNew && !breakItem.IsDeleted)
                    {
                        breakItem.IdSchedules = schedule.IdSchedules;
                        TimeTrackLogic.Logic.Database.AddBreakDto(breakItem);
                    }
                    else if (breakItem.IsDeleted)
                    {
                        TimeTrackLogic.Logic.Database.DeleteBreakDto(breakItem.IdBreaks);
                    }
                    else
                    {
                        TimeTrackLogic.Logic.Database.UpdateBreakDto(breakItem);
                    }
                }
            }
        }

        /// <summary>
        /// Department links are synced by set difference: selected nodes missing from the loaded
        /// list are added, and loaded ones no longer selected are deleted. Any exception is logged
        /// and shown as an error; the alert registered first is the one shown, so the caller's
        /// success message does not replace it.
        /// </summary>
        protected void SaveSchedulesDepartments(ScheduleDto schedule)
        {
            try
            {
                // An available-to-all schedule keeps no department links, so any stored ones are
                // deleted and the tree selection is ignored.
                if (schedule.AvailableToAllDepartments)
                {
                    if (ScheduleDepartmentList != null && ScheduleDepartmentList.Count > 0)
                    {
                        TimeTrackLogic.Logic.Database.DeleteScheduleDepartmentDtoBySchedule(schedule.IdSchedules);
                    }
                }
                else
                {
                    List<Guid> selectedValues = SelectionTree.TreeDeps.GetSelectedNodes().Select(node => ((TreeDto)node.DataItem).Id).ToList();
                    // ScheduleDepartmentList holds the links as they were when the page first
                    // loaded or last saved. It is set to an empty list in add mode and filled in
                    // BindDetails and after an edit's save, so this diff starts from that baseline.
                    foreach (Guid value in selectedValues.Except(ScheduleDepartmentList.Select(d => d.IdDepartment)).ToList())
                    {
                        ScheduleDepartmentDto scheduleDepartment = new ScheduleDepartmentDto
                        {
                            IdSchedules = schedule.IdSchedules,
                            IdDepartment = value
                        };

                        TimeTrackLogic.Logic.Database.AddScheduleDepartmentDto(scheduleDepartment);
                    }

                    // ToList materializes the difference before any delete runs.
                    foreach (Guid value in ScheduleDepartmentList.Select(d => d.IdDepartment).Except(selectedValues).ToList())
                    {
                        TimeTrackLogic.Logic.Database.DeleteScheduleDepartmentDtoByScheduleAndDepartment(schedule.IdSchedules, value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported but not rethrown, so the caller still refreshes
                // its caches and tries to show its success alert.
                Shared.Log.Error("", ex);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorUpdatingData, "Error", "");
            }
        }

        protected void ASPxCheckBoxIsentWeek_CheckedChanged(object sender, EventArgs e)
        {
            CheckWeekState();
        }

        protected void ASPxCheckBoxFirstPeriod_CheckedChanged(object sender, EventArgs e)
        {
            CheckFixedState();
        }

        protected void ASPxCheckBoxSecondPeriod_CheckedChanged(object sender, EventArgs e)
        {
            CheckFixedState();
        }

        protected void ASPxCheckBoxMonthIsento_CheckedChanged(object sender, EventArgs e)
        {
            CheckMonthState();
        }

        protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
        {
            // Only the time of day is kept: each hour is moved onto the minimum date, so a picker
            // value of any date at 12:30 becomes the base date at 12:30.
            DateTime dtEntryHour = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["EntryHour"]).TimeOfDay);
            DateTime dtExitHour = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["ExitHour"]).TimeOfDay);
            if (dtEntryHour < dtExitHour)
            {
                dtExitHour = dtExitHour.AddDays(1);
            }
            // A blank break type falls back to Oids.idBreakType, the same value InitNewRow seeds.
            Guid idBreakType = e.NewValues["BreakType"] == null ? Oids.idBreakType : Guid.Parse(e.NewValues["BreakType"].ToString());
            // A supplied Duration keeps only its time of day; otherwise the span is derived from
            // the two hours.
            var span = e.NewValues["Duration"] != null
                ? SharedUtils.GetDateTime(e.NewValues["Duration"]).TimeOfDay
                : dtEntryHour - dtExitHour;
            // One value, StartExitHour, fills all four tolerance fields of the new break; when it
            // is missing they all get the minimum date.
            DateTime dtStartExitHour = e.NewValues["StartExitHour"] != null ? SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["StartExitHour"]).TimeOfDay) : SharedUtils.GetMinimunDate();
            // A missing value counts as true for both flags. InitNewRow seeds ProccessTimeAndMovs
            // with false, so a row added through the form normally arrives with false.
            bool countLunchHour = e.NewValues["CountToRemoveLunchHour"] == null || SharedUtils.GetBool(e.NewValues["CountToRemoveLunchHour"], true);
            bool proccessItem = e.NewValues["ProccessTimeAndMovs"] == null || SharedUtils.GetBool(e.NewValues["ProccessTimeAndMovs"], true);

            BreakDto newBreak = new BreakDto
            {
                BreakType = idBreakType,
                Duration = SharedUtils.GetMinimunDate().Add(span),
                EntryHour = dtEntryHour,
                ExitHour = dtExitHour,
                StartEntryHour = dtStartExitHour,
                StopEntryHour = dtStartExitHour,
                StartExitHour = dtStartExitHour,
                StopExitHour = dtStartExitHour,
                CountToRemoveLunchHour = countLunchHour,
                ProccessTimeAndMovs = proccessItem,
                IsNew = true
            };

            // The break goes only into the session list, flagged IsNew, and is inserted in the
            // database on save.
            ScheduleBreaksList.Add(newBreak);

            // Cancelling stops the grid's own data insert; CancelEdit closes the edit form and the
            // rebind shows the updated session list.
            e.Cancel = true;

            ASPxGridView1.CancelEdit();

            BindGridView();
        }

        protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
        {
            Guid id = (Guid)e.Keys["IdBreaks"];
            // A soft delete: the row gets the IsDeleted flag and disappears from the grid through
            // BindGridView's filter, and the database delete happens on save.
            ScheduleBreaksList.FirstOrDefault(x => x.IdBreaks == id).IsDeleted = true;

            e.Cancel = true;

            BindGridView();
        }

        protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            Guid id = (Guid)e.Keys["IdBreaks"];
            BreakDto breakDto = ScheduleBreaksList.FirstOrDefault(x => x.IdBreaks == id);
            // If the key is not in the session list nothing changes, but the edit form is still
            // closed and the grid rebound.
            if (breakDto != null)
            {
                // Uses the same conversions as RowInserting: times are moved onto the minimum
                // date, blank values take the same defaults, and StartExitHour fills all four
                // tolerance fields.
                DateTime dtEntryHour = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["EntryHour"]).TimeOfDay);
                DateTime dtExitHour = SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["ExitHour"]).TimeOfDay);
                if (dtExitHour.CompareTo(dtEntryHour) > 0)
                {
                    dtExitHour = dtExitHour.AddDays(1);
                }
                Guid idBreakType = e.NewValues["BreakType"] == null ? Oids.idBreakType : Guid.Parse(e.NewValues["BreakType"].ToString());
                var span = e.NewValues["Duration"] != null
                    ? SharedUtils.GetDateTime(e.NewValues["Duration"]).TimeOfDay
                    : dtEntryHour - dtExitHour;

                DateTime dtStartExitHour = e.NewValues["StartExitHour"] != null
                    ? SharedUtils.GetMinimunDate().Add(SharedUtils.GetDateTime(e.NewValues["StartExitHour"]).TimeOfDay)
                    : SharedUtils.GetMinimunDate();

                bool countLunchHour = e.NewValues["CountToRemoveLunchHour"] == null || SharedUtils.GetBool(e.NewValues["CountToRemoveLunchHour"], true);
                bool proccessItem = e.NewValues["ProccessTimeAndMovs"] == null || SharedUtils.GetBool(e.NewValues["ProccessTimeAndMovs"], true);


                // The session object is updated in place; rows without the IsNew or IsDeleted flag
                // go to UpdateBreakDto on save.
                breakDto.BreakType = idBreakType;
                breakDto.Duration = SharedUtils.GetMinimunDate().Add(span);
                breakDto.EntryHour = dtEntryHour;
                breakDto.ExitHour = dtExitHour;
                breakDto.StartEntryHour = dtStartExitHour;
                breakDto.StopEntryHour = dtStartExitHour;
                breakDto.StartExitHour = dtStartExitHour;
                breakDto.StopExitHour = dtStartExitHour;
                breakDto.CountToRemoveLunchHour = countLunchHour;
                breakDto.ProccessTimeAndMovs = proccessItem;
            }

            e.Cancel = true;

            ASPxGridView1.CancelEdit();

            BindGridView();
        }

        protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
        {
            // Marks both hour columns as required through the base page helper, so a row without
            // them never reaches RowInserting or RowUpdating.
            ValidateRequiredFields((ASPxGridView)sender, e, new[] { "ExitHour", "EntryHour" }, "Campo obrigatório");
        }

        protected void ASPxButtonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Works on the grid's selected rows by their IdBreaks key and flags each matching
                // session item as deleted, the same soft delete as RowDeleting.
                List<object> keys = ASPxGridView1.GetSelectedFieldValues("IdBreaks");
                if (keys.Count == 0)
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning", "");
                    return;
                }

                foreach (object key in keys)
                {
                    Guid idToDelete = Guid.Parse(key.ToString());
                    ScheduleBreaksList.FirstOrDefault(x => x.IdBreaks == idToDelete).IsDeleted = true;
                }

                BindGridView();
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user gets no alert and the grid is not rebound.
                Shared.Log.Error("Error delete! ", ex);
            }
        }

        /// <summary>
        /// Seeds a new row with the default break type, minimum-date times and the two flags, so
        /// the insert handler gets non-null values for these fields.
        /// </summary>
        protected void ASPxGridView1_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
        {
            e.NewValues["BreakType"] = Oids.idBreakType;
            e.NewValues["Duration"] = SharedUtils.GetMinimunDate();
            e.NewValues["ExitHour"] = SharedUtils.GetMinimunDate();
            e.NewValues["EntryHour"] = SharedUtils.GetMinimunDate();
            e.NewValues["StartExitHour"] = SharedUtils.GetMinimunDate();
            e.NewValues["CountToRemoveLunchHour"] = true;
            e.NewValues["ProccessTimeAndMovs"] = false;
        }
    }
}
