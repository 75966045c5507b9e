/*
 * A WorkResume row for one employee and one day. It holds the day's start, end, late, effective,
 * extra and night times as DateTime values, M1 to M10, closing, holiday, vacation and absence
 * flags, and display text and colours. Several durations are stored as a DateTime offset from
 * SharedUtils.GetMinimunDate(). The TimeSpan properties, which are not mapped, turn those offsets
 * back into spans each time they are read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("WorkResume")]
    public class WorkResumeDto
    {
        [Key]
        public Guid IdWorkResume { get; set; }
        public string AbsenceDescription { get; set; }
        public string BackColor { get; set; }
        public bool Closed { get; set; }
        public bool ClosedToEmployees { get; set; }
        public string Compensation { get; set; }
        /// <summary>
        /// Date, Day, Month and Year are separate fields that this class does not keep in step, so
        /// a writer must set all four together.
        /// </summary>
        public DateTime Date { get; set; }
        public int Day { get; set; }
        public DateTime EfectiveWorkHours { get; set; }
        /// <summary>
        /// A manual flag and a separate EfectiveWorkHoursManualValue sit next to EfectiveWorkHours,
        /// so the computed and hand-entered values are stored apart.
        /// </summary>
        public bool EfectiveWorkHoursManual { get; set; }
        public DateTime EfectiveWorkHoursManualValue { get; set; }
        public DateTime EndOfDay { get; set; }
        public bool ExtraHoursAproved { get; set; }
        public bool ExtraHoursManual { get; set; }
        public DateTime ExtraHoursManualValue { get; set; }
        public DateTime ExtraHoursOriginalValue { get; set; }
        public string ExtraHoursToDisplay { get; set; }
        public DateTime FullEfectiveWorkHours { get; set; }
        public string Fundament { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// IsNew is not mapped and only marks the object in memory.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public DateTime LateTime { get; set; }
        public DateTime M1 { get; set; }
        public DateTime M10 { get; set; }
        public DateTime M2 { get; set; }
        public DateTime M3 { get; set; }
        public DateTime M4 { get; set; }
        public DateTime M5 { get; set; }
        public DateTime M6 { get; set; }
        public DateTime M7 { get; set; }
        public DateTime M8 { get; set; }
        public DateTime M9 { get; set; }
        public DateTime MinWorkHours { get; set; }
        public int Month { get; set; }
        public string Observations { get; set; }
        public DateTime StartOfDay { get; set; }
        public string TextColor { get; set; }
        public string ValidationObs { get; set; }
        public int Year { get; set; }
        public bool Isento { get; set; }
        public bool IsHoliday { get; set; }
        public bool IsOnVacancies { get; set; }
        public bool IsOnAbsences { get; set; }
        public bool NotTratedExceptions { get; set; }
        public string AbsenceDescriptionDetails { get; set; }
        public string AbsenceDescriptionCode { get; set; }
        public string AbsenceDescriptionOnlyName { get; set; }
        /// <summary>
        /// These float fields hold hours as plain numbers beside the DateTime forms above, and this
        /// class does not derive one from the other.
        /// </summary>
        public float HoursExpectedWork { get; set; }
        public float HoursEfectiveWork { get; set; }
        public float HoursEfectiveWorkManualValue { get; set; }
        public float HoursLateTime { get; set; }
        public float HoursExtra { get; set; }
        public DateTime NightWork { get; set; }
        /// <summary>
        /// Computed on each read as NightWork minus the base date. For example, a NightWork of the
        /// base date plus 1:30 gives a span of 1 hour 30 minutes.
        /// </summary>
        [NotMapped]
        public TimeSpan NightWorkTimeSpan => NightWork - SharedUtils.GetMinimunDate();
        [NotMapped]
        public TimeSpan EfectiveWorkHoursTimeSpan
        {
            // Subtract gives the same result as the minus above, and a stored value earlier than
            // the base date yields a negative span.
            get { return EfectiveWorkHours.Subtract(SharedUtils.GetMinimunDate()); }
        }
        [NotMapped]
        public TimeSpan FullEfectiveWorkHoursTimeSpan
        {
            get { return FullEfectiveWorkHours.Subtract(SharedUtils.GetMinimunDate()); }
        }
        [NotMapped]
        public TimeSpan MinWorkHoursTimeSpan
        {
            get { return MinWorkHours.Subtract(SharedUtils.GetMinimunDate()); }
        }
        [NotMapped]
        public TimeSpan ExtraHoursToDisplayTimeSpan
        {
            // Parsed anew from the ExtraHoursToDisplay string on every read, so changing that
            // string changes this span.
            get { return SharedUtils.GetTimeSpanFromString(ExtraHoursToDisplay); }
        }
        public DateTime ExtraHours { get; set; }
        public bool Fault { get; set; }
        public int HasExceptions { get; set; }
        public Guid IdSchedules { get; set; }
        public Guid IdWorkInformation { get; set; }
        /// <summary>
        /// Set to the local clock when the object is built; any value assigned later replaces it.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
