/*
 * Carries one alert email together with its employee display fields. Every property is an
 * independent auto-property, its string fields start empty, and no logic links them.
 */
using System;

namespace time.track.utils.ViewModels
{
    public class AlertEmailViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// IdEmployee is stored here directly, not read from a wrapped DTO.
        /// </summary>
        public Guid IdEmployee { get; set; }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;

        public Guid IdAlertsEmail { get; set; }

        public Guid IdEmployeesAlerts { get; set; }

        public Guid IdAlerts { get; set; }

        public DateTime DateSend { get; set; }

        public string EmailsToSend { get; set; } = string.Empty;

        public string SubjecToSend { get; set; } = string.Empty;

        public string BodyToSend { get; set; } = string.Empty;

        public string AttachPath { get; set; } = string.Empty;
    }
}
