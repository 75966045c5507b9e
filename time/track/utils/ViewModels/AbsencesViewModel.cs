/*
 * Holds one absence row for the approvals inbox as a flat view over an AbsenceWithReasonDto. The
 * Id, date, approval and comment properties read and write through AbsenceWithReason.Absence, and
 * ReasonName goes through AbsenceWithReason.Reason. Setting them changes the wrapped DTO, and
 * replacing AbsenceWithReason changes what they all return. Name, PhotoUrl, Number, DepartmentName
 * and WhoApproved are kept on this object alone.
 */
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para listagem de ausências na Caixa de Entrada de Aprovações (versão otimizada)
    /// Contém apenas os campos necessários para o HTML, sem os pesados campos JSON
    /// </summary>
    public class AbsencesViewModel : IHasEmployeeDisplayInfo
    {
        public System.Guid IdAbsences
        {
            get { return AbsenceWithReason.Absence.IdAbsences; }
            set { AbsenceWithReason.Absence.IdAbsences = value; }
        }

        /// <summary>
        /// IdEmployee maps to the DTO's IdEmployees field, under a different name.
        /// </summary>
        public System.Guid IdEmployee
        {
            get { return AbsenceWithReason.Absence.IdEmployees; }
            set { AbsenceWithReason.Absence.IdEmployees = value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;

        public bool Approved
        {
            get { return AbsenceWithReason.Absence.Approved; }
            set { AbsenceWithReason.Absence.Approved = value; }
        }

        public bool ApprovedBySuperior
        {
            get { return AbsenceWithReason.Absence.ApprovedBySuperior; }
            set { AbsenceWithReason.Absence.ApprovedBySuperior = value; }
        }

        /// <summary>
        /// Starts as a new AbsenceWithReasonDto. Every delegating property dereferences its Absence
        /// or Reason, so assigning null here makes them throw NullReferenceException.
        /// </summary>
        public AbsenceWithReasonDto AbsenceWithReason { get; set; } = new AbsenceWithReasonDto();

        public System.DateTime StartDate
        {
            get { return AbsenceWithReason.Absence.StartDate; }
            set { AbsenceWithReason.Absence.StartDate = value; }
        }

        public System.DateTime EndDate
        {
            get { return AbsenceWithReason.Absence.EndDate; }
            set { AbsenceWithReason.Absence.EndDate = value; }
        }

        public string ReasonName
        {
            get { return AbsenceWithReason.Reason.Name; }
            set { AbsenceWithReason.Reason.Name = value; }
        }

        public string Comments
        {
            get { return AbsenceWithReason.Absence.Comments; }
            set { AbsenceWithReason.Absence.Comments = value; }
        }

        public string WhoApproved { get; set; } = string.Empty;
    }
}
