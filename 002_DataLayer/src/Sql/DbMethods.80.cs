using System;
using System.Linq;
using System.Data;
using time.track.logic;
using time.track.logic.Dtos;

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

        #region Sectors movements

        /// <summary>The sectors linked to the user (UsersSectors), by number.</summary>
        public DataTable GetUsersSectors(string idUsers) =>
            repository.QueryDataTable(@"SELECT s.* FROM Sectors s INNER JOIN UsersSectors us ON us.idSectors = s.idSectors
                WHERE s.deletedAt IS NULL AND us.deletedAt IS NULL AND us.idUsers = @id ORDER BY s.number", new { id = Guid.Parse(idUsers) });

        /// <summary>The active tasks (idTaskManagement, code, name) that go through the sector and are not finished there, by code.</summary>
        public DataTable GetTasksInSector(string idSectors) =>
            repository.QueryDataTable(@"SELECT t.idTaskManagement, t.code, t.name FROM TaskManagement t INNER JOIN TaskManagementSectors ts ON ts.idTaskManagement = t.idTaskManagement
                WHERE t.deletedAt IS NULL AND ts.deletedAt IS NULL AND t.active = 1 AND ts.done = 0 AND ts.idSectors = @id ORDER BY t.code", new { id = Guid.Parse(idSectors) });

        /// <summary>The sector's active machines (idMachines, code, name) with no open movement, by name.</summary>
        public DataTable GetMachinesBySectorAvailable(string idSectors) =>
            repository.QueryDataTable(@"SELECT m.idMachines, m.code, m.name FROM Machines m INNER JOIN SectorsMachines sm ON sm.idMachines = m.idMachines
                WHERE m.deletedAt IS NULL AND sm.deletedAt IS NULL AND m.active = 1 AND sm.idSectors = @id
                  AND NOT EXISTS (SELECT 1 FROM TaskManagementEmployeesOrMachinesMovements v WHERE v.idMachines = m.idMachines AND v.deletedAt IS NULL AND v.done = 0)
                ORDER BY m.name", new { id = Guid.Parse(idSectors) });

        /// <summary>
        /// The enabled employees (idEmployees, number, name) whose user works in the sector (linked in UsersSectors, or with
        /// AllSectorsAvailable), by number; when hideNotAppearing, not those whose user is marked NotAppearOnSectorsAddMovements.
        /// idUsers is the user asking, who sees every such employee.
        /// </summary>
        public DataTable GetAllEmployeesByUserAndSector(string idUsers, string idSectors, bool hideNotAppearing) =>
            repository.QueryDataTable(@"SELECT e.idEmployees, e.number, e.name FROM Employees e INNER JOIN Users u ON u.idEmployees = e.idEmployees
                WHERE e.deletedAt IS NULL AND u.deletedAt IS NULL AND e.enable = 1
                  AND (u.allSectorsAvailable = 1 OR EXISTS (SELECT 1 FROM UsersSectors us WHERE us.idUsers = u.idUsers AND us.idSectors = @sector AND us.deletedAt IS NULL))
                  AND (@hide = 0 OR u.notAppearOnSectorsAddMovements IS NULL OR u.notAppearOnSectorsAddMovements = 0)
                ORDER BY e.number", new { sector = Guid.Parse(idSectors), hide = hideNotAppearing ? 1 : 0 });

        /// <summary>
        /// Adds an employee's (idEmployees) or a machine's (idMachines) movement on the task in the sector, started and ended by the
        /// employees given; its normal hours are the time from start to end less the extra and break hours (none when negative),
        /// kept as a time of day on 2000-01-01 as the validation page keeps them. Its id.
        /// </summary>
        public string InsertTaskManagementEmployeesOrMachinesMovements(string idTaskManagement, string idEmployees, string idMachines, string idSectors, string idEmployeesStart, string idEmployeesEnd,
            DateTime startDate, DateTime endDate, string done, bool approved, bool fromDevice, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations)
        {
            var id = Guid.NewGuid();
            TimeSpan normal = endDate - startDate - extraHours.TimeOfDay - breakHours.TimeOfDay;
            if (normal.TotalHours < 0) normal = TimeSpan.Zero;
            repository.Execute(@"INSERT INTO TaskManagementEmployeesOrMachinesMovements (idTaskManagementEmployeesOrMachinesMovements, idTaskManagement, idEmployees, idMachines, idSectors, idEmployeesStart, idEmployeesEnd,
                    startDate, endDate, done, approved, fromDevice, normalHours, extraHours, breakHours, driveHours, observations, createdAt)
                VALUES (@id, @task, @employee, @machine, @sector, @start, @end, @startDate, @endDate, @done, @approved, @fromDevice, @normal, @extraHours, @breakHours, @driveHours, @observations, @now)",
                new { id, task = Guid.Parse(idTaskManagement), employee = OptId(idEmployees), machine = OptId(idMachines), sector = Guid.Parse(idSectors), start = OptId(idEmployeesStart), end = OptId(idEmployeesEnd),
                    startDate, endDate, done = Convert.ToBoolean(done), approved, fromDevice, normal = new DateTime(2000, 1, 1).Add(new TimeSpan(normal.Hours, normal.Minutes, normal.Seconds)),
                    extraHours, breakHours, driveHours, observations, now = DateTime.Now });
            return id.ToString();
        }

        /// <summary>
        /// The sector's grid: its tasks (type 0; id of the task in the sector, done when finished there) and the movements on them
        /// (type 1; employee or machine name as employee, done when closed), the finished ones only when asked; movements only of
        /// the employee idEmployee, or of the departments idDepartments ("'id1','id2'"), when given. By task code, type and start.
        /// </summary>
        public DataTable GetTaskManagementSectorsGridInformation(string idSectors, string idDepartments, string idEmployee, bool showMovementsDone, bool showTasksDone) =>
            repository.QueryDataTable(@"
                SELECT ts.idTaskManagementSectors AS id, t.idTaskManagement, t.code, t.name, '' AS employee, ts.createdAt AS startDate, ts.dateDone AS endDate, 0 AS type, ts.done
                FROM TaskManagementSectors ts INNER JOIN TaskManagement t ON t.idTaskManagement = ts.idTaskManagement
                WHERE ts.deletedAt IS NULL AND ts.idSectors = @sector AND (@tasksDone = 1 OR ts.done = 0)
                UNION ALL
                SELECT v.idTaskManagementEmployeesOrMachinesMovements AS id, t.idTaskManagement, t.code, t.name, COALESCE(e.name, m.name) AS employee, v.startDate, v.endDate, 1 AS type, v.done
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                INNER JOIN TaskManagementSectors ts ON ts.idTaskManagement = v.idTaskManagement AND ts.idSectors = v.idSectors AND ts.deletedAt IS NULL
                LEFT JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Machines m ON m.idMachines = v.idMachines
                WHERE v.deletedAt IS NULL AND v.idSectors = @sector AND (@tasksDone = 1 OR ts.done = 0) AND (@movementsDone = 1 OR v.done = 0)"
                + (OptId(idEmployee) != null ? " AND v.idEmployees = @employee" : "")
                + (IdList(idDepartments).Count > 0 ? " AND e.idDepartment IN @deps" : "") + @"
                ORDER BY code, type, startDate",
                new { sector = Guid.Parse(idSectors), tasksDone = showTasksDone ? 1 : 0, movementsDone = showMovementsDone ? 1 : 0, employee = OptId(idEmployee), deps = IdList(idDepartments) });

        /// <summary>Whether a movement on the task in the sector is still open.</summary>
        public bool CheckIfTaskHasOpenMovements(string idSectors, string idTaskManagement) =>
            repository.QueryDataTable("SELECT 1 FROM TaskManagementEmployeesOrMachinesMovements WHERE deletedAt IS NULL AND done = 0 AND idSectors = @sector AND idTaskManagement = @task",
                new { sector = Guid.Parse(idSectors), task = Guid.Parse(idTaskManagement) }).Rows.Count > 0;

        /// <summary>Marks the task finished in the sector, now.</summary>
        public int FinishTaskManagementSectors(string idTaskManagement, string idSectors) =>
            repository.Execute("UPDATE TaskManagementSectors SET done = 1, dateDone = @now, updatedAt = @now WHERE idTaskManagement = @task AND idSectors = @sector AND deletedAt IS NULL",
                new { now = DateTime.Now, task = Guid.Parse(idTaskManagement), sector = Guid.Parse(idSectors) });

        /// <summary>Closes the movement at endDate, ended by idEmployeesEnd, approved or not.</summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsDone(string id, string idEmployeesEnd, DateTime endDate, bool approved) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET done = 1, endDate = @endDate, idEmployeesEnd = @end, approved = @approved, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { endDate, end = OptId(idEmployeesEnd), approved, now = DateTime.Now, id = Guid.Parse(id) });

        /// <summary>The enabled employees (idEmployees, number, name) with no open movement, only those whose user works in the sector when idSectors is one, only idEmployee when given.</summary>
        public DataTable GetEmployeesBySectorAvailable(string idSectors, string idEmployee) =>
            repository.QueryDataTable(@"SELECT e.idEmployees, e.number, e.name FROM Employees e
                WHERE e.deletedAt IS NULL AND e.enable = 1 AND (@employee IS NULL OR e.idEmployees = @employee)
                  AND (@sector IS NULL OR EXISTS (SELECT 1 FROM Users u WHERE u.idEmployees = e.idEmployees AND u.deletedAt IS NULL AND (u.allSectorsAvailable = 1
                       OR EXISTS (SELECT 1 FROM UsersSectors us WHERE us.idUsers = u.idUsers AND us.idSectors = @sector AND us.deletedAt IS NULL))))
                  AND NOT EXISTS (SELECT 1 FROM TaskManagementEmployeesOrMachinesMovements v WHERE v.idEmployees = e.idEmployees AND v.deletedAt IS NULL AND v.done = 0)
                ORDER BY e.number", new { sector = OptId(idSectors), employee = OptId(idEmployee) });

        #endregion

        #region Devices

        public DataTable getDevicesById(string idDevices) =>
            repository.QueryDataTable("SELECT * FROM Devices WHERE idDevices = @id", new { id = Guid.Parse(idDevices) });

        /// <summary>Queues for the device (idDevices; serialNumber names it to the user asking, idUsers) the command storing the work code with its description ("code|description").</summary>
        public bool AddWorkCodeToDevice(string code, string description, string serialNumber, string idDevices, string idUsers) =>
            repository.Insert(new CommandsDeviceDto { IdCommandsDevices = Guid.NewGuid(), IdDevices = Guid.Parse(idDevices), IdCommands = Oids.idCommandsSendWorkCode,
                Description = string.Format("Enviar código de trabalho {0} para o terminal {1}", code, serialNumber), Parameters = code + "|" + description });

        /// <summary>Queues for the device the command removing the work code (parameters: the code).</summary>
        public bool DeleteWorkCodeFromDevice(string code, string serialNumber, string idDevices, string idUsers) =>
            repository.Insert(new CommandsDeviceDto { IdCommandsDevices = Guid.NewGuid(), IdDevices = Guid.Parse(idDevices), IdCommands = Oids.idCommandsDeleteWorkCode,
                Description = string.Format("Eliminar código de trabalho {0} do terminal {1}", code, serialNumber), Parameters = code });

        #endregion

        #region Sectors validation

        /// <summary>
        /// The sector's finished movements started in the range (whole days), the open ones too when showAll, the approved ones
        /// too when showApproved: with task code and name, employee (or machine) name, and their times as text (startTime, endTime,
        /// extraHoursTime, breakHoursTime, driveHoursTime, "HH:mm"), by start.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idSectors, bool showApproved, bool showAll, DateTime startDate, DateTime endDate)
        {
            var dt = repository.QueryDataTable(@"SET DATEFORMAT ymd;
                SELECT v.idTaskManagementEmployeesOrMachinesMovements, v.idTaskManagement, t.code, t.name, COALESCE(e.name, m.name) AS employee, v.startDate, v.endDate,
                       v.normalHours, v.extraHours, v.breakHours, v.driveHours, v.observations, v.approved, v.done
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                LEFT JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Machines m ON m.idMachines = v.idMachines
                WHERE v.deletedAt IS NULL AND v.idSectors = @sector AND v.startDate >= @start AND v.startDate < @end
                  AND (@showAll = 1 OR v.done = 1) AND (@showApproved = 1 OR v.approved = 0)
                ORDER BY v.startDate",
                new { sector = Guid.Parse(idSectors), start = startDate.Date, end = endDate.Date.AddDays(1), showAll = showAll ? 1 : 0, showApproved = showApproved ? 1 : 0 });
            foreach (var (name, from) in new[] { ("startTime", "startDate"), ("endTime", "endDate"), ("extraHoursTime", "extraHours"), ("breakHoursTime", "breakHours"), ("driveHoursTime", "driveHours") })
            {
                dt.Columns.Add(name, typeof(string));
                foreach (DataRow row in dt.Rows)
                    row[name] = row[from] == DBNull.Value ? "" : Convert.ToDateTime(row[from]).ToString("HH:mm");
            }
            return dt;
        }

        /// <summary>
        /// The movements started in the range on the tasks listed ("'id1', 'id2'"), by day, task code and start: their id, day
        /// ("dd-MM-yyyy"), task code, codeAuxiliar, name and observations (taskObservations), sector, employee (or machine) name,
        /// start and end, normal, extra, break and drive hours and observations.
        /// </summary>
        public DataTable GetTaskManagementEmployeesOrMachinesMovements(string idTasks, DateTime startDate, DateTime endDate)
        {
            var dt = repository.QueryDataTable(@"SET DATEFORMAT ymd;
                SELECT v.idTaskManagementEmployeesOrMachinesMovements, t.code, t.codeAuxiliar, t.name, t.observations AS taskObservations, s.name AS sector,
                       COALESCE(e.name, m.name) AS employee, v.startDate, v.endDate, v.normalHours, v.extraHours, v.breakHours, v.driveHours, v.observations
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                INNER JOIN Sectors s ON s.idSectors = v.idSectors
                LEFT JOIN Employees e ON e.idEmployees = v.idEmployees LEFT JOIN Machines m ON m.idMachines = v.idMachines
                WHERE v.deletedAt IS NULL AND v.idTaskManagement IN @tasks AND v.startDate BETWEEN @start AND @end
                ORDER BY v.startDate, t.code", new { tasks = IdList(idTasks), start = startDate, end = endDate });
            dt.Columns.Add("day", typeof(string)).SetOrdinal(1);
            foreach (DataRow row in dt.Rows)
                row["day"] = Convert.ToDateTime(row["startDate"]).ToString("dd-MM-yyyy");
            return dt;
        }

        /// <summary>Stores the movement's normal hours (a time of day on 2000-01-01).</summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(string id, DateTime normalHours) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET normalHours = @normalHours, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { normalHours, now = DateTime.Now, id = Guid.Parse(id) });

        /// <summary>Rewrites the movement's times, observations and approval as validated.</summary>
        public int UpdateTaskManagementEmployeesOrMachinesMovementsValidation(string id, DateTime startDate, DateTime endDate, DateTime normalHours, DateTime extraHours, DateTime breakHours, DateTime driveHours, string observations, bool approved) =>
            repository.Execute(@"UPDATE TaskManagementEmployeesOrMachinesMovements SET startDate = @startDate, endDate = @endDate, normalHours = @normalHours, extraHours = @extraHours, breakHours = @breakHours,
                driveHours = @driveHours, observations = @observations, approved = @approved, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { startDate, endDate, normalHours, extraHours, breakHours, driveHours, observations, approved, now = DateTime.Now, id = Guid.Parse(id) });

        public int UpdateTaskManagementEmployeesOrMachinesMovementsApproved(string id, bool approved) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET approved = @approved, updatedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id",
                new { approved, now = DateTime.Now, id = Guid.Parse(id) });

        public int DeleteTaskManagementEmployeesOrMachinesMovementsById(string id) =>
            repository.Execute("UPDATE TaskManagementEmployeesOrMachinesMovements SET deletedAt = @now WHERE idTaskManagementEmployeesOrMachinesMovements = @id", new { now = DateTime.Now, id = Guid.Parse(id) });

        #endregion

        #region Task-management hours reports

        // The finished movements started in the range with task, sector (and whether the task is finished there), machine and its
        // price, employee (number and name), the employees who started and ended them, and their length in whole minutes; only those of the sectors
        // (or machines, or tasks) listed ("'id1', 'id2'") unless the list is empty or holds the empty id ("All").
        private DataTable FinishedMovementsMinutes(string column, string ids, DateTime startDate, DateTime endDate)
        {
            var list = IdList(ids);
            var dt = repository.QueryDataTable(@"SELECT t.name AS task, s.name AS sector, ts.done, m.name AS machine, m.price, e.number AS employeeNumber, e.name AS employee,
                       es.name AS employeestarted, ee.name AS employeeFinished, v.startDate, v.endDate
                FROM TaskManagementEmployeesOrMachinesMovements v INNER JOIN TaskManagement t ON t.idTaskManagement = v.idTaskManagement
                INNER JOIN Sectors s ON s.idSectors = v.idSectors
                LEFT JOIN TaskManagementSectors ts ON ts.idTaskManagement = v.idTaskManagement AND ts.idSectors = v.idSectors AND ts.deletedAt IS NULL
                LEFT JOIN Machines m ON m.idMachines = v.idMachines LEFT JOIN Employees e ON e.idEmployees = v.idEmployees
                LEFT JOIN Employees es ON es.idEmployees = v.idEmployeesStart LEFT JOIN Employees ee ON ee.idEmployees = v.idEmployeesEnd
                WHERE v.deletedAt IS NULL AND v.done = 1 AND v.startDate BETWEEN @start AND @end"
                + (list.Count == 0 || list.Contains(Guid.Empty) ? "" : " AND v." + column + " IN @list") + " ORDER BY s.name, t.name, v.startDate",
                new { start = startDate, end = endDate, list });
            dt.Columns.Add("totalMinutes", typeof(int));
            foreach (DataRow row in dt.Rows)
                row["totalMinutes"] = row["endDate"] == DBNull.Value ? 0 : (int)(Convert.ToDateTime(row["endDate"]) - Convert.ToDateTime(row["startDate"])).TotalMinutes;
            return dt;
        }

        /// <summary>
        /// Minutes worked per task in each sector listed ("'id1', 'id2'"; all for the empty id) by the finished movements started in
        /// the range: sector, task, done (finished in the sector), totalMinutes, cost (the machines' minutes at their hourly price),
        /// numberOfTasks (1 a row); only tasks finished in the sector when onlyDone.
        /// </summary>
        public DataTable GetSectorTime(string idSectors, DateTime startDate, DateTime endDate, bool onlyDone)
        {
            var result = new DataTable();
            foreach (var (name, type) in new[] { ("sector", typeof(string)), ("task", typeof(string)), ("done", typeof(bool)), ("totalMinutes", typeof(int)), ("cost", typeof(double)), ("numberOfTasks", typeof(int)) })
                result.Columns.Add(name, type);
            foreach (var g in FinishedMovementsMinutes("idSectors", idSectors, startDate, endDate).Rows.Cast<DataRow>().GroupBy(r => (r["sector"].ToString(), r["task"].ToString())))
            {
                bool done = g.First()["done"] != DBNull.Value && Convert.ToBoolean(g.First()["done"]);
                if (!onlyDone || done)
                    result.Rows.Add(g.Key.Item1, g.Key.Item2, done, g.Sum(r => (int)r["totalMinutes"]), g.Sum(r => MachineCost(r)), 1);
            }
            return result;
        }

        /// <summary>The finished movements of the machines listed (all for the empty id) started in the range: task, sector, machine, employeestarted, employeeFinished, totalMinutes and cost (minutes at the machine's hourly price).</summary>
        public DataTable GetMachinesSector(string idMachines, DateTime startDate, DateTime endDate)
        {
            var dt = FinishedMovementsMinutes("idMachines", idMachines, startDate, endDate);
            dt.Columns.Add("cost", typeof(double));
            foreach (DataRow row in dt.Rows.Cast<DataRow>().Where(r => r["machine"] == DBNull.Value).ToList())
                dt.Rows.Remove(row);
            foreach (DataRow row in dt.Rows)
                row["cost"] = MachineCost(row);
            return dt;
        }

        /// <summary>Minutes (and machine cost) of the finished movements started in the range on the tasks listed ("'id1', 'id2'"), per task, sector and employee or machine: task, sector, employeeNumber, employee, machine, totalMinutes, cost.</summary>
        public DataTable GetTaskDetailsWithSectors(string idTasks, DateTime startDate, DateTime endDate)
        {
            var result = new DataTable();
            foreach (var (name, type) in new[] { ("task", typeof(string)), ("sector", typeof(string)), ("employeeNumber", typeof(string)), ("employee", typeof(string)), ("machine", typeof(string)), ("totalMinutes", typeof(int)), ("cost", typeof(double)) })
                result.Columns.Add(name, type);
            foreach (var g in FinishedMovementsMinutes("idTaskManagement", idTasks, startDate, endDate).Rows.Cast<DataRow>()
                .GroupBy(r => (r["task"].ToString(), r["sector"].ToString(), r["employeeNumber"].ToString(), r["employee"].ToString(), r["machine"].ToString())))
                result.Rows.Add(g.Key.Item1, g.Key.Item2, g.Key.Item3, g.Key.Item4, g.Key.Item5, g.Sum(r => (int)r["totalMinutes"]), g.Sum(r => MachineCost(r)));
            return result;
        }

        private static double MachineCost(DataRow row) =>
            row["price"] == DBNull.Value ? 0 : Math.Round((int)row["totalMinutes"] * Convert.ToDouble(row["price"]) / 60, 2);

        #endregion
    }
}
