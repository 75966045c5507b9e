using System;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para listagem de resumos de aprovação de férias na Caixa de Entrada de Aprovações
    /// Versão otimizada - carrega apenas campos necessários para exibição
    /// </summary>
    public class VacationApprovalSummaryViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// A plain data holder with no logic. The totals are filled in by whoever builds the
        /// summary and are not calculated or checked against each other here.
        /// </summary>
        public Guid IdEmployee { get; set; }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// Total de dias de férias no ano (apenas dias do ano atual, sem dias anteriores)
        /// </summary>
        public float TotalVacationDays { get; set; }

        /// <summary>
        /// Dias de férias aprovados (todos os níveis de aprovação, apenas dias do ano atual)
        /// </summary>
        public float ApprovedVacationDays { get; set; }

        /// <summary>
        /// Dias de férias pendentes aprovação (que este nível do aprovador ainda não aprovou)
        /// </summary>
        public float PendingVacationDays { get; set; }

        /// <summary>
        /// Indica se todas as férias do colaborador já foram aprovadas
        /// </summary>
        public bool IsFullyApproved { get; set; }
    }
}
