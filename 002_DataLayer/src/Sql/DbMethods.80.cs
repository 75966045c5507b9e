using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        #region TaskManagement

        /// <summary>The active machines, by code.</summary>
        public DataTable getAllMachinesEnabled() =>
            repository.QueryDataTable("SELECT * FROM Machines WHERE deletedAt IS NULL AND active = 1 ORDER BY code");

        /// <summary>The cost centres (idCostCenter, code, name), by name, for the tasks the user edits.</summary>
        public DataTable GetAllCentrosCusto(string idUsers) =>
            repository.QueryDataTable("SELECT IdCostCenter AS idCostCenter, Code AS code, Name AS name FROM CostCenter WHERE DeletedAt IS NULL ORDER BY Name");

        public DataTable getTaskManagementById(string idTaskManagement) =>
            repository.QueryDataTable("SELECT * FROM TaskManagement WHERE idTaskManagement = @id", new { id = Guid.Parse(idTaskManagement) });

        /// <summary>The task's machine copies (its sub-tasks), by code, with their machine as idMachine.</summary>
        public DataTable getTaskManagementChildrens(string idTaskManagement) =>
            repository.QueryDataTable("SELECT t.*, t.idMachines AS idMachine FROM TaskManagement t WHERE t.deletedAt IS NULL AND t.idParent = @id ORDER BY t.code", new { id = Guid.Parse(idTaskManagement) });

        /// <summary>Deletes the task's machine copies.</summary>
        public int deleteTaskManagementChildrens(string idTaskManagement) =>
            repository.Execute("UPDATE TaskManagement SET deletedAt = @now WHERE idParent = @id AND deletedAt IS NULL", new { now = DateTime.Now, id = Guid.Parse(idTaskManagement) });

        /// <summary>The sectors the task goes through (idSectors, sector name and number, position, done), by position and number.</summary>
        public DataTable GetTaskManagementSectors(string idTaskManagement) =>
            repository.QueryDataTable(@"SELECT ts.idTaskManagementSectors, ts.idTaskManagement, ts.idSectors, ts.position, ts.done, ts.dateDone, ts.active, s.name, s.number
                FROM TaskManagementSectors ts INNER JOIN Sectors s ON s.idSectors = ts.idSectors
                WHERE ts.deletedAt IS NULL AND ts.idTaskManagement = @id ORDER BY ts.position, s.number", new { id = Guid.Parse(idTaskManagement) });

        /// <summary>Links the task to the sector at the given position, done or not, active or not.</summary>
        public int AddTaskManagementSectors(string idTaskManagement, string idSectors, int position, bool done, bool active) =>
            repository.Execute("INSERT INTO TaskManagementSectors (idTaskManagementSectors, idTaskManagement, idSectors, position, done, active, createdAt) VALUES (@key, @task, @sector, @position, @done, @active, @now)",
                new { key = Guid.NewGuid(), task = Guid.Parse(idTaskManagement), sector = Guid.Parse(idSectors), position, done, active, now = DateTime.Now });

        public int DeleteTaskManagementSectors(string idTaskManagement, string idSectors) =>
            repository.Execute("UPDATE TaskManagementSectors SET deletedAt = @now WHERE idTaskManagement = @task AND idSectors = @sector AND deletedAt IS NULL",
                new { now = DateTime.Now, task = Guid.Parse(idTaskManagement), sector = Guid.Parse(idSectors) });

        #endregion
    }
}
