/*
 * Maps one row of the Reasons table: a coded reason with display colours, duration limits and many
 * flags and integer settings for how it counts toward hours, absences, vacations, balances and
 * exports. The four colours are stored as HTML colour strings; each has a NotMapped
 * System.Drawing.Color property that converts on every get and set through ColorTranslator.
 * Several settings are ints rather than bools, and their allowed values are not checked here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Reasons")]
    public class ReasonDto
    {
        [Key]
        public Guid IdReasons { get; set; }
        public string Abbreviation { get; set; }
        public bool AbsenceTimeIsAddedToTheEffectiveHoursColumn { get; set; }
        public bool AddAbsencesOnHolidaysIfHaveSchedule { get; set; }
        public int AddToEffectiveHours { get; set; }
        public int AdjustFixedPeriod { get; set; }
        public int AlertsWhenMovements { get; set; }
        public bool AllSuperiorLevels { get; set; }
        public bool AllowEditHours { get; set; }
        public string BackColor { get; set; }
        [NotMapped]
        public System.Drawing.Color BackColorAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(BackColor ?? ""); }
            set { BackColor = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public string BackColorWhenMovements { get; set; }
        [NotMapped]
        public System.Drawing.Color BackColorWhenMovementsAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(BackColorWhenMovements ?? ""); }
            set { BackColorWhenMovements = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public int BackColorYellowExportGerhup { get; set; }
        public int CalendarDays { get; set; }
        public string Code { get; set; }
        public int CountAbsenteeism { get; set; }
        public bool CountAsDayOff { get; set; }
        public int CountAsPresence { get; set; }
        public bool CountBalanceReport { get; set; }
        public bool CountToEffectiveHours { get; set; }
        /// <summary>
        /// CustomApprovalLevels is a free string; its format is not parsed or checked in this
        /// class.
        /// </summary>
        public string CustomApprovalLevels { get; set; }
        public bool DeleteVacationDay { get; set; }
        public string Description { get; set; }
        public int DifferentColorsWhenMovements { get; set; }
        public bool DiscountBalanceReport { get; set; }
        public bool DiscountFromCompensatoryBreak { get; set; }
        public int DiscountFromExpectedHours { get; set; }
        public int DiscountFromPackageHours { get; set; }
        public bool DiscountFromSalary { get; set; }
        public int DiscountFromVacations { get; set; }
        public int DiscountFromVacationsNextYear { get; set; }
        public bool DiscountMealAllowance { get; set; }
        public bool ExportedInDays { get; set; }
        public bool GroupOnExport { get; set; }
        public bool IsExported { get; set; }
        public bool IsUnjustifiedAbsence { get; set; }
        public bool JustifiedAbsences { get; set; }
        public bool MandatoryAddJustificationDocument { get; set; }
        /// <summary>
        /// MaxDuration and MinDuration sit beside separate minute fields; nothing here relates them
        /// or checks that the minimum does not exceed the maximum.
        /// </summary>
        public int MaxDuration { get; set; }
        public int MaxDurationMinutes { get; set; }
        public int MinDuration { get; set; }
        public int MinDurationMinutes { get; set; }
        public string Name { get; set; }
        public int NeedContingent { get; set; }
        public int NumberOfApprovalsRequired { get; set; }
        public int SeparateFixedPeriod { get; set; }
        public int ShowInVacations { get; set; }
        public bool StandardReason { get; set; }
        public string TextColor { get; set; }
        [NotMapped]
        public System.Drawing.Color TextColorAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(TextColor ?? ""); }
            set { TextColor = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public string TextColorWhenMovements { get; set; }
        [NotMapped]
        public System.Drawing.Color TextColorWhenMovementsAsColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml(TextColorWhenMovements ?? ""); }
            set { TextColorWhenMovements = System.Drawing.ColorTranslator.ToHtml(value); }
        }
        public int WorkDays { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
