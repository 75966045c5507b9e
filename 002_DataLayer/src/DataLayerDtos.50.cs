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

        #endregion
    }
}
