using System;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>The employee's vacation resume of the year calculated again, the employee given by its id's text (as the imports hold it).</summary>
        public VacationResumeDto CalcVacationsResume(string idEmployee, int year) => CalcVacationsResume(Guid.Parse(idEmployee), year);
    }
}
