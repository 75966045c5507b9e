using System;
using System.Collections.Generic;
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
                SELECT dv.name AS deviceName, e.number, e.name, d.name AS depName, m.date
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
    }
}
