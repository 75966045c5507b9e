/*
 * Holds the settings as plain properties: SMTP mail, company details, portal approval switches,
 * hour package and extra hours rules, tolerances, rounding and display colors. Apart from the logo
 * bitmap, every member here is an auto-property with a public getter and setter, so whatever fills
 * the class sets each value on its own. None of these members checks a range or ties one value to
 * another. With Newtonsoft.Json's default handling every property here is serialized except the
 * logo bitmap marked JsonIgnore, which is computed from CompanyLogoImage and becomes null when
 * that is null or is not a Bitmap.
 */
using System;
using System.Drawing;
using Newtonsoft.Json;

namespace time.track.logic
{
    public partial class ParameterSettings
    {
        /// <summary>
        /// These flags start false, like every bool in this class that has no initializer.
        /// </summary>
        public bool RequiredMaterialRequestOptions { get; set; }
        public bool OnlyAppearWarningsCreatedAndSentToEmployee { get; set; }
        public bool EmployeesOnlyEditWarningsCreatedByThem { get; set; }

        public bool ShowEmployeesDepartmentInAllReports { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so code can trim or concatenate it before
        /// any value is loaded.
        /// </summary>
        public string CompanyName { get; set; } = "";
        /// <summary>
        /// An int with no initializer, so it is 0 until it is set; nothing here rejects a negative
        /// count.
        /// </summary>
        public int NumberOfDaysToCalcCapacity { get; set; }

        public bool DiscountAbsencesFromExpectedHours { get; set; }
        public bool IgnoreHolidays { get; set; }

        /// <summary>
        /// Starts empty rather than null, in the same way as the SMTP strings below.
        /// </summary>
        public string PortalPasswordRegex { get; set; } = "";
        public string SmtpServer { get; set; } = "";
        /// <summary>
        /// Defaults to 25, the standard SMTP port, while SmtpSsl starts false.
        /// </summary>
        public int SmtpPort { get; set; } = 25;
        public bool SmtpSsl { get; set; }
        /// <summary>
        /// Starts false, and SmtpLogin and SmtpPassword start empty, so a fresh instance carries no
        /// credentials.
        /// </summary>
        public bool SmtpUseCredentials { get; set; }
        public string SmtpLogin { get; set; } = "";
        public string SmtpPassword { get; set; } = "";
        /// <summary>
        /// Starts at 100 instead of 0; the unit is not stated in this class.
        /// </summary>
        public int SmtpTimeout { get; set; } = 100;
        public string SmtpEmail { get; set; } = "";
        public string SmtpName { get; set; } = "";
        public bool SendEmailsInHtml { get; set; }

        /// <summary>
        /// These night shift bounds are DateTime values, DateTime.MinValue when never assigned.
        /// Nothing here checks that the end comes after the start.
        /// </summary>
        public DateTime ExtraHourNightShift { get; set; }
        public DateTime ExtraHourNightShiftEnd { get; set; }
        public bool RequiredApprovalMovementsOutsideSchedule { get; set; }
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; }
        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; }
        /// <summary>
        /// Unlike most strings in this class, this one has no initializer, so it is null, not
        /// empty, until a value is set.
        /// </summary>
        public string VacationsCode { get; set; }
        public bool RequiredObservationOnMobile { get; set; }

