using System;

namespace time.track.logic
{
    public partial class ParameterSettings
    {
        public bool RequiredMaterialRequestOptions { get; set; }
        public bool OnlyAppearWarningsCreatedAndSentToEmployee { get; set; }
        public bool EmployeesOnlyEditWarningsCreatedByThem { get; set; }

        public bool ShowEmployeesDepartmentInAllReports { get; set; }
        public string CompanyName { get; set; } = "";
        public int NumberOfDaysToCalcCapacity { get; set; }

        public bool DiscountAbsencesFromExpectedHours { get; set; }
        public bool IgnoreHolidays { get; set; }

        public string PortalPasswordRegex { get; set; } = "";
        public string SmtpServer { get; set; } = "";
        public int SmtpPort { get; set; } = 25;
        public bool SmtpSsl { get; set; }
        public bool SmtpUseCredentials { get; set; }
        public string SmtpLogin { get; set; } = "";
        public string SmtpPassword { get; set; } = "";
        public int SmtpTimeout { get; set; } = 100;
        public string SmtpEmail { get; set; } = "";
        public string SmtpName { get; set; } = "";
        public bool SendEmailsInHtml { get; set; }

        public DateTime ExtraHourNightShift { get; set; }
        public DateTime ExtraHourNightShiftEnd { get; set; }
        public bool RequiredApprovalMovementsOutsideSchedule { get; set; }
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; }
        public bool NeedToBeInZoneForMovimentsBeAccepted { get; set; }
        public string VacationsCode { get; set; }
        public bool RequiredObservationOnMobile { get; set; }
    }
}
