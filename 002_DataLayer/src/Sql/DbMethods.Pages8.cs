using System;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The ids of the document types the employee may see, as "'id1','id2'".</summary>
        public string GetListOfIdsEmployeesDocumentsType(string idEmployee) =>
            string.Join(",", repository.QueryCustom<Guid>($"SELECT IdDocumentsType FROM {Table<EmployeeDocumentTypeDto>()} WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee",
                new { IdEmployee = Guid.Parse(idEmployee) }).Select(x => $"'{x}'"));

        /// <summary>Document types (id, name): all when ids is empty, else those of the list "'id1','id2'".</summary>
        public DataTable GetAllDocumentsType(string ids)
        {
            var list = ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();
            return repository.QueryDataTable($"SELECT Id, Name FROM DocumentsType WHERE deletedAt IS NULL{(ids == "" ? "" : " AND Id IN @Ids")} ORDER BY Name", new { Ids = list });
        }
    
        /// <summary>
        /// GetWorkResume keeping only the rows that match each set filter: faults, exceptions, extra hours,
        /// approved extra hours, late time, absences.
        /// </summary>
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee, string idEmployees, bool onlyFaults, bool onlyExceptions,
            bool onlyExtraHours, bool onlyExtraHoursApproved, bool onlyLateTime, bool onlyAbsences)
        {
            DataTable table = GetWorkResume(startDate, endDate, idEmployee, idEmployees);
            foreach (DataRow row in table.Select().Where(r => (onlyFaults && !(r["Fault"] is true)) || (onlyExceptions && !(r["HasExceptions"] is int e && e == 1))
                || (onlyExtraHours && !(r["extraHours"] is DateTime x && x.TimeOfDay.Ticks > 0)) || (onlyExtraHoursApproved && !(r["ExtraHoursAproved"] is true))
                || (onlyLateTime && !(r["lateTime"] is DateTime l && l.TimeOfDay.Ticks > 0)) || (onlyAbsences && string.IsNullOrEmpty(r["AbsenceDescription"] as string))))
                table.Rows.Remove(row);
            return table;
        }

        /// <summary>The employee's movements (not ignored) in the range, with the employee number and name.</summary>
        public DataTable GetEmployeeAllMovimentsFrominterval(string idEmployee, DateTime startDate, DateTime endDate) =>
            GetEmployeeAllMovimentsByListIdEmployeesAndInterval(idEmployee, startDate, endDate);

        /// <summary>The vacations exported to Primavera/Sage: the employee's approved vacations in the range.</summary>
        public DataTable getEmployeeVacationsByPeriodToPrimavera(string idEmployee, DateTime startDate, DateTime endDate) =>
            GetEmployeeDatePeriodVacations(idEmployee, startDate, endDate);

        /// <summary>
        /// Records a swap of schedules between two employees on a day; with flag 1 the swap is applied at once
        /// (a schedule change per employee). Returns the rows written.
        /// </summary>
        public int AddSchedulesChangesRequest(string idEmployeeRequester, string idEmployees1, string idEmployees2, string idSchedules1, string idSchedules2,
            DateTime date, int allowSaveAndSendPersonnelCard, int flag)
        {
            var now = DateTime.Now;
            int rows = repository.Execute("INSERT INTO SchedulesChangesRequests (IdSchedulesChangesRequests, IdEmployees1, IdEmployees2, Date, CreatedAt) VALUES (@Id, @E1, @E2, @Date, @Now)",
                new { Id = Guid.NewGuid(), E1 = Guid.Parse(idEmployees1), E2 = Guid.Parse(idEmployees2), Date = date.Date, Now = now });
            if (flag == 1)
                foreach (var (employee, before, after) in new[] { (idEmployees1, idSchedules1, idSchedules2), (idEmployees2, idSchedules2, idSchedules1) })
                    rows += repository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, CreatedAt, idScheduleBefore, idScheduleAfter) VALUES (@Id, @Date, @E, 1, @Now, @Before, @After)",
                        new { Id = Guid.NewGuid(), Date = date.Date, E = Guid.Parse(employee), Now = now, Before = Guid.Parse(before), After = Guid.Parse(after) });
            return rows;
        }
    }
}