        /// <summary>The company logo as a bitmap, for saving it to a file (not a parameter row).</summary>
        [JsonIgnore]
        public Bitmap CompanyLogoBitmap => CompanyLogoImage as Bitmap;
        /// <summary>
        /// From here on, the properties are listed by name in ordinal order, with uppercase before
        /// lowercase. A new property placed by that order is easy to find.
        /// </summary>
        public bool AbsenceInNotApprove { get; set; }
        public bool AbsenceInNotFullWork { get; set; }
        public bool AccessTimeMovimentWithWorkCode { get; set; }
        public bool AddAbsenceIfBreakLongerThanDuration { get; set; }
        public bool AddAbsenceIfNoBreakMovements { get; set; }
        public bool AddAbsencesAndExtraHoursInExemptSchedules { get; set; }
        public bool AddMonthlyAbsence { get; set; }
        public bool AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours { get; set; }
        public bool AllowAccessOnAbsences { get; set; }
        public bool AllowAccessOnHolidays { get; set; }
        public bool AllowAccessOnVacations { get; set; }
        public bool AllowCanteenMode { get; set; }
        public bool AllowEmployeesChangeBackVacations { get; set; }
        public bool AllowMultiSelect { get; set; }
        public bool AllowMultipleTasksSimultaneously { get; set; }
        public bool AllowSelectAllEmployeesInMobileMultipleMovements { get; set; }
        public bool AllowTaskMode { get; set; }
        public bool AllowToSendWarningsToAll { get; set; }
        public bool AlwaysDiscountLateTime { get; set; }
        public bool AntiPassback { get; set; }
        public bool AntiPassbackEmployees { get; set; }
        public bool AntiPassbackReset { get; set; }
        /// <summary>
        /// Unset, this is DateTime.MinValue, like the other DateTime settings.
        /// </summary>
        public DateTime AntiPassbackTime { get; set; }
        public bool ApprovalLevelUp { get; set; }
        public bool ApprovalOlderVacationsRequired { get; set; }
        /// <summary>
        /// The defaults Red and Black are names of System.Drawing.Color properties, the same names
        /// that Logic.LoadDetails puts in ColorsList.
        /// </summary>
        public string ApprovalsBackColor { get; set; } = "Red";
        public string ApprovalsTextColor { get; set; } = "Black";
        public bool AutomaticAnalyseMovs { get; set; }
        public bool AutomaticApproveSystemFaults { get; set; }
        public bool AutomaticCloseTask { get; set; }
        public bool AutomaticMovements { get; set; }
        public bool AutomaticMovementsInBackGround { get; set; }
        public bool AutomaticOutOnDayEnd { get; set; }
        public bool AutomaticStartAssiduity { get; set; }
        public bool AutomaticTaskMovements { get; set; }
        /// <summary>
        /// A day count that is 0 until set; nothing here gives 0 or negative values a special
        /// meaning.
        /// </summary>
        public int AutomaticallyApproveTaskManagementMovementsAfterXDays { get; set; }
        public bool BreakCountToLateTime { get; set; }
        public bool CheckMovsOnInit { get; set; }
        /// <summary>
        /// The company details all start as empty strings, in the same way as CompanyName.
        /// </summary>
        public string CompanyAddress { get; set; } = "";
        public string CompanyCity { get; set; } = "";
        public string CompanyCountry { get; set; } = "";
        public string CompanyEmail { get; set; } = "";
        public string CompanyFax { get; set; } = "";
        public string CompanyLogo { get; set; } = "";
        public string CompanyNIF { get; set; } = "";
        public string CompanyPhone { get; set; } = "";
        public string CompanyZipCode { get; set; } = "";
        public bool CompensatoryBreakCalculatedThroughRestHoursBetweenShifts { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue, which compares as earlier than any other DateTime.
        /// </summary>
        public DateTime DateOfNextProofOfLife { get; set; }
        public string DefaultDomainName { get; set; } = "";
        public string DefaultSchedule { get; set; } = "";
        public bool DefaultShowPopupsVacations { get; set; }
        public string DefaultVisitorGroups { get; set; } = "";
        public bool DiscountOneHourDinnerAfter20h { get; set; }
        public bool DiscountVacationsIfWork { get; set; }
        public DateTime DoNotCountExtraHoursBefore { get; set; }
        public bool DoNotDiscountInSameSchedule { get; set; }
        public bool DontAllowCancelApprovedVacations { get; set; }
        /// <summary>
        /// These start as the same pair, Red and Black, as the approval colors.
        /// </summary>
        public string ExceptionsBackColor { get; set; } = "Red";
        public string ExceptionsTextColor { get; set; } = "Black";
        public bool ExtraHoursDiscountTolerancePeriod { get; set; }
        public bool ExtraHoursSundayFullTime { get; set; }
        public bool FaultInCaseOfLateEntryOrEarlyExit { get; set; }
        public bool FaultInCaseOfLateEntryOrEarlyExitBreaks { get; set; }
        public bool FaultInCaseOfMissingFixedSchedule { get; set; }
        public bool HiddeExtraHoursOnDayWithSchedule { get; set; }
        public bool HolidayAsNormalDayIfEmployeeHasSchedule { get; set; }
        public string HourPackageDayToUse { get; set; } = "";
        public string HourPackageDayToUseNegative { get; set; } = "";
        /// <summary>
        /// This is a string, while the similarly named
        /// HourPackageNumberOfMinutesToAccumulateForEachExtraHours further down is an int. They are
        /// separate properties and are not kept in step.
        /// </summary>
        public string HourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours { get; set; } = "";
        public bool HourPackageDifferentValueSunday { get; set; }
        /// <summary>
        /// The first, second and third hour percentages, like the other percentages, are plain ints
        /// with no range check, and 0 when unset.
        /// </summary>
        public int HourPackageFirstHourPercentage { get; set; }
        public int HourPackageFirstToExtraHours { get; set; }
        public int HourPackageFirstToPackageHours { get; set; }
        public bool HourPackageFixedValueSunday { get; set; }
        public int HourPackageFixedValueSundayMinutes { get; set; }
        public bool HourPackageFullDayHoliday { get; set; }
        public bool HourPackageFullDaySunday { get; set; }
        public bool HourPackageHalfDaySunday { get; set; }
        public int HourPackageHolidayFixedValue { get; set; }
        public int HourPackageHolidayMinTimeToUseFixedValue { get; set; }
        public int HourPackageHolidayPercentage { get; set; }
        /// <summary>
        /// Each maximum has its own property for negative values. Nothing here keeps a maximum
        /// above its minimum, such as HourPackageMaxDayMinutes above HourPackageMinDayMinutes.
        /// </summary>
        public int HourPackageMaxDayMinutes { get; set; }
        public int HourPackageMaxDayMinutesNegative { get; set; }
        public int HourPackageMaxMonthMinutes { get; set; }
        public int HourPackageMaxMonthMinutesNegative { get; set; }
        public int HourPackageMaxMonthPass { get; set; }
        public int HourPackageMaxQuarterPass { get; set; }
        public int HourPackageMinDayMinutes { get; set; }
        public bool HourPackageNeedEmployeeJustification { get; set; }
        public bool HourPackageNotCountNightWork { get; set; }
        public int HourPackageNumberOfMinutesToAccumulateForEachExtraHours { get; set; }
        public bool HourPackageOnlyUnroundedTimeOfExtraHoursCounts { get; set; }
        public bool HourPackagePermitDiscountEffectiveWorkLessThanExpectedWork { get; set; }
        public bool HourPackagePermitDiscountFullDayOfAbsence { get; set; }
        /// <summary>
        /// The four rounding flags are independent bools, so more than one can be true at the same
        /// time.
        /// </summary>
        public bool HourPackageRoundHigher { get; set; }
        public bool HourPackageRoundLower { get; set; }
        public bool HourPackageRoundUp { get; set; }
        public bool HourPackageRoundValues { get; set; }
        /// <summary>
        /// Starts at 15, unlike RoundEffectiveWorkTime and RoundTaskWorkTime, which start at 0.
        /// </summary>
        public int HourPackageRoundValuesBlock { get; set; } = 15;
        public int HourPackageSaturdayPercentage { get; set; }
        public int HourPackageSecondHourPercentage { get; set; }
        public bool HourPackageShowExtraHours { get; set; }
        public int HourPackageSundayPercentage { get; set; }
        public int HourPackageThirdHourPercentage { get; set; }
        public bool HourPackageUseAutomaticallyAbsences { get; set; }
        public bool HourPackageUseAutomaticallyDelays { get; set; }
        public bool HoursOnSaturdayCountDouble { get; set; }
        public bool HoursPackageAutomaticallyApproved { get; set; }
        public bool HoursPackageNegativeValues { get; set; }
        public int HoursPackagePercent { get; set; }
        public int IgnoreAllMovimentsBetweenSeconds { get; set; }
        public bool IgnoreCoordinates { get; set; }
        public bool IgnoreExtraHours { get; set; }
        public bool IgnoreMovimentsDateGreaterThanToday { get; set; }
        /// <summary>
        /// Starts empty, with ServerPort left at 0.
        /// </summary>
        public string IpServer { get; set; } = "";
        public int LimitDepartmentVacations { get; set; }
        public bool LoginAD { get; set; }
        public bool MachinesSelectedInSectorsMovements { get; set; }
        public int MaxAbsencesWorkDays { get; set; }
        public int MaxExtraHoursMonth { get; set; }
        public int MaxExtraHoursNotWorkDays { get; set; }
        public int MaxExtraHoursWeek { get; set; }
        public int MaxExtraHoursWorkDays { get; set; }
        public int MaxExtraHoursYear { get; set; }
        public int MaxIntervalVisitors { get; set; }
        public int MaxLateMonth { get; set; }
        public int MinExtraHoursWorkDays { get; set; }
        public int MinIntervalVisitors { get; set; }
        public int MinWorkTimeOnDayWithoutScheduleToRemoveTime { get; set; }
        public int MinimumDistanceCheckAutomaticMovements { get; set; }
        public int MinimumTimeCheckAutomaticMovements { get; set; }
        public int MinimumWokTimeOnDayOffToCountMeal { get; set; }
        public int MinimumWokTimeToCountMeal { get; set; }
        public bool MovementsInBreakToleranceCountToWork { get; set; }
        public bool MovementsInToleranceCountToWork { get; set; }
        public int MovimentsDashBoardNumberDays { get; set; }
        public bool MovimentsDashboardShowOnlyLastMov { get; set; }
        /// <summary>
        /// The two-factor flags are separate: Send2FAByEmail and Send2FABySMS can both be true, and
        /// NumberMinutes2FA starts at 0.
        /// </summary>
        public bool Need2FA { get; set; }
        public bool NeedApprovedBySuperior { get; set; }
        public bool NeedTaskManagementSectorsMovementsApproval { get; set; }
        public int NumberDaysRaiseApprovalLevel { get; set; }
        public int NumberDaysToJustifyAbsences { get; set; }
        public int NumberMinutes2FA { get; set; }
        public int NumberOfDaysToChangePeriod { get; set; }
        public int NumberOfMonthsToKeepInEticadataTasksIntegration { get; set; }
        public bool OpenButtonsVisible { get; set; }
        /// <summary>
        /// Each portal field has its own automatic approval flag, and all of them start false.
        /// </summary>
        public bool PortalAcademicDegreeAutomaticApprove { get; set; }
        public bool PortalAddressAutomaticApprove { get; set; }
        public bool PortalCityAutomaticApprove { get; set; }
        public bool PortalDateBirthAutomaticApprove { get; set; }
        public bool PortalDependenceNumberAutomaticApprove { get; set; }
        public bool PortalEmergencyName1AutomaticApprove { get; set; }
        public bool PortalEmergencyName2AutomaticApprove { get; set; }
        public bool PortalEmergencyPhone1AutomaticApprove { get; set; }
        public bool PortalEmergencyPhone2AutomaticApprove { get; set; }
        public bool PortalFiscalNumberAutomaticApprove { get; set; }
        public bool PortalGenderAutomaticApprove { get; set; }
        public bool PortalHalfDayVacations { get; set; }
        public bool PortalIdentityTicketAutomaticApprove { get; set; }
        public bool PortalIdentityTicketCityAutomaticApprove { get; set; }
        public bool PortalIdentityTicketDateAutomaticApprove { get; set; }
        public bool PortalMaritalStatusAutomaticApprove { get; set; }
        public bool PortalNationalityAutomaticApprove { get; set; }
        public bool PortalNibAutomaticApprove { get; set; }
        public bool PortalNumberOfChildsAutomaticApprove { get; set; }
        public bool PortalOnlyViewPersonalData { get; set; }
        public bool PortalPassportNumberAutomaticApprove { get; set; }
        public bool PortalPersonalEmailAutomaticApprove { get; set; }
        public bool PortalPersonalHousePhoneAutomaticApprove { get; set; }
        public bool PortalPersonalMobilePhoneAutomaticApprove { get; set; }
        public bool PortalPostalCodeAutomaticApprove { get; set; }
        public bool PortalShow3NamesBirthday { get; set; }
        public bool PortalShowBirthdays { get; set; }
        public bool PortalShowInfoHumanResources { get; set; }
        public bool PortalSocialSecurityAutomaticApprove { get; set; }
        public bool PortalUnmarkVacations { get; set; }
        public bool RemoveToleranceTimeFromExtraHours { get; set; }
        /// <summary>
        /// Each rounding switch has its own time property, which is 0 until set.
        /// </summary>
        public bool RoundEffectiveWork { get; set; }
        public int RoundEffectiveWorkTime { get; set; }
        public bool RoundEffectiveWorkUp { get; set; }
        public bool RoundParamExtraHours { get; set; }
        public bool RoundTaskWork { get; set; }
        public int RoundTaskWorkTime { get; set; }
        public bool RoundTaskWorkUp { get; set; }
        public bool Send2FAByEmail { get; set; }
        public bool Send2FABySMS { get; set; }
        public bool SendToCloud { get; set; }
        public int ServerPort { get; set; }
        public bool ShowActiveDirectoryLoginPage { get; set; }
        public bool ShowBirthdayInformation { get; set; }
        public bool ShowBlankSpacesInOddMovements { get; set; }
        public bool ShowDetailedInformationInOutMobileMovements { get; set; }
        public bool ShowEmployeeNameOnWarningsOfDashboard { get; set; }
        public bool ShowNameInDashboardEmployees { get; set; }
        public bool SmtpRelay { get; set; }
        public int StartDayOfPeriod { get; set; }
        public int TimeBetweenAccessMovs { get; set; }
        public int TimeIgnoreTaskMovs { get; set; }
        public int TimeInSecondsToRefreshCountPeopleDashboard { get; set; }
        public bool TimeMovementsClassifiedWithWorkCode { get; set; }
        public int TimeToAllowVisitorAccessMovements { get; set; }
        public int TimeToCheckOnStart { get; set; }
        public int TimeToRemoveOnDayWithoutSchedule { get; set; }
        public bool ToleranceCountToEarlyExit { get; set; }
        public bool ToleranceCountToLateEntry { get; set; }
        /// <summary>
        /// The entry and exit tolerances are DateTime values, while ToleranceNightWork is an int.
        /// </summary>
        public DateTime ToleranceEntry { get; set; }
        public int ToleranceNightWork { get; set; }
        public DateTime ToleranceOut { get; set; }
        public bool ToleranceTimeDoesNotCountToEffectiveHours { get; set; }
        public bool TypologyExtraHoursOnlyOnDaysWithoutSchedule { get; set; }
        public bool UseHourPackage { get; set; }
        public bool UseMonitor { get; set; }
        public bool UseScheduleTimeIfMovementsInTolerancePeriod { get; set; }
        public bool VacationsAlertsWhenMovements { get; set; }
        /// <summary>
        /// The vacations colors default to White for the background and Yellow for the text, both
        /// of them System.Drawing.Color names.
        /// </summary>
        public string VacationsBackColorWhenMovements { get; set; } = "White";
        public bool VacationsDifferentColorsWhenMovements { get; set; }
        public string VacationsTextColorWhenMovements { get; set; } = "Yellow";
        public bool VacationsWithoutSchedule { get; set; }
        public int ValueToDiscountFromExtraHours { get; set; }
        /// <summary>
        /// Starts false, like every bool flag in this class.
        /// </summary>
        public bool WorkHoursOnlyInScheduleTime { get; set; }
    }
}
