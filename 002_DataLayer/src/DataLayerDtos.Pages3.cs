using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Count people

        public bool AddCountPeopleManualValueDto(CountPeopleManualValueDto dto) => GenericRepository.Insert(dto);

        /// <summary>The counter values of the zones' devices in the range, newest first (optionally of one device).</summary>
        public List<DashboardCountPeopleDto> GetDashboardCountPeopleListDto(DateTime start, DateTime end, Guid? idDevices, List<Guid> idAccessZones) =>
            GenericRepository.QueryCustom<DashboardCountPeopleDto>(@"
                SET DATEFORMAT ymd;
                SELECT c.IdCountPeopleManualValues AS IdCountPeople, c.IdDevices, azd.IdAccessZones, az.Name AS Zone, d.Name AS Device,
                       c.Date AS RegisterDate, c.NumberEntries AS EntryValue, c.NumberExits AS ExitValue
                FROM CountPeopleManualValues c
                INNER JOIN Devices d ON d.IdDevices = c.IdDevices
                INNER JOIN AccessZonesDevices azd ON azd.IdDevices = c.IdDevices AND azd.DeletedAt IS NULL
                INNER JOIN AccessZones az ON az.IdAccessZones = azd.IdAccessZones
                WHERE c.DeletedAt IS NULL AND c.Date BETWEEN @Start AND @End AND azd.IdAccessZones IN @Zones" +
                (idDevices.HasValue ? " AND c.IdDevices = @IdDevices" : "") + @"
                ORDER BY c.Date DESC", new { Start = start, End = end, Zones = idAccessZones, IdDevices = idDevices }).ToList();

        #endregion

        #region Access reports

        /// <summary>Access movements of the employees in the range (optionally only on the given devices), by number and date.</summary>
        public List<ReportAccessEmployeeMovementsDto> GetReportAccessEmployeeMovementsListDto(List<Guid> idEmployees, DateTime start, DateTime end, List<Guid> idDevices = null) =>
            GenericRepository.QueryCustom<ReportAccessEmployeeMovementsDto>(@"
                SET DATEFORMAT ymd;
                SELECT e.IdEmployees, e.Number, e.Name, d.Name AS DepartmentName, m.Date, dv.Name AS DeviceName
                FROM Moviments m
                INNER JOIN Employees e ON e.IdEmployees = m.IdEmployee
                LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN Devices dv ON dv.IdDevices = m.Device
                WHERE m.DeletedAt IS NULL AND m.IsAccessMoviment = 1 AND m.IdEmployee IN @Ids AND m.Date BETWEEN @Start AND @End" +
                (idDevices != null ? " AND m.Device IN @Devices" : "") + @"
                ORDER BY e.Number, m.Date", new { Ids = idEmployees, Start = start, End = end, Devices = idDevices }).ToList();

        #endregion
    }
}
