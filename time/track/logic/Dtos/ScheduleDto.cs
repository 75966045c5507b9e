/*
 * Maps the Schedules table: a coded, named schedule with colours, entry and exit hours and their
 * windows, two fixed periods, day boundaries, minimum work hours and Isento settings. Most hour
 * and duration fields are typed DateTime, and MinWeekWorkHours also has a TimeSpan twin.
 * BreaksList and the two Color properties are NotMapped and exist only on the object; the colours
 * are stored as HTML strings and converted by ColorTranslator on each access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Schedules")]
    public class ScheduleDto
    {
        [Key]
        public Guid IdSchedules { get; set; }
        public string Abbreviation { get; set; }
        public bool AvailableToAllDepartments { get; set; }
        public string BackColor { get; set; }
        [NotMapped]
        public System.Drawing.Color BackColorAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(BackColor ?? ""); }
            set { BackColor = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        /// <summary>
        /// BreaksList has no initializer and starts null, so code must check it before enumerating.
        /// </summary>
        [NotMapped]
        public List<BreakDto> BreaksList { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Color is a plain string kept apart from BackColor and TextColor, with no Color-typed
        /// wrapper.
        /// </summary>
        public string Color { get; set; }
        public bool CountAsNightHours { get; set; }
        /// <summary>
        /// These DateTime fields are non-nullable, so any that are never set hold
        /// DateTime.MinValue.
        /// </summary>
        public DateTime Date { get; set; }
        public bool EmployeeHasSchedule { get; set; }
        public bool Enabled { get; set; }
        public DateTime EndOfDay { get; set; }
        public DateTime EntryHour { get; set; }
        /// <summary>
        /// EntryHour and EntryHourDate are set independently, as are ExitHour and ExitHourDate;
        /// nothing here derives one from the other.
        /// </summary>
        public DateTime EntryHourDate { get; set; }
        public DateTime ExitHour { get; set; }
        public DateTime ExitHourDate { get; set; }
        /// <summary>
        /// Fixed1 and Fixed2 are flags beside the FixedStart and FixedStop pairs; nothing here
        /// checks that each start precedes its stop.
        /// </summary>
        public bool Fixed1 { get; set; }
        public bool Fixed2 { get; set; }
        public DateTime FixedStart1 { get; set; }
        public DateTime FixedStart2 { get; set; }
        public DateTime FixedStop1 { get; set; }
        public DateTime FixedStop2 { get; set; }
        public DateTime HourToChangeDay { get; set; }
        public bool IgnoreBreakHours { get; set; }
        public bool Isento { get; set; }
        public DateTime IsentoBreakTime { get; set; }
        public DateTime MinMonthWorkHours { get; set; }
        public DateTime MinWeekWorkHours { get; set; }
        /// <summary>
        /// MinWeekWorkHoursTimeSpan is stored apart from MinWeekWorkHours, and nothing keeps the
        /// two equal.
        /// </summary>
        public TimeSpan MinWeekWorkHoursTimeSpan { get; set; }
        public DateTime MinWorkHours { get; set; }
        public bool MonthIsento { get; set; }
        public string Name { get; set; }
        public DateTime NotDiscountBreakIfWorkLessThan { get; set; }
        public DateTime StartEntryHour { get; set; }
        public DateTime StartEntryHourDate { get; set; }
        public DateTime StartExitHour { get; set; }
        /// <summary>
        /// StartOfDay, EndOfDay and HourToChangeDay are separate values with no ordering check in
        /// this class.
        /// </summary>
        public DateTime StartOfDay { get; set; }
        public bool StartPreviousDay { get; set; }
        public DateTime StopEntryHour { get; set; }
        public DateTime StopExitHour { get; set; }
        public DateTime StopExitHourDate { get; set; }
        public string TextColor { get; set; }
        [NotMapped]
        public System.Drawing.Color TextColorAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(TextColor ?? ""); }
            set { TextColor = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public DateTime ToleranceMonthIsento { get; set; }
        public DateTime ToleranceWeekIsento { get; set; }
        public bool WeekSchedule { get; set; }
        public bool WeeklyComplementaryBreak { get; set; }
        public bool WeeklyRequiredBreak { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
