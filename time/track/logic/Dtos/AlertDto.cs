/*
 * Configures an alert of the type given by IdAlertType. It holds the recipients (employees,
 * superiors, a specific email or SMS number), separate subject and body templates for employees
 * and superiors, and scheduling fields (Date, Time, DaysToRepeat, DayOfMonth, Repeat). Flags
 * narrow when it is sent, for example once a month or only at the scheduled time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Alerts")]
    public class AlertDto
    {
        [Key]
        public Guid IdAlerts { get; set; }
        public int Active { get; set; }
        public bool AssociateWithNewEmployees { get; set; }
        public DateTime Date { get; set; }
        public int DayOfMonth { get; set; }
        public string DaysToRepeat { get; set; }
        public string EmployeesBodyTemplate { get; set; }
        public string EmployeesSubjectTemplate { get; set; }
        public Guid IdAlertType { get; set; }
        public bool MergeEmailsIntoOne { get; set; }
        public string Name { get; set; }
        public bool OneTimePerMonth { get; set; }
        public bool OnlySendIfEmployeeHasFingerPrint { get; set; }
        public bool OnlySendOnScheduledTime { get; set; }
        public string Properties { get; set; }
        public int Repeat { get; set; }
        public bool SendToEmployees { get; set; }
        public bool SendToEmployeesSMS { get; set; }
        public string SendToSpecificEmail { get; set; }
        public string SendToSpecificSMS { get; set; }
        public bool SendToSuperior { get; set; }
        public bool SendToSuperiorSMS { get; set; }
        public string SuperiorBodyTemplate { get; set; }
        public string SuperiorSubjectTemplate { get; set; }
        /// <summary>
        /// Kept as a string, unlike the DateTime Date beside it, so the code that reads it has to
        /// parse it.
        /// </summary>
        public string Time { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
