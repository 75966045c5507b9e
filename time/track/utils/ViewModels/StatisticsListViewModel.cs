using System;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para listagem de informações estatísticas sobre assiduidade na Caixa de Entrada de Aprovações
    /// Versão otimizada - carrega apenas campos necessários para exibição
    /// </summary>
    public class StatisticsListViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// A display row that holds only the employee's identity and department.
        /// </summary>
        public Guid IdEmployee { get; set; }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;
    }
}
