using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Today's statistics of the enabled employees, stored as a new Statistics row with each list as ';'-joined ids:
        /// on approved vacation or absence today; with today's work resume showing a fault, a late arrival or extra hours;
        /// in (an odd number of today's approved movements) or on a break (an even number); late while in (EmployeesLate)
        /// or late and out now (EmployeesLateOut); the others are in none of these lists.
        /// </summary>
        public void calcStatistics()
        {
            DateTime start = DateTime.Today, end = start.GetEndDay(), none = SharedUtils.GetMinimunDate();
            var ids = _logic.Database.GetAllEmployeeDto().Where(e => e.Enable && e.DeletedAt == null).Select(e => e.IdEmployees).ToList();
            var movements = _logic.Database.GetMovementListDto(ids, start, end).GroupBy(m => m.IdEmployee).ToDictionary(g => g.Key, g => g.Count());
            var resumes = _logic.Database.GetWorkResumeListDto(ids, start, end);
            var isIn = new HashSet<Guid>(movements.Where(m => m.Value % 2 == 1).Select(m => m.Key));
            var late = resumes.Where(r => r.LateTime > none).Select(r => r.IdEmployee).ToList();

            var statistic = new StatisticDto
            {
                IdStatistics = Guid.NewGuid(),
                EmployeesIn = Join(isIn),
                EmployeesOnBreak = Join(movements.Keys.Where(id => !isIn.Contains(id))),
                EmployeesLate = Join(late.Where(isIn.Contains)),
                EmployeesLateOut = Join(late.Where(id => !isIn.Contains(id))),
                EmployeesFault = Join(resumes.Where(r => r.Fault).Select(r => r.IdEmployee)),
                EmployeesExtraHours = Join(resumes.Where(r => r.ExtraHours > none).Select(r => r.IdEmployee)),
                EmployeesVacation = Join(_logic.Database.GetVacationListDto(ids, start, end).Select(v => v.IdEmployees)),
                EmployeesAbsences = Join(_logic.Database.GetAbsencesWithReasonListDto(ids, start, end).Select(a => a.Absence.IdEmployees)),
            };
            var listed = new HashSet<string>(new[] { statistic.EmployeesIn, statistic.EmployeesOnBreak, statistic.EmployeesLateOut, statistic.EmployeesFault,
                statistic.EmployeesExtraHours, statistic.EmployeesVacation, statistic.EmployeesAbsences }.SelectMany(l => l.Split(';')));
            statistic.EmployeesOthers = Join(ids.Where(id => !listed.Contains(id.ToString())));
            _logic.Database.AddStatisticDto(statistic);
        }

        /// <summary>Asks for each day of the range of each employee to be recalculated.</summary>
        public void RecalcData(List<Guid> idEmployees, DateTime startDate, DateTime endDate, bool fromMovement)
        {
            for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
                RecalcData(idEmployees, day, fromMovement);
        }

        private static string Join(IEnumerable<Guid> ids) => string.Join(";", ids.Distinct());
    }
}
