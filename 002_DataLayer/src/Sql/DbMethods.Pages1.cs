using System;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>Marks the employee's copy of a warning document (its id) as downloaded now.</summary>
        public int UpdateWarningsDocumentsEmployeesDownload(string id) =>
            repository.Execute($"UPDATE {Table<WarningDocumentEmployeeDto>()} SET Download = 1, DateDownload = @Now, UpdatedAt = @Now WHERE Id = @Id", new { Now = DateTime.Now, Id = Guid.Parse(id) });

        /// <summary>Marks the employee's copy of a warning document (its id) as read now.</summary>
        public int UpdateWarningsDocumentsEmployeesReaded(string id) =>
            repository.Execute($"UPDATE {Table<WarningDocumentEmployeeDto>()} SET Readed = 1, DateReaded = @Now, UpdatedAt = @Now WHERE Id = @Id", new { Now = DateTime.Now, Id = Guid.Parse(id) });
    }
}
