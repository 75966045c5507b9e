using System;

namespace time.track.logic.Dtos
{
    public class AbsenceWithReasonDto
    {
        public AbsenceDto Absence { get; set; }
        public ReasonDto Reason { get; set; }
        public DateTime StartDate => Absence.StartDate;
        public DateTime EndDate => Absence.EndDate;
        public Guid IdReasons => Absence.Reason;
        public Guid IdAbsences => Absence.IdAbsences;
        public Guid IdEmployee => Absence.IdEmployees;
        public string ReasonName => Reason?.Name;
    }
}
