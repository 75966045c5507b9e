using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Access, device and zone reports

        /// <summary>All access movements of the employees in the range, on every device, with the access zone of the device, by number and date.</summary>
        public List<ReportAccessMovementsDto> GetReportAccessMovementsListDto(List<Guid> idEmployees, DateTime start, DateTime end) =>
            GenericRepository.QueryCustom<ReportAccessMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT e.IdEmployees, e.Number, e.Name, d.Name AS DepartmentName, m.Date, dv.Name AS DeviceName,
                       (SELECT MIN(az.Name) FROM AccessZonesDevices azd INNER JOIN AccessZones az ON az.IdAccessZones = azd.IdAccessZones
                        WHERE azd.IdDevices = m.Device AND azd.DeletedAt IS NULL) AS ZoneName
                FROM Moviments m
                INNER JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.IdEmployee IN @Ids AND m.Date BETWEEN @Start AND @End
                ORDER BY e.Number, m.Date", new { Ids = idEmployees, Start = start, End = end }).ToList();

        /// <summary>
        /// Who is inside: each employee (and, when asked, each visitor) whose last access movement in the range was
        /// on one of the devices, with that movement; a visitor's movements carry his IdVisitors as the employee.
        /// </summary>
        public List<ReportAccessEvacuationDto> GetReportAccessEvacuationListDto(List<Guid> idEmployees, DateTime start, DateTime end, List<Guid> idDevices, bool includeVisitors) =>
            GenericRepository.QueryCustom<ReportAccessEvacuationDto>(@"
                SET DATEFORMAT ymd;
                SELECT m.IdEmployee AS IdEmployees, COALESCE(e.Number, v.Number) AS Number, COALESCE(e.Name, v.Name) AS Name,
                       COALESCE(d.Name, CASE WHEN v.IdVisitors IS NULL THEN NULL ELSE @Visitors END) AS DepartmentName, m.Date, dv.Name AS DeviceName
                FROM Moviments m
                LEFT JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Visitors v ON v.IdVisitors = m.IdEmployee
                LEFT JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.Device IN @Devices AND m.Date BETWEEN @Start AND @End
                  AND (m.IdEmployee IN @Ids" + (includeVisitors ? " OR v.IdVisitors IS NOT NULL" : "") + @")
                  AND m.Date = (SELECT MAX(l.Date) FROM Moviments l WHERE l.IdEmployee = m.IdEmployee AND l.DeletedAt IS NULL AND l.IsAccessMoviment = 1 AND l.Date BETWEEN @Start AND @End)
                ORDER BY Name", new { Ids = idEmployees, Start = start, End = end, Devices = idDevices, Visitors = time.track.resources.Resources.Localization.Resx.Visitors }).ToList();

        /// <summary>The access movements made on the devices in the range, of employees and visitors, by device and date.</summary>
        public List<ReportAccessDeviceMovementsDto> GetReportAccessDeviceMovementsListDto(List<Guid> idDevices, DateTime start, DateTime end) =>
            GenericRepository.QueryCustom<ReportAccessDeviceMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT dv.IdDevices, dv.Name AS DeviceName, COALESCE(e.Number, v.Number) AS Number, COALESCE(e.Name, v.Name) AS Name, d.Name AS DepartmentName, m.Date
                FROM Moviments m
                INNER JOIN Devices dv ON dv.IdDevices = m.Device
                LEFT JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Visitors v ON v.IdVisitors = m.IdEmployee
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.Device IN @Devices AND m.Date BETWEEN @Start AND @End
                ORDER BY dv.Name, m.Date", new { Devices = idDevices, Start = start, End = end }).ToList();

        /// <summary>
        /// The access movements on the devices counted per device, day and hour of the day (H0..H23) and in all;
        /// filter 1 counts only employees' movements, 2 only visitors', any other value all of them.
        /// </summary>
        public List<ReportAccessDeviceHourDto> GetReportAccessDeviceHourListDto(List<Guid> idDevices, DateTime start, DateTime end, int filter)
        {
            var rows = GenericRepository.QueryCustom<ReportAccessDeviceMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT dv.IdDevices, dv.Name AS DeviceName, m.Date
                FROM Moviments m
                INNER JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.Device IN @Devices AND m.Date BETWEEN @Start AND @End" +
                (filter == 1 ? " AND m.IdEmployee IN (SELECT IdEmployees FROM Employees)" : filter == 2 ? " AND m.IdEmployee IN (SELECT IdVisitors FROM Visitors)" : ""),
                new { Devices = idDevices, Start = start, End = end });
            return rows.GroupBy(r => new { r.DeviceName, r.Date.Date }).OrderBy(g => g.Key.DeviceName).ThenBy(g => g.Key.Date).Select(g =>
            {
                var dto = new ReportAccessDeviceHourDto { DeviceName = g.Key.DeviceName, Date = g.Key.Date, Total = g.Count() };
                return PerHour(dto, g.Select(r => (r.Date, 1)));
            }).ToList();
        }

        /// <summary>Sets the dto's H0..H23 to the sums of the values at each hour of the day.</summary>
        private static T PerHour<T>(T dto, IEnumerable<(DateTime date, int value)> values)
        {
            foreach (var hour in values.GroupBy(v => v.date.Hour))
                typeof(T).GetProperty("H" + hour.Key).SetValue(dto, hour.Sum(v => v.value));
            return dto;
        }

        /// <summary>
        /// The people counted on the devices in the range (filter 0 the entries, 1 the exits): a device's counter values
        /// run up through its day, so each value counts the people since the device's previous value of that day.
        /// </summary>
        private List<(Guid IdDevices, string DeviceName, DateTime Date, int Value)> CountPeopleValues(List<Guid> idDevices, DateTime start, DateTime end, int filter) =>
            GenericRepository.QueryCustom<(Guid, string, DateTime, int)>(@"
                SET DATEFORMAT ymd;
                SELECT c.IdDevices, d.Name, c.Date, " + (filter == 1 ? "c.NumberExits" : "c.NumberEntries") + @"
                FROM CountPeopleManualValues c INNER JOIN Devices d ON d.IdDevices = c.IdDevices
                WHERE c.DeletedAt IS NULL AND c.IdDevices IN @Devices AND c.Date BETWEEN @Start AND @End
                ORDER BY d.Name, c.Date", new { Devices = idDevices, Start = start, End = end })
            .GroupBy(v => new { v.Item1, v.Item3.Date })
            .SelectMany(day => day.Select((v, i) => (v.Item1, v.Item2, v.Item3, v.Item4 - (i == 0 ? 0 : day.ElementAt(i - 1).Item4)))).ToList();

        /// <summary>The people counted per device and hour of the day over the range (filter 0 entries, 1 exits), with their total.</summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleListDto(List<Guid> idDevices, DateTime start, DateTime end, int filter) =>
            CountPeopleValues(idDevices, start, end, filter).GroupBy(v => v.DeviceName)
                .Select(g => PerHour(new ReportCountPeopleDto { DeviceName = g.Key, Total = g.Sum(v => v.Value) }, g.Select(v => (v.Date, v.Value)))).ToList();

        /// <summary>The people counted on all the devices per day and hour of the day (filter 0 entries, 1 exits), a row a day with its total.</summary>
        public List<ReportCountPeopleDto> GetReportCountPeopleByDayListDto(List<Guid> idDevices, DateTime start, DateTime end, int filter) =>
            CountPeopleValues(idDevices, start, end, filter).GroupBy(v => v.Date.Date).OrderBy(g => g.Key)
                .Select(g => PerHour(new ReportCountPeopleDto { DeviceName = g.Key.ToString("yyyy-MM-dd"), Total = g.Sum(v => v.Value) }, g.Select(v => (v.Date, v.Value)))).ToList();

        /// <summary>
        /// The zones' occupation through the range: a row at each counter value of a zone's device, the people inside
        /// (the day's entries less exits of all the zone's devices so far) against the zone's capacity, until the next
        /// value; status 1 (full) once the people inside reach the capacity, else 0 (free).
        /// </summary>
        public List<ReportAccessZonesCapacityDto> GetReportAccessZonesCapacityListDto(List<Guid> idAccessZones, DateTime start, DateTime end)
        {
            var values = GenericRepository.QueryCustom<(string, int, Guid, DateTime, int, int)>(@"
                SET DATEFORMAT ymd;
                SELECT az.Name, az.MaxCapacity, c.IdDevices, c.Date, c.NumberEntries, c.NumberExits
                FROM CountPeopleManualValues c
                INNER JOIN AccessZonesDevices azd ON azd.IdDevices = c.IdDevices AND azd.DeletedAt IS NULL
                INNER JOIN AccessZones az ON az.IdAccessZones = azd.IdAccessZones
                WHERE c.DeletedAt IS NULL AND azd.IdAccessZones IN @Zones AND c.Date >= @Start AND c.Date < @End
                ORDER BY az.Name, c.Date", new { Zones = idAccessZones, Start = start, End = end }).ToList();
            var rows = new List<ReportAccessZonesCapacityDto>();
            foreach (var day in values.GroupBy(v => new { v.Item1, v.Item4.Date }))
            {
                var inside = new Dictionary<Guid, int>();
                foreach (var v in day)
                {
                    inside[v.Item3] = v.Item5 - v.Item6;
                    int people = inside.Values.Sum();
                    if (rows.Count > 0 && rows[rows.Count - 1].Name == v.Item1 && rows[rows.Count - 1].CreatedAt.Date == v.Item4.Date)
                        rows[rows.Count - 1].UpdatedAt = v.Item4;
                    rows.Add(new ReportAccessZonesCapacityDto
                    {
                        Name = v.Item1, ActualMaxCapacity = v.Item2, ActualCapacity = people, CreatedAt = v.Item4, UpdatedAt = v.Item4,
                        Status = people >= v.Item2 ? 1 : 0,
                        StatusText = people >= v.Item2 ? time.track.resources.Resources.Localization.Resx.Full : time.track.resources.Resources.Localization.Resx.Free
                    });
                }
            }
            return rows;
        }

        #endregion
    }
}
