using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para listagem de horários de IA na Caixa de Entrada de Aprovações
    /// Versão otimizada - carrega apenas campos necessários para exibição
    /// </summary>
    public class AiScheduleListViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// AiSchedule has no default value. Id, IdEmployee, IdSchedule, Date and IsManual throw
        /// until it is assigned.
        /// </summary>
        public AiScheduleDto AiSchedule { get; set; }

        // Propriedades adicionais enriquecidas em tempo de execução
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public int Number { get; set; }
        public string DepartmentName { get; set; } = string.Empty;

        // Propriedades que delegam para AiSchedule
        public Guid Id
        {
            get { return AiSchedule.Id; }
            set { AiSchedule.Id = value; }
        }
        public Guid IdEmployee
        {
            get { return AiSchedule.IdEmployee; }
            set { AiSchedule.IdEmployee = value; }
        }
        public Guid IdSchedule
        {
            get { return AiSchedule.IdSchedule; }
            set { AiSchedule.IdSchedule = value; }
        }
        public DateTime Date
        {
            get { return AiSchedule.Date; }
            set { AiSchedule.Date = value; }
        }
        public bool IsManual
        {
            get { return AiSchedule.IsManual; }
            set { AiSchedule.IsManual = value; }
        }
    }
}
