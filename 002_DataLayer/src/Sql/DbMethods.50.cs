using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>
        /// Movements made on the listed devices ("'id1','id2'") in the range, with the device's name and the
        /// employee's number, name and department; by device and date when orderByDevice, else by date.
        /// </summary>
        public DataTable GetMovimentsFromDeviceReport(string idDevices, bool orderByDevice, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT dv.name AS deviceName, e.idEmployees, e.number, e.name, d.name AS depName, m.date
                FROM Moviments m
                INNER JOIN Devices dv ON dv.idDevices = m.device
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE m.deletedAt IS NULL AND m.device IN @Devices AND m.date BETWEEN @Start AND @End
                ORDER BY " + (orderByDevice ? "dv.name, m.date" : "m.date"), new { Devices = IdList(idDevices), Start = startDate, End = endDate });

        /// <summary>The movements made in the zones in the range, with the zone's and device's names and the employee's number and name, by employee and date.</summary>
        public DataTable GetMovimentsFromZones(List<Guid> idZones, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT m.idZones, z.name AS zone, e.idEmployees, e.number, e.name, m.date, dv.name AS deviceName
                FROM Moviments m
                INNER JOIN Zones z ON z.idZones = m.idZones
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.idZones IN @Zones AND m.date BETWEEN @Start AND @End
                ORDER BY e.number, m.date", new { Zones = idZones, Start = startDate, End = endDate });

        /// <summary>A reading from this temperature up (in °C) is elevated.</summary>
        public const double ElevatedTemperature = 37.5;

        /// <summary>
        /// The temperatures the devices recorded with the employees' movements in the range: filter 0 and 3 all of them,
        /// 1 and 4 the elevated ones, 2 and 5 the normal ones. Filters 0-2 give each reading (number, name, depName,
        /// date, deviceName, temperature); 3-5 the totals of each employee (number, name, depName, readings, maxTemperature).
        /// </summary>
        public DataTable GetTemperatureRecord(int filter, DateTime startDate, DateTime endDate)
        {
            string readings = @"
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                LEFT JOIN Devices dv ON dv.idDevices = m.device
                WHERE m.deletedAt IS NULL AND m.temperature IS NOT NULL AND m.date BETWEEN @Start AND @End" +
                (filter % 3 == 1 ? " AND m.temperature >= @Elevated" : filter % 3 == 2 ? " AND m.temperature < @Elevated" : "");
            return repository.QueryDataTable("SET DATEFORMAT ymd; " + (filter < 3
                ? "SELECT e.number, e.name, d.name AS depName, m.date, dv.name AS deviceName, m.temperature" + readings + " ORDER BY m.date, e.number"
                : "SELECT e.number, e.name, d.name AS depName, COUNT(*) AS readings, MAX(m.temperature) AS maxTemperature" + readings + " GROUP BY e.number, e.name, d.name ORDER BY e.number"),
                new { Start = startDate, End = endDate, Elevated = ElevatedTemperature });
        }

        /// <summary>The movement types of an entry (work, break, extra hours): a teleworker whose last movement is one of them is working.</summary>
        private static readonly Guid[] TeleworkEntries = { new Guid("47dbbf47-5a16-4c7b-85eb-f85f88e83cce"), new Guid("e1129b5a-e175-4e50-8a4c-01a4f89d5a53"), new Guid("efbee471-0088-4938-b963-2d3ef7b63a55") };

        /// <summary>Telework movements are those sent with pictures (TeleworkPictures); the columns the telework pages read.</summary>
        private const string TeleworkMovements = @"
                SELECT m.idMoviments, e.idEmployees, e.number, e.name, m.date, m.movimentType, '' AS mtName, m.latitude, m.longitude, d.name AS profile,
                       (SELECT COUNT(*) FROM TeleworkPictures p WHERE p.idMoviments = m.idMoviments AND p.deletedAt IS NULL) AS totalImages
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                LEFT JOIN Department d ON d.idDepartment = e.idDepartment
                WHERE m.deletedAt IS NULL AND EXISTS (SELECT 1 FROM TeleworkPictures p WHERE p.idMoviments = m.idMoviments AND p.deletedAt IS NULL)";

        /// <summary>The telework movements of the listed employees ("'id1','id2'") in the range, by date.</summary>
        public DataTable GetMovimentsTeleworkIdEmployees(string idEmployees, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable("SET DATEFORMAT ymd; " + TeleworkMovements + " AND m.idEmployee IN @Ids AND m.date BETWEEN @Start AND @End ORDER BY m.date",
                new { Ids = IdList(idEmployees), Start = startDate, End = endDate });

        /// <summary>The movements of the listed employees in the range that carry telework pictures.</summary>
        public DataTable GetTeleworkPictures(string idEmployees, DateTime startDate, DateTime endDate) => GetMovimentsTeleworkIdEmployees(idEmployees, startDate, endDate);

        /// <summary>The last telework movements (at most count), newest first: of one employee, or of every employee in the range.</summary>
        public DataTable GetLastEmployeeMovimentsTelework(string idEmployee, int count) =>
            repository.QueryDataTable("SET DATEFORMAT ymd; SELECT TOP " + count + " * FROM (" + TeleworkMovements + " AND m.idEmployee = @Id) t ORDER BY date DESC", new { Id = Guid.Parse(idEmployee) });

        public DataTable GetLastMovimentsTelework(int count, string idUser, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable("SET DATEFORMAT ymd; SELECT TOP " + count + " * FROM (" + TeleworkMovements + " AND m.date BETWEEN @Start AND @End) t ORDER BY date DESC", new { Start = startDate, End = endDate });

        /// <summary>The teleworkers working now: those whose last telework movement of today is an entry.</summary>
        public int GetTelewrokUsersOnline() =>
            GetLastMovimentsTelework(int.MaxValue, null, DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1)).Rows.Cast<DataRow>()
                .GroupBy(r => r["idEmployees"].ToString()).Count(g => g.First()["movimentType"] is Guid type && TeleworkEntries.Contains(type));

        /// <summary>
        /// The pictures sent with a telework movement (date, the employee's number, imageName, imageBytes, and the url and
        /// portalURL the page fills), oldest first: filter 1 only the last one, else all of them.
        /// </summary>
        public DataTable GetTeleworkPicturesByMovement(string idMoviments, int filter)
        {
            var pictures = repository.QueryDataTable(@"
                SELECT p.idTeleworkPictures, p.date, e.number, e.name, p.imageName, p.imageBytes, '' AS url, '' AS portalURL
                FROM TeleworkPictures p
                INNER JOIN Moviments m ON m.idMoviments = p.idMoviments
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                WHERE p.deletedAt IS NULL AND p.idMoviments = @Id ORDER BY p.date", new { Id = Guid.Parse(idMoviments) });
            while (filter == 1 && pictures.Rows.Count > 1) pictures.Rows.RemoveAt(0);
            return pictures;
        }
    }
}
