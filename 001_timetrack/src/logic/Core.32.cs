using System;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>RefreshVacationsResume for the employee given by its id's text (as the vacation map holds it).</summary>
        public void RefreshVacationsResume(string idEmployee, int year, string notes) => RefreshVacationsResume(Guid.Parse(idEmployee), year, notes);
    }
}
