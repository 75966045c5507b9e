/*
 * Holds the system parameters as one plain object, one property per row of the Parameters table,
 * matched to the row's name without regard to case. Parameters.Load builds a fresh instance and
 * overwrites only the properties that a row with a non-null value names. The initializers here are
 * therefore the defaults for any parameter that has no row. Parameters.SaveParameters writes each
 * property back as its type converter's invariant text. Image properties are neither loaded from
 * nor saved to rows.
 */
using System.Drawing;

namespace time.track.logic
{
    /// <summary>
    /// System parameters; each property is one row (name, value) of the Parameters table.
    /// </summary>
    public partial class ParameterSettings
    {
        /// <summary>
        /// Parameters.GetStringLanguage maps 1, 2 and 3 to en-GB, fr-FR and es-ES; 0, the default,
        /// and any other number give pt-PT.
        /// </summary>
        public int Language { get; set; }
        public string GmtTime { get; set; } = "GMT Standard Time";
        public bool UseLocalTime { get; set; }
        public bool IgnoreSecondsOfMovements { get; set; }
        public int TimeBetweenMovs { get; set; }
        /// <summary>
        /// 22 stays in effect until a Parameters row named VacationsDays replaces it on load.
        /// </summary>
        public int VacationsDays { get; set; } = 22;
        public bool AutomaticRecalcData { get; set; }
        public bool PortalUseDemo { get; set; }
        public bool PortalHideExtraHours { get; set; }
        /// <summary>
        /// The portal widget switches default to true. Because booleans go through the invariant
        /// converter, a row holding the text False is what turns one off.
        /// </summary>
        public bool PortalShowWidgetAlerts { get; set; } = true;
        public bool PortalShowWidgetNews { get; set; } = true;
        public bool PortalShowWidgetMoviments { get; set; } = true;
        public bool PortalShowWidgetOccupation { get; set; } = true;
        public bool PortalShowWidgetContingents { get; set; } = true;
        public bool PortalShowWidgetDevices { get; set; } = true;
        public bool PortalShowWidgetMail { get; set; } = true;
        public bool PortalShowWidgetAudit { get; set; } = true;
        public bool PortalShowWidgetComms { get; set; } = true;
        public bool PortalShowWidgetOccupationDevice { get; set; } = true;
        public bool PortalShowWidgetExceptions { get; set; } = true;
        public bool PortalShowWidgetOccupationZones { get; set; } = true;
        public bool PortalShowWidgetMonthResume { get; set; } = true;
        public bool PortalShowWidgetVacations { get; set; } = true;
        public bool PortalShowWidgetWeekSchedule { get; set; } = true;
        public bool PortalShowWidgetPerformance { get; set; } = true;
        public bool PortalShowWidgetBirthdays { get; set; } = true;
        public bool AllDaysInReports { get; set; }
        public bool ShowExpectedHoursInAllReportDays { get; set; }
        public bool ShowAbsencesColor { get; set; }
        public bool ShowRhNumberInsteadNumberOnReports { get; set; }
        public bool OnlyShowToRolesOnlyIsDataDaysWithErrors { get; set; }
        public bool FullEffectiveHours { get; set; }
        /// <summary>
        /// Empty by default; a row whose value is null is skipped on load, so it cannot reset this
        /// to null.
        /// </summary>
        public string DescriptionToAppearInDaysWithoutSchedule { get; set; } = "";
        public string CustomReportHeaderText { get; set; } = "";
        /// <summary>
        /// Report colours are kept as text; the reports copy VacationsBackColor and
        /// VacationsTextColor straight into their cells, so the stored text reaches the view
        /// unchanged.
        /// </summary>
        public string HolidaysBackColor { get; set; } = "White";
        public string HolidaysTextColor { get; set; } = "Black";
        public string VacationsBackColor { get; set; } = "White";
        public string VacationsTextColor { get; set; } = "Black";
        public string WeekendsBackColor { get; set; } = "White";
        public string WeekendsTextColor { get; set; } = "Black";
        /// <summary>
        /// Unlike the colours above, this is a Color: load and save go through its type converter's
        /// invariant string, so the row holds that converter's text form.
        /// </summary>
        public Color DefaultBlankColor { get; set; } = Color.White;
        /// <summary>Company logo, read from the picture row keyed by Oids.DefaultCompanyPhoto (not a parameter row).</summary>
        public Image CompanyLogoImage { get; set; }
        public int MinTimeForExtraHours { get; set; }
        public bool RoundExtraHours { get; set; }
        public bool RoundExtraHoursUp { get; set; }
        /// <summary>
        /// Defaults to 1 rather than 0 when no row sets it.
        /// </summary>
        public int FirstDayOfProcessingExtraHoursUntilAndAfterLimit { get; set; } = 1;
        public bool ExtraHoursOnHolidaysGoesNormal { get; set; }
        public bool ExtraHoursOnSaturdayGoesNormal { get; set; }
        public bool ExtraHoursOnSundayGoesNormal { get; set; }
        public bool TimeBeforeOrAfterScheduleAsDayOff { get; set; }
        public bool NeedMobileTaskManagementMovementsApproval { get; set; }
        public bool ApprovalByLevels { get; set; }
        public bool ApprovalByLevelsAbsences { get; set; }
        public bool ApprovalByLevelsExtraHours { get; set; }
        public bool ApprovalByLevelsMoviments { get; set; }
        public bool ApprovalByLevelsVacations { get; set; }
        public bool RequiredNumberOfApprovals { get; set; }
        public int NumberOfApprovals { get; set; }
        public bool ApprovalAbsencesRequired { get; set; }
        public bool ApprovalDeleteEmployeesRequired { get; set; }
        public bool ApprovalEditEmployeesRequired { get; set; }
        public bool ApprovalExtraHoursRequired { get; set; }
        public bool ApprovalMovimentsRequired { get; set; }
        public bool ApprovalNewEmployeesRequired { get; set; }
        public bool ApprovalVacationsRequired { get; set; }
        public bool ValidateEmployeeA1 { get; set; }
        public bool ValidateEmployeeAptitudeExams { get; set; }
        public bool ValidateEmployeeEnable { get; set; }
        public bool ValidateEmployeeIdentityTicketDate { get; set; }
    }
}
