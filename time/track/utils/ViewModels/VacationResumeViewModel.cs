using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para listagem de resumos de férias na Caixa de Entrada de Aprovações (versão otimizada)
    /// Contém apenas os campos necessários para o HTML, sem os pesados campos JSON
    /// </summary>
    public class VacationResumeViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// The ids, Year and the older-days fields all read and write through VacationResume.
        /// </summary>
        public System.Guid IdVacationsResume
        {
            get { return VacationResume.IdVacationsResume; }
            set { VacationResume.IdVacationsResume = value; }
        }

        public System.Guid IdEmployee
        {
            get { return VacationResume.IdEmployee; }
            set { VacationResume.IdEmployee = value; }
        }

        /// <summary>
        /// Starts out as a new object so the delegating properties work before data is loaded.
        /// Setting it to null makes them throw.
        /// </summary>
        public VacationResumeDto VacationResume { get; set; } = new VacationResumeDto();

        public string Name { get; set; } = string.Empty;

        public string DepartmentName { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Year
        {
            get { return VacationResume.Year; }
            set { VacationResume.Year = value; }
        }

        public int Number { get; set; }

        /// <summary>
        /// A float, so the older vacation days can hold fractional values.
        /// </summary>
        public float Older
        {
            get { return VacationResume.Older; }
            set { VacationResume.Older = value; }
        }

        public bool OlderApproved
        {
            get { return VacationResume.OlderApproved; }
            set { VacationResume.OlderApproved = value; }
        }
    }
}
