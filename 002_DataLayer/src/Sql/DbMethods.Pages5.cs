using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>Sets a schedule change's status (0 pending, 1 approved, 2 refused); 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChangesStatus(string idSchedulesChange, int status) =>
            Guid.TryParse(idSchedulesChange, out Guid id) && repository.Execute("UPDATE SchedulesChanges SET Status = @status, UpdatedAt = @now WHERE IdSchedulesChange = @id", new { status, now = DateTime.Now, id }) > 0 ? 0 : -1;

        /// <summary>The employee's planned schedule of the day (the no-schedule day when none): one row with idSchedules.</summary>
        public DataTable GetEmployeeScheduleFromDate(string idEmployee, DateTime date) =>
            repository.QueryDataTable("SELECT s.IdSchedules AS idSchedules, s.Name AS name FROM Schedules s WHERE s.IdSchedules = COALESCE((SELECT TOP 1 IdSchedule FROM AiSchedules WHERE DeletedAt IS NULL AND IdEmployee = @id AND Date >= @day AND Date < @next ORDER BY Date), @none)",
                new { id = new Guid(idEmployee), day = date.Date, next = date.Date.AddDays(1), none = new Guid("0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af") });

        /// <summary>The employee's schedule change of the day, if any (idSchedulesChange, idScheduleAfter ...).</summary>
        public DataTable GetEmployeeScheduleChangeFromDate(string idEmployee, DateTime date) =>
            repository.QueryDataTable("SELECT * FROM SchedulesChanges WHERE DeletedAt IS NULL AND IdEmployee = @id AND Date >= @day AND Date < @next ORDER BY CreatedAt DESC",
                new { id = new Guid(idEmployee), day = date.Date, next = date.Date.AddDays(1) });

        public DataTable GetSchedule(string idSchedules) =>
            repository.QueryDataTable("SELECT * FROM Schedules WHERE IdSchedules = @id", new { id = new Guid(idSchedules) });

        public int DelSchedulesChanges(string idSchedulesChange) =>
            repository.Execute("UPDATE SchedulesChanges SET DeletedAt = @now WHERE IdSchedulesChange = @id", new { now = DateTime.Now, id = new Guid(idSchedulesChange) }) > 0 ? 0 : -1;

        /// <summary>Rewrites a schedule change as pending; 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChanges(string idSchedulesChange, DateTime date, string idEmployee, string idScheduleAfter, string idScheduleBefore, string notes, int origin) =>
            repository.Execute("UPDATE SchedulesChanges SET Date = @date, IdEmployee = @emp, idScheduleAfter = @after, idScheduleBefore = @before, Origin = @origin, Status = 0, UpdatedAt = @now WHERE IdSchedulesChange = @id",
                new { date, emp = new Guid(idEmployee), after = new Guid(idScheduleAfter), before = new Guid(idScheduleBefore), origin, now = DateTime.Now, id = new Guid(idSchedulesChange) }) > 0 ? 0 : -1;

        /// <summary>Adds a pending schedule change; its id, or "-1" when not added.</summary>
        public string addSchedulesChanges(DateTime date, string idEmployee, string idScheduleAfter, string idScheduleBefore, string notes, int origin)
        {
            var id = Guid.NewGuid();
            return repository.Execute("INSERT INTO SchedulesChanges (IdSchedulesChange, Date, IdEmployee, Status, idScheduleBefore, idScheduleAfter, Origin, CreatedAt) VALUES (@id, @date, @emp, 0, @before, @after, @origin, @now)",
                new { id, date, emp = new Guid(idEmployee), before = new Guid(idScheduleBefore), after = new Guid(idScheduleAfter), origin, now = DateTime.Now }) > 0 ? id.ToString() : "-1";
        }
    }
}
