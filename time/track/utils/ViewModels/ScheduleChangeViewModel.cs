/*
 * Presents one schedule change for the approvals list from three wrapped DTOs: the change itself
 * and the schedules before and after it. Status, Date, CreatedAt, IdEmployee and IdSchedulesChange
 * pass through to ScheduleChange, while the two name properties read ScheduleBefore and
 * ScheduleAfter. The display fields are stored here.
 */
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para listagem de alterações de horário na Caixa de Entrada de Aprovações (versão otimizada)
    /// Contém apenas os campos necessários para o HTML, sem os pesados campos JSON
    /// </summary>
    public class ScheduleChangeViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// None of the three DTOs is initialized, so each must be assigned before the properties
        /// that read it. For example, a null ScheduleBefore makes ScheduleBeforeName throw even
        /// when ScheduleChange is set.
        /// </summary>
        public ScheduleChangeDto ScheduleChange { get; set; }

        public ScheduleDto ScheduleBefore { get; set; }

        public ScheduleDto ScheduleAfter { get; set; }

        public int Status
        {
            get { return ScheduleChange.Status; }
            set { ScheduleChange.Status = value; }
        }

        public string ScheduleBeforeName
        {
            get { return ScheduleBefore.Name; }
            set { ScheduleBefore.Name = value; }
        }

        public string ScheduleAfterName
        {
            get { return ScheduleAfter.Name; }
            set { ScheduleAfter.Name = value; }
        }

        public System.DateTime Date
        {
            get { return ScheduleChange.Date; }
            set { ScheduleChange.Date = value; }
        }

        /// <summary>
        /// CreatedAt is nullable, so it can be null while Date always holds a value.
        /// </summary>
        public System.DateTime? CreatedAt
        {
            get { return ScheduleChange.CreatedAt; }
            set { ScheduleChange.CreatedAt = value; }
        }

        public System.Guid IdEmployee
        {
            get { return ScheduleChange.IdEmployee; }
            set { ScheduleChange.IdEmployee = value; }
        }

        public System.Guid IdSchedulesChange
        {
            get { return ScheduleChange.IdSchedulesChange; }
            set { ScheduleChange.IdSchedulesChange = value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;
    }
}
