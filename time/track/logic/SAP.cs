using DataLayer.Repositories;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    /// <summary>
    /// The exports to SAP and its department import. Each get... returns one employee's rows as text, in the column order its
    /// page shows them and its file holds them; each generateFile... writes the rows the page shows into the page's file
    /// (9_IDs.txt, 3_ausencias.txt, 8_marcacoes.txt ...). Every file has one layout (WriteRecords): one record a line, the row's
    /// fields in column order separated by ';', days as yyyy-MM-dd, a day with a time as yyyy-MM-dd HH:mm, hours as HH:mm,
    /// UTF-8, no header line; the CSV of all data is the same with the column names as its first line. The department file
    /// read by importFileDepartments is in that layout too: code;name a line.
    /// </summary>
    public class SAP
    {
        private readonly Logic logic;

        private GenericRepository Repository => logic.Database.GenericRepository;

        public SAP(Logic logic)
        {
            this.logic = logic;
        }

        /// <summary>The employee's ids: rhEmployeeNumber (the SAP number), number (the portal's), emplName.</summary>
        public DataTable getIDs(string idEmployee) => Text(Repository.QueryDataTable(
            "SELECT rhEmployeeNumber, number, name AS emplName FROM Employees WHERE deletedAt IS NULL AND idEmployees = @Id",
            new { Id = Guid.Parse(idEmployee) }));

        /// <summary>The employee's approved absences that overlap the range: rhEmployeeNumber, emplName, startDate, endDate, reasonName, codereason.</summary>
        public DataTable getAbsences(string idEmployee, DateTime startDate, DateTime endDate) => Text(Repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT e.rhEmployeeNumber, e.name AS emplName, a.startDate, a.endDate, r.name AS reasonName, r.code AS codereason
                FROM Absences a
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                LEFT JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.approved = 1 AND a.idEmployees = @Id AND a.startDate <= @End AND a.endDate >= @Start
                ORDER BY a.startDate", new { Id = Guid.Parse(idEmployee), Start = startDate, End = endDate }));

        /// <summary>The employee's vacation days of the year (the contingent taken): rhEmployeeNumber, emplName, year, numberDays.</summary>
        public DataTable getVacations(string idEmployee, int year) => Text(Repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT e.rhEmployeeNumber, e.name AS emplName, @Year AS year, SUM(v.numberDays) AS numberDays
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND v.idEmployees = @Id AND v.startDate <= @End AND v.endDate >= @Start
                GROUP BY e.rhEmployeeNumber, e.name",
            new { Id = Guid.Parse(idEmployee), Year = year, Start = new DateTime(year, 1, 1), End = new DateTime(year, 12, 31, 23, 59, 59) }));

        /// <summary>The employee's schedule changes (substitutions) in the range: rhEmployeeNumber, emplName, date, the codes of the schedule before and after, scheduleName (after).</summary>
        public DataTable getChangeSchedule(string idEmployee, DateTime startDate, DateTime endDate) => Text(Repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT e.rhEmployeeNumber, e.name AS emplName, c.date, sb.code AS codeScheduleBefore, sa.code AS codeScheduleAfter, sa.name AS scheduleName
                FROM SchedulesChanges c
                INNER JOIN Employees e ON e.idEmployees = c.idEmployee
                LEFT JOIN Schedules sb ON sb.idSchedules = c.idScheduleBefore
                LEFT JOIN Schedules sa ON sa.idSchedules = c.idScheduleAfter
                WHERE c.deletedAt IS NULL AND c.idEmployee = @Id AND c.date BETWEEN @Start AND @End
                ORDER BY c.date", new { Id = Guid.Parse(idEmployee), Start = startDate, End = endDate }));

        /// <summary>The employee's days with extra hours in the range: rhEmployeeNumber, emplName, date, extraHours.</summary>
        public DataTable getExtraHours(string idEmployee, DateTime startDate, DateTime endDate) =>
            WorkResumeHours(idEmployee, startDate, endDate, "extraHours");

        /// <summary>The employee's days with night work, the range taken as whole days: rhEmployeeNumber, emplName, date, nightWork.</summary>
        public DataTable getNightWork(string idEmployee, DateTime startDate, DateTime endDate) =>
            WorkResumeHours(idEmployee, startDate.Date, endDate.Date.AddDays(1).AddSeconds(-1), "nightWork");

        /// <summary>The employee's days with effective work (presences) in the range: rhEmployeeNumber, emplName, date, efectiveWorkHours.</summary>
        public DataTable getPresences(string idEmployee, DateTime startDate, DateTime endDate) =>
            WorkResumeHours(idEmployee, startDate, endDate, "efectiveWorkHours");

        // The work resume days of the range whose hours in the column (a time of day) are more than none.
        private DataTable WorkResumeHours(string idEmployee, DateTime startDate, DateTime endDate, string column)
        {
            DataTable table = Columns("rhEmployeeNumber", "emplName", "date", column);
            foreach (DataRow row in logic.DbMethods.GetWorkResume(startDate, endDate, idEmployee).Rows)
                if (row[column] is DateTime hours && hours.TimeOfDay.Ticks > 0)
                    table.Rows.Add(Field(row["rhEmployeeNumber"]), Field(row["emplName"]), Field(((DateTime)row["date"]).Date), hours.ToString("HH:mm"));
            return table;
        }

        /// <summary>The employee's movements (not ignored) in the range: rhEmployeeNumber, emplName, date, hour.</summary>
        public DataTable getMoviments(string idEmployee, DateTime startDate, DateTime endDate)
        {
            DataTable table = Columns("rhEmployeeNumber", "emplName", "date", "hour");
            foreach (DataRow row in Repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT e.rhEmployeeNumber, e.name AS emplName, m.date
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE m.deletedAt IS NULL AND m.ignored = 0 AND m.idEmployee = @Id AND m.date BETWEEN @Start AND @End
                ORDER BY m.date", new { Id = Guid.Parse(idEmployee), Start = startDate, End = endDate }).Rows)
            {
                DateTime date = (DateTime)row["date"];
                table.Rows.Add(Field(row["rhEmployeeNumber"]), Field(row["emplName"]), Field(date.Date), date.ToString("HH:mm"));
            }
            return table;
        }

        /// <summary>
        /// The employee's approved absences that overlap the range, for the CSV: rhEmployeeNumber, emplName, codereason, reasonName,
        /// date (the first day in the range), quantity (unit 0: the days in the range; 1: those days times the absence's hours a day)
        /// and timespan (the absence's hours a day).
        /// </summary>
        public DataTable GetAllDataToCsv(string idEmployee, DateTime startDate, DateTime endDate, int unit)
        {
            DataTable table = Columns("rhEmployeeNumber", "emplName", "codereason", "reasonName", "date", "quantity");
            table.Columns.Add("timespan", typeof(TimeSpan));
            foreach (DataRow row in Repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT e.rhEmployeeNumber, e.name AS emplName, r.code AS codereason, r.name AS reasonName, a.startDate, a.endDate, ISNULL(a.hours, 0) AS hours, ISNULL(a.minutes, 0) AS minutes
                FROM Absences a
                INNER JOIN Employees e ON e.idEmployees = a.idEmployees
                LEFT JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.approved = 1 AND a.idEmployees = @Id AND a.startDate <= @End AND a.endDate >= @Start
                ORDER BY a.startDate", new { Id = Guid.Parse(idEmployee), Start = startDate, End = endDate }).Rows)
            {
                DateTime first = new[] { (DateTime)row["startDate"], startDate }.Max().Date;
                int days = (new[] { (DateTime)row["endDate"], endDate }.Min().Date - first).Days + 1;
                TimeSpan daily = new TimeSpan(Convert.ToInt32(row["hours"]), Convert.ToInt32(row["minutes"]), 0);
                table.Rows.Add(Field(row["rhEmployeeNumber"]), Field(row["emplName"]), Field(row["codereason"]), Field(row["reasonName"]), Field(first),
                    Field(unit == 1 ? days * daily.TotalHours : days), daily);
            }
            return table;
        }

        public void generateFileIDs(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileAbsences(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileVacations(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileChangeSchedule(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileChangeScale(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileExtraHours(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileMoviments(string path, DataTable table) => WriteRecords(path, table);
        public void generateFileNightWork(string path, DataTable table) => WriteRecords(path, table);
        public void generateFilePresences(string path, DataTable table) => WriteRecords(path, table);
        public void GenerateFileAllDataToCsv(string path, DataTable table) => WriteRecords(path, table, true);

        /// <summary>The departments of a file in the layout of the exports (code;name a line): columns code, name; blank lines are skipped.</summary>
        public DataTable importFileDepartments(string path)
        {
            DataTable table = Columns("code", "name");
            foreach (string line in File.ReadAllLines(path).Where(l => l.Trim() != ""))
            {
                string[] fields = line.Split(';');
                table.Rows.Add(fields[0].Trim(), fields.Length > 1 ? fields[1].Trim() : "");
            }
            return table;
        }

        /// <summary>Each row's department, found by its code, gets the row's name; a code not found is added. Returns the departments written.</summary>
        public int importDataTableDepartments(DataTable table)
        {
            int written = 0;
            foreach (DataRow row in table.Rows)
            {
                string code = row["code"].ToString(), name = row["name"].ToString();
                int updated = Repository.Execute("UPDATE Department SET name = @Name, updatedAt = @Now WHERE deletedAt IS NULL AND code = @Code",
                    new { Name = name, Code = code, Now = DateTime.Now });
                written += updated > 0 ? 1 : Repository.Insert(new DepartmentDto { IdDepartment = Guid.NewGuid(), Code = code, Name = name }) ? 1 : 0;
            }
            return written;
        }

        // The one record layout of every SAP file (see the class).
        private static void WriteRecords(string path, DataTable table, bool header = false)
        {
            var lines = table.Rows.Cast<DataRow>().Select(row => string.Join(";", row.ItemArray.Select(Field)));
            if (header)
                lines = new[] { string.Join(";", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }.Concat(lines);
            File.WriteAllLines(path, lines);
        }

        private static string Field(object value)
        {
            switch (value)
            {
                case DateTime date: return date.ToString(date.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                case TimeSpan time: return time.ToString(@"hh\:mm");
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static DataTable Columns(params string[] names)
        {
            DataTable table = new DataTable();
            foreach (string name in names)
                table.Columns.Add(name, typeof(string));
            return table;
        }

        // The rows with every value as the text it has in the files.
        private static DataTable Text(DataTable source)
        {
            DataTable table = Columns(source.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            foreach (DataRow row in source.Rows)
                table.Rows.Add(row.ItemArray.Select(Field).ToArray());
            return table;
        }
    }
}
