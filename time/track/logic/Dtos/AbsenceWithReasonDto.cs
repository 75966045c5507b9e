/*
 * Pairs an absence with its reason row and the employee's display data. The date, id and employee
 * properties read and write through to the wrapped absence.
 */
using System;
using time.track.utils.ViewModels;

namespace time.track.logic.Dtos
{
    public class AbsenceWithReasonDto : IHasEmployeeDisplayInfo
    {
        public AbsenceDto Absence { get; set; }
        public ReasonDto Reason { get; set; }
        public DateTime StartDate => Absence.StartDate;
        public DateTime EndDate => Absence.EndDate;
        public Guid IdReasons => Absence.Reason;
        public Guid IdAbsences => Absence.IdAbsences;
        /// <summary>
        /// Setting IdEmployee changes Absence.IdEmployees; every pass-through property throws when
        /// Absence is null.
        /// </summary>
        public Guid IdEmployee { get => Absence.IdEmployees; set => Absence.IdEmployees = value; }
        public string Name { get; set; }
        public string PhotoUrl { get; set; }
        public int Number { get; set; }
        public string DepartmentName { get; set; }
        /// <summary>
        /// Null when no reason row is attached.
        /// </summary>
        public string ReasonName => Reason?.Name;
    }
}
