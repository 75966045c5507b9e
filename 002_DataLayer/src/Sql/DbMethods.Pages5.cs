using System;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>Sets a schedule change's status (0 pending, 1 approved, 2 refused); 0 when done, -1 when not.</summary>
        public int UpdateSchedulesChangesStatus(string idSchedulesChange, int status) =>
            Guid.TryParse(idSchedulesChange, out Guid id) && repository.Execute("UPDATE SchedulesChanges SET Status = @status, UpdatedAt = @now WHERE IdSchedulesChange = @id", new { status, now = DateTime.Now, id }) > 0 ? 0 : -1;
    }
}
