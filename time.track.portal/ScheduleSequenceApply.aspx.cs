/*
 * Applies a chosen sequential plan to a monthly scale over a date range. Picking a sequence loads
 * its elements into a list held in session. Saving walks the range, gives each qualifying date the
 * schedule of the next element, and writes it into the scale's month records. The list lives in
 * session so postbacks and callbacks can rebind the grid without going back to the database. The
 * first load and the Clear button reset every control and empty the list. Saving checks its inputs
 * in order, stops at the first failure with an error alert, and then reports how many days it set
 * or changed.
 */
using DevExpress.Web;
using SharedUtils = time.track.logic.SharedUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;

public partial class ScheduleSequenceApply : BasePageExtended
{
    #region Properties
    /// <summary>
    /// Kept in session under its own property name. LoadData empties it and selecting a sequence
    /// replaces it whole. ButtonSave_Click reads its Count and Number values without a null check,
    /// so it relies on LoadData having run on the first visit.
    /// </summary>
    public List<SsElementWithScheduleDto> ScheduleSequenceApplyList
    {
        get { return GetSessionValue<List<SsElementWithScheduleDto>>(nameof(ScheduleSequenceApplyList)); }
        set { SetSessionValue(nameof(ScheduleSequenceApplyList), value); }
    }
    #endregion

