using System;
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
    }
}
