using System;
using System.Data;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>
        /// Employees with what they hold for the devices: idEmployees, idDepartment, number, name,
        /// privilege, and 1/0 for password, card, fingerPrint and face (no device password is stored).
        /// </summary>
        public DataTable GetEmployeesDetailAccess()
        {
            return repository.QueryDataTable(@"
                SELECT e.IdEmployees AS idEmployees, e.IdDepartment AS idDepartment, e.Number AS number, e.Name AS name,
                  ISNULL(e.DevicePrivilege, 0) AS privilege, 0 AS password,
                  CASE WHEN EXISTS (SELECT 1 FROM EmployeesRfidCards c WHERE c.IdEmployees = e.IdEmployees AND c.DeletedAt IS NULL) THEN 1 ELSE 0 END AS card,
                  CASE WHEN EXISTS (SELECT 1 FROM EmployeesFingerPrint f WHERE f.IdEmployees = e.IdEmployees AND f.DeletedAt IS NULL) THEN 1 ELSE 0 END AS fingerPrint,
                  CASE WHEN EXISTS (SELECT 1 FROM EmployeesFace f WHERE f.IdEmployees = e.IdEmployees AND f.DeletedAt IS NULL) THEN 1 ELSE 0 END AS face
                FROM Employees e
                WHERE e.DeletedAt IS NULL
                ORDER BY e.Number");
        }

        /// <summary>
        /// Device commands created in the range; status 4 only done, 7 only not done, other all.
        /// Filters apply when given: idDevice, idCommands, devices (quoted list "'id1', 'id2'"), description.
        /// </summary>
        public DataTable GetCommands(int status, DateTime startDate, DateTime endDate, string idDevice, string idCommands, bool deleted, string devices, string description)
        {
            return repository.QueryDataTable($@"
                SET DATEFORMAT ymd;
                SELECT c.IdCommandsDevices AS idCommandsDevices, c.IdDevices AS idDevices, d.Name AS deviceName, c.IdCommands AS idCommands,
                  c.Description AS description, c.Parameters AS parameters, c.Done AS done, c.CreatedAt AS createdAt, c.UpdatedAt AS updatedAt
                FROM {Table<CommandsDeviceDto>()} c
                LEFT JOIN Devices d ON d.IdDevices = c.IdDevices
                WHERE c.DeletedAt IS {(deleted ? "NOT " : "")}NULL AND c.CreatedAt BETWEEN @Start AND @End"
                + (status == 4 ? " AND c.Done = 1" : status == 7 ? " AND (c.Done = 0 OR c.Done IS NULL)" : "")
                + (idDevice != "" ? " AND c.IdDevices = @IdDevice" : "")
                + (idCommands != "" ? " AND c.IdCommands = @IdCommands" : "")
                + (devices != "" ? " AND c.IdDevices IN @Devices" : "")
                + (description != "" ? " AND c.Description LIKE @Description" : "") + @"
                ORDER BY c.CreatedAt DESC",
                new
                {
                    Start = startDate, End = endDate, Devices = IdList(devices), Description = "%" + description + "%",
                    IdDevice = idDevice == "" ? Guid.Empty : Guid.Parse(idDevice), IdCommands = idCommands == "" ? Guid.Empty : Guid.Parse(idCommands)
                });
        }

        /// <summary>Marks the device command deleted (CommandsDevices keeps no reason or user).</summary>
        public bool DeleteCommand(string idCommandsDevices, int origin, string reason, string idUser) =>
            repository.Delete<CommandsDeviceDto>(Guid.Parse(idCommandsDevices));
    

        /// <summary>Marks the employee's vacation deleted; the rows changed.</summary>
        public int delEmployeeVacations(string idEmployee, string idVacation) =>
            repository.Execute($"UPDATE {Table<VacationDto>()} SET DeletedAt = @Now WHERE IdVacations = @Id AND IdEmployees = @IdEmployee",
                new { Now = DateTime.Now, Id = Guid.Parse(idVacation), IdEmployee = Guid.Parse(idEmployee) });

        /// <summary>The employee's vacation resume of the year: idVacationsResume, total, used, older, code, notes.</summary>
        public DataTable GetEmployeeYearVacationsResume(string idEmployee, int year) =>
            repository.QueryDataTable($@"SELECT IdVacationsResume AS idVacationsResume, Total AS total, Used AS used, Older AS older, Code AS code, Notes AS notes
                FROM {Table<VacationResumeDto>()} WHERE DeletedAt IS NULL AND IdEmployee = @IdEmployee AND Year = @Year", new { IdEmployee = Guid.Parse(idEmployee), Year = year });

        /// <summary>Writes the vacation resume's figures; the rows changed.</summary>
        public int UpdateVacationsResume(string idVacationsResume, string idEmployee, int year, double total, double used, double older, string code, string notes) =>
            repository.Execute($@"UPDATE {Table<VacationResumeDto>()} SET IdEmployee = @IdEmployee, Year = @Year, Total = @Total, Used = @Used, Older = @Older, Code = @Code, Notes = @Notes, UpdatedAt = @Now
                WHERE IdVacationsResume = @Id", new { Id = Guid.Parse(idVacationsResume), IdEmployee = Guid.Parse(idEmployee), Year = year, Total = total, Used = used, Older = older, Code = code, Notes = notes, Now = DateTime.Now });
    }
}