    /// <summary>
    /// The second argument to ValidateUserAccess is true on cloud installs. Otherwise it follows
    /// the licence's ModuleScales flag, and a missing logic object or licence counts as false.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Validar Acesso
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalApplySequentialScales, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleScales ?? false) : true))
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ApplySequentialScales");

            LoadData();
        }
        else
        {
            // Postbacks and callbacks rebind from the session list so the grid keeps its rows
            // between requests, while the other controls keep their posted values.
            BindGridView();
        }
    }

    private void BindGridView()
    {
        ASPxGridViewSequentialScales.DataSource = ScheduleSequenceApplyList;
        ASPxGridViewSequentialScales.DataBind();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Schedules, time.track.resources.Resources.Localization.Resx.ApplySequentialScales);
        SetActiveMenuItems("ParentSchedules", "ScheduleSequenceApply");

        ConfigureGridResources(ASPxGridViewSequentialScales);

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.ApplySequentialScales;

        LabelSeparatorScheduleSequence.Text = time.track.resources.Resources.Localization.Resx.SequentialPlanSelected;
        ASPxButtonClear.Text = time.track.resources.Resources.Localization.Resx.Clean;
        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ASPxLabelStartDate.Text = time.track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelEndDate.Text = time.track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxLabelScheduleSequence.Text = time.track.resources.Resources.Localization.Resx.SequentialPlan + ":";
        ASPxLabelScale.Text = time.track.resources.Resources.Localization.Resx.MonthlyScale + ":";
        ASPxLabelNumber.Text = time.track.resources.Resources.Localization.Resx.SequenceStartN + ":";
        ASPxCheckBoxSequence.Text = time.track.resources.Resources.Localization.Resx.CyclicSequence;
        ASPxLabelDaysToUse.Text = time.track.resources.Resources.Localization.Resx.DaysOfTheWeekWhereThePlanIsApplied + ":";
    }

    /// <summary>
    /// Resets the form to its defaults: cyclic mode on, no selections, and a range from now to 31
    /// December of the current year. Every weekday and the holiday option are selected, and the
    /// sequence list is emptied so a stale earlier selection can't be applied.
    /// </summary>
    private void LoadData()
    {
        //Combobox Escalas
        ASPxComboBoxScale.SelectedItem = null;
        ASPxCheckBoxSequence.Checked = true;

        //Combobox Sequência planos diários
        ASPxComboBoxScheduleSequence.SelectedItem = null;
        //Combobox Número
        ASPxComboBoxNumber.SelectedItem = null;

        ScheduleSequenceApplyList = new List<SsElementWithScheduleDto>();

        ASPxComboBoxScale.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ProfileEnabledList;
        ASPxComboBoxScale.DataBind();

        ASPxDateEditStartDate.Date = DateTime.Now;
        ASPxDateEditEndDate.Date = new DateTime(DateTime.Now.Year, 12, 31);

        //listBoxDaysToRepeat
        var listBoxDaysToRepeat = GetListBox();

        // The list box sits inside the drop-down's template and is found by ID; if it is missing,
        // the days and the drop-down text are left unchanged.
        if (listBoxDaysToRepeat != null)
        {
            listBoxDaysToRepeat.Items.Clear();
            listBoxDaysToRepeat.DataSource = WeekDayDto.GetDataWithHoliday();
            listBoxDaysToRepeat.DataBind();
            listBoxDaysToRepeat.SelectAll();
            ASPxDropDownEditDaysToRepeat.Text = WeekDayDto.GetDataStringWithHoliday();
        }

        ASPxComboBoxScheduleSequence.DataSource = Database.GetAllScheduleSequenceDto();
        ASPxComboBoxScheduleSequence.DataBind();

        BindGridView();
    }

    private ASPxListBox GetListBox()
    {
        // A null from FindControl casts to null rather than throwing.
        return (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // The start keeps only the date part and the end comes from SharedUtils.GetEndDay; the two
        // are compared before any other check.
        DateTime startDate = ASPxDateEditStartDate.Date.Date;
        DateTime endDate = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

        if (startDate > endDate)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheBeginDateHasToBeHigherThanTheEndDate, alertType: "Error");
            return;
        }

        //A escala mensal não foi seleccionada
        if (ASPxComboBoxScale.SelectedItem == null)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAMonthlyScale, alertType: "Error");
            return;
        }

        //Obter o idProfile(scale) selecionado
        Guid idProfile = SharedUtils.GetGuid(ASPxComboBoxScale.Value);

        //InitialScale
        if (idProfile == Oids.idProfile)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAMonthlyScale, alertType: "Error");
            return;
        }

        // No sequential plan chosen: nothing to apply.
        if (ScheduleSequenceApplyList.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectASequentialPlan, alertType: "Error");
            return;
        }

        //Obter os dias da semana marcados
        List<int> days = GetListBoxSelectedValues<int>(GetListBox());

        //Nenhum dia da semana foi selecionado
        if (days.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneDayAWeekWhereThePlanWillBeApplied, alertType: "Error");
            return;
        }
        // Collects, in ascending order, every date in the range whose weekday is checked. Each
        // date is added at most once, because every match advances startDate and skips to the next
        // pass.
        ArrayList dates = new ArrayList();

        while (startDate <= endDate)
        {
            // When holidays are ignored and the Holiday option is chosen, every holiday date
            // is taken whatever its weekday, and the weekday list is not consulted.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays && TimeTrackLogic.Logic.IsHoliday(startDate.Day, startDate.Month, startDate.Year) == true && days.Contains((int)WeekDayDto.enumWeekDay.Holiday))
            {
                dates.Add(startDate);
                startDate = startDate.AddDays(1);
                continue;
            }

            // Reached for non-holidays, and for holidays when IgnoreHolidays is off or the Holiday
            // option isn't checked; such a holiday then counts by its weekday alone.
            switch (startDate.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Sun))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
                case DayOfWeek.Monday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Mon))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
                case DayOfWeek.Tuesday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Tue))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
                case DayOfWeek.Wednesday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Wed))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
                case DayOfWeek.Thursday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Thu))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
                case DayOfWeek.Friday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Fri))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
                case DayOfWeek.Saturday:
                    if (days.Contains((int)WeekDayDto.enumWeekDay.Sat))
                    {
                        dates.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;
                    }
                    break;
            }
            // An unchecked weekday just advances, so every pass of the loop moves forward exactly
            // one day.
            startDate = startDate.AddDays(1);
        }

        if (dates.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ImpossibleToApplySequenceTheNumberOfAccordingDayOptionsIs0, alertType: "Error");
            return;
        }

        // The starting element number; an empty or unreadable Number box gives 0.
        int scheduleSequenceNumber = SharedUtils.GetInt(ASPxComboBoxNumber.Value, 0);

        // Only a non-cyclic run is bounded. It is refused when the element count minus the start
        // number is below the number of dates: 7 elements from number 1 over 6 dates gives 6,
        // which passes, while 7 dates would be refused.
        if(ASPxCheckBoxSequence.Checked == false && ScheduleSequenceApplyList.Count - scheduleSequenceNumber < dates.Count)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheNumberOfDaysToImplementTheSequenceIsLessThanTheNumberOfDaysAvailableInTheSequencePleaseSelectTheOptionCyclicSequence, alertType: "Error");
            return;
        }

        int inserted = 0;
        // Loaded once for the scale. Rows created below are appended, so later dates in the same
        // month reuse the new month record instead of creating another.
        List<ProfileMonthScheduleDto> profileMonthScheduleDtos = Database.GetProfileMonthScheduleDtoByProfile(idProfile);

        foreach (DateTime day in dates)
        {
            // Uses the element whose Number matches; with no match, such as start number 0, the
            // date gets Oids.idSchedules.
            Guid idSchedule = ScheduleSequenceApplyList.FirstOrDefault(x => x.Number == scheduleSequenceNumber)?.IdSchedule ?? Oids.idSchedules;

            // Advances after each date and wraps past Count back to 1; for example, 3 elements
            // from number 2 give 2, 3, 1, 2 across four dates.
            if (++scheduleSequenceNumber > ScheduleSequenceApplyList.Count) 
                scheduleSequenceNumber = 1;

            ProfileMonthScheduleDto profileMonthSchedule = profileMonthScheduleDtos.FirstOrDefault(x=>x.Year == day.Year && x.Month == day.Month);

            if(profileMonthSchedule == null)
            {
                MonthScheduleDto toSave = new MonthScheduleDto() { Month = day.Month, Year = day.Year };

                int dayOfSchedule = day.Day;
                // The schedule goes into a property named Day plus the day of month, so the 15th
                // writes Day15. If that property is missing or read-only, the day is left unset
                // but the month is still saved.
                PropertyInfo propSchedule = typeof(MonthScheduleDto).GetProperty(string.Format("Day{0}",
                       dayOfSchedule));
                if (propSchedule != null && propSchedule.CanWrite)
                    propSchedule.SetValue(toSave, idSchedule);

                // The month record is added before the link row is built, because the link copies
                // toSave.IdMonthSchedules as it stands after this call.
                Database.AddMonthScheduleDto(toSave);
                ProfileMonthScheduleDto toSaveP = new ProfileMonthScheduleDto()
                {
                    IdProfile = idProfile,
                    Month = day.Month,
                    Year = day.Year,
                    IdMonthSchedules = toSave.IdMonthSchedules
                };

                Database.AddProfileMonthScheduleDto(toSaveP);
                profileMonthScheduleDtos.Add(toSaveP);

                // A new month counts once, for its first date; later dates in that month go
                // through the update branch.
                inserted++;
            }
            else
            {
                // Re-read for every date, so each day's change is saved separately; a link whose
                // month record isn't found is skipped silently.
                MonthScheduleDto monthScheduleDto = Database.GetMonthScheduleDto(profileMonthSchedule.IdMonthSchedules);

                if (monthScheduleDto != null)
                {
                    int dayOfSchedule = day.Day;
                    PropertyInfo propSchedule = typeof(MonthScheduleDto).GetProperty(string.Format("Day{0}",
                           dayOfSchedule));

                    if (propSchedule != null)
                    {
                        if (propSchedule.CanWrite)
                        {
                            object currentSchedule = propSchedule.GetValue(monthScheduleDto);

                            // Writes and counts only when the day is empty or holds a different
                            // schedule, so applying the same sequence again reports 0.
                            if (currentSchedule == null || !currentSchedule.Equals(idSchedule))
                            {
                                propSchedule.SetValue(monthScheduleDto, idSchedule);
                                Database.UpdateMonthScheduleDto(monthScheduleDto);

                                inserted++;
                            }
                        }
                    }
                }
            }
        }

        // The count mixes newly created months and changed days.
        ShowAlertBox($"{time.track.resources.Resources.Localization.Resx.WereUpdated} {inserted} {time.track.resources.Resources.Localization.Resx.MonthlyDaysScaleSet}", alertType: "Success");
    }

    protected void ASPxButtonClear_Click(object sender, EventArgs e)
    {
        // Reloads every default and empties the session list, as on a first visit but without the
        // audit entry.
        LoadData();
    }

    protected void ASPxComboBoxScheduleSequence_SelectedIndexChanged(object sender, EventArgs e)
    {
        Guid selectedScheduleSequence = SharedUtils.GetGuid(ASPxComboBoxScheduleSequence.Value);

        // A blank selection gives Guid.Empty, and the previous list and Number choices stay in
        // place.
        if (selectedScheduleSequence != Guid.Empty)
        {
            ScheduleSequenceApplyList = Database.GetSsElementWithScheduleDtoByScheduleSequence(selectedScheduleSequence);

            ASPxComboBoxNumber.DataSource = ScheduleSequenceApplyList;
            ASPxComboBoxNumber.DataBind();
            // Selects the first element as the default start number. The grid is rebound because
            // the session list has just been replaced.
            ASPxComboBoxNumber.SelectedIndex = 0;

            BindGridView();
        }
    }
}
