/*
 * Reads and writes employee biometric and credential records, per-device user, visitor, command
 * and movement records, entry counts and schedule changes for one partial of DataLayerDtos. Each
 * read builds a SQL string with its filter values interpolated into it, prefixed by SET DATEFORMAT
 * ymd, and passes it to GenericRepository, which maps rows to DTOs. Soft-deleted rows are left out
 * by requiring deletedAt IS NULL on every table a query names. The Add methods insert the
 * credential row first and create the employee link only after that insert succeeds.
 */
using Dapper;
using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils.ViewModels;

namespace DataLayer;

public partial class DataLayerDtos
{

    /// <summary>
    /// Counts each employee once per zone among entry movements in the range, so an employee
    /// entering the same zone three times adds 1 to that zone, while entering two zones adds 1 to
    /// each; zones with no entries produce no row.
    /// </summary>
    public List<TotalDistinctEntriesByZonesViewModel> GetTotalDistinctEntriesByZones(DateTime startDate, DateTime endDate)
    {
        // BETWEEN includes both ends, and the dates are written as yyyy-MM-dd HH:mm:ss so that SET
        // DATEFORMAT ymd reads them as year, month, day; only the three entry movement types are
        // counted.
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT z.name, COUNT(DISTINCT m.idEmployee) AS total
                FROM Moviments m
                INNER JOIN Zones z ON m.idZones = z.idZones
                WHERE m.deletedAt IS NULL AND z.deletedAt IS NULL
                  AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                  AND m.movimentType IN ('{Oids.idMovimentsTypeEntryWork}', '{Oids.idMovimentsTypeEntryAfterBreak}', '{Oids.idMovimentsTypeEntryExtraHours}')
                GROUP BY z.name";

        // Grouping is by name, so two zones sharing a name yield one row whose count is distinct
        // across both.
        return GenericRepository.QueryCustom<TotalDistinctEntriesByZonesViewModel>(sql).ToList();
    }

    /// <summary>
    /// Same count as by zone, but the movement is matched to a device through its device column and
    /// grouped by device name, so same-named devices merge into one row.
    /// </summary>
    public List<TotalDistinctEntriesByDevicesViewModel> GetTotalDistinctEntriesByDevices(DateTime startDate, DateTime endDate)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT d.name, COUNT(DISTINCT m.idEmployee) AS total
                FROM Moviments m
                INNER JOIN Devices d ON m.device = d.idDevices
                WHERE m.deletedAt IS NULL AND d.deletedAt IS NULL
                  AND m.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}'
                  AND m.movimentType IN ('{Oids.idMovimentsTypeEntryWork}', '{Oids.idMovimentsTypeEntryAfterBreak}', '{Oids.idMovimentsTypeEntryExtraHours}')
                GROUP BY d.name";

        return GenericRepository.QueryCustom<TotalDistinctEntriesByDevicesViewModel>(sql).ToList();
    }

    //FACE//
    public bool AddFaceDtoByEmployee(FaceDto dto, Guid idEmployee)
    {
        // The returned value reflects only this insert; the link row is created only when it
        // returns true, so a failed insert leaves no link to the employee.
        bool returnValue = GenericRepository.Insert(dto);

        if (returnValue)
            AddEmployeeFaceDto(new EmployeeFaceDto{ IdEmployees = idEmployee, IdFace = dto.IdFace });
        
        return returnValue;
    }

    /// <summary>
    /// A face is returned only when both the face row and its EmployeesFace link are not
    /// soft-deleted; an employee with no links yields an empty list.
    /// </summary>
    public List<FaceDto> GetFaceDtoByEmployee(Guid idEmployee)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM Face f
                JOIN EmployeesFace ef ON ef.idFace = f.idFace
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{idEmployee}';";

        return GenericRepository.QueryCustom<FaceDto>(sql).ToList();
    }
    //FACE VISIBLE LIGHT//
    public bool AddFaceVisibleLightDtoByEmployee(FaceVisibleLightDto dto, Guid idEmployee)
    {
        // Same insert-then-link order as for faces, using the visible-light face id.
        bool returnValue = GenericRepository.Insert(dto);

        if (returnValue)
            AddEmployeeFaceVisibleLightDto(new EmployeeFaceVisibleLightDto { IdEmployees = idEmployee, IdFaceVisibleLight = dto.IdFaceVisibleLight });

        return returnValue;
    }
    /// <summary>
    /// Visible-light faces are reached through the EmployeesFaceVisibleLight link table, with both
    /// sides required to be live.
    /// </summary>
    public List<FaceVisibleLightDto> GetFaceVisibleLightDtoByEmployee(Guid idEmployee)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM FaceVisibleLight f
                JOIN EmployeesFaceVisibleLight ef ON ef.idFaceVisibleLight = f.idFaceVisibleLight
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{idEmployee}';";

        return GenericRepository.QueryCustom<FaceVisibleLightDto>(sql).ToList();
    }

    //FINGERPRINT//
    public bool AddFingerPrintDtoByEmployee(FingerPrintDto dto, Guid idEmployee)
    {
        // Insert first, then link the fingerprint id to the employee only on success.
        bool returnValue = GenericRepository.Insert(dto);

        if (returnValue)
            AddEmployeeFingerPrintDto(new EmployeeFingerPrintDto { IdEmployees = idEmployee, IdFingerPrint = dto.IdFingerPrint });

        return returnValue;
    }
    /// <summary>
    /// Fingerprints come through the EmployeesFingerPrint link table, with both rows required to be
    /// live.
    /// </summary>
    public List<FingerPrintDto> GetFingerPrintDtoByEmployee(Guid idEmployee)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT f.*
                FROM FingerPrint f
                JOIN EmployeesFingerPrint ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL
                AND ef.idEmployees = '{idEmployee}';";

        return GenericRepository.QueryCustom<FingerPrintDto>(sql).ToList();
    }

    //BIO PHOTO//
    public bool AddBioPhotoDtoByEmployee(BioPhotoDto dto, Guid idEmployee)
    {
        // Insert first, then link the bio photo id to the employee only on success.
        bool returnValue = GenericRepository.Insert(dto);

        if (returnValue)
            AddEmployeeBioPhotoDto(new EmployeeBioPhotoDto { IdEmployees = idEmployee, IdBioPhoto = dto.IdBioPhoto });

        return returnValue;
    }
    /// <summary>
    /// Bio photos come through the EmployeesBioPhoto link table, with both rows required to be
    /// live.
    /// </summary>
    public List<BioPhotoDto> GetBioPhotoDtoByEmployee(Guid idEmployee)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT b.*
                FROM BioPhoto b
                JOIN EmployeesBioPhoto eb ON eb.idBioPhoto = b.idBioPhoto
                WHERE b.deletedAt IS NULL AND eb.deletedAt IS NULL
                AND eb.idEmployees = '{idEmployee}';";

        return GenericRepository.QueryCustom<BioPhotoDto>(sql).ToList();
    }

    //PALM
    public List<PalmDto> GetPalmDtoByEmployee(Guid idEmployee)
    {
        // Unlike the other credentials, palm rows carry idEmployees themselves, so no link table
        // is joined.
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Palm 
                WHERE deletedAt IS NULL 
                AND idEmployees = '{idEmployee}';";

        return GenericRepository.QueryCustom<PalmDto>(sql).ToList();
    }

    //RFID CARD//
    public bool AddRfidCardDtoByEmployee(RfidCardDto dto, Guid idEmployee)
    {
        // Insert first, then link the RFID card id to the employee only on success.
        bool returnValue = GenericRepository.Insert(dto);

        if (returnValue)
            AddEmployeeRfidCardDto(new EmployeeRfidCardDto { IdEmployees = idEmployee, IdRfidCards = dto.IdRfidCards });

        return returnValue;
    }
    public List<RfidCardDto> GetRfidCardDtoByEmployee(Guid idEmployee)
    {
        // Cards come through the EmployeesRfidCards link table, with both rows required to be
        // live.
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT c.*
                FROM RfidCards c
                JOIN EmployeesRfidCards ec ON ec.idRfidCards = c.idRfidCards
                WHERE c.deletedAt IS NULL AND ec.deletedAt IS NULL
                AND ec.idEmployees = '{idEmployee}';";

        return GenericRepository.QueryCustom<RfidCardDto>(sql).ToList();
    }

    public UserInDeviceDto GetUserInDeviceDtoByEmployeeAndDevice(Guid idEmployee, Guid idDevice)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM UsersInDevice
                WHERE deletedAt IS NULL
                AND Id_Employees = '{idEmployee}'
                AND Id_Device = '{idDevice}';";

        // Yields null when no live row matches the pair; with several matches, the first row the
        // database returns is used, since there is no ORDER BY.
        return GenericRepository.QueryCustom<UserInDeviceDto>(sql).FirstOrDefault();
    }

    public VisitorInDeviceDto GetVisitorInDeviceDtoByVisitorAndDevice(Guid idVisitor, Guid idDevice)
    {
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM VisitorsInDevice
                WHERE deletedAt IS NULL
                AND IdVisitors = '{idVisitor}'
                AND IdDevices = '{idDevice}';";

        // Same lookup for visitors, with null on no match; the columns here are IdVisitors and
        // IdDevices.
        return GenericRepository.QueryCustom<VisitorInDeviceDto>(sql).FirstOrDefault();
    }

    public List<CommandsDeviceDto> GetCommandsDeviceDtoByDevice(Guid idDevice, bool all)
    {
        // When all is false, only commands not done and either never updated or last updated more
        // than 600 seconds before local now are kept: at 12:00:00 the cutoff is 11:50:00, so a
        // command updated at 11:55 is skipped and one updated at 11:49 is returned.
        string sqlAll = all ? "" : " AND done = 0 AND (updatedAt IS NULL OR updatedAt < '" + SharedUtils.DateTimeToString(DateTime.Now.AddSeconds(-600), "yyyy-MM-dd HH:mm:ss") + "') ";

        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM CommandsDevices 
                WHERE deletedAt IS NULL 
                AND idDevices = '{idDevice}' {sqlAll};";

        return GenericRepository.QueryCustom<CommandsDeviceDto>(sql).ToList();
    }

    public List<MovimentFromDeviceDto> GetMovimentFromDeviceDtoByDevice(Guid idDevice)
    {
        // Every live movement row for the device is returned, with no date filter.
        string sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM MovimentsFromDevice 
                WHERE deletedAt IS NULL 
                AND idDevices = '{idDevice}';";

        return GenericRepository.QueryCustom<MovimentFromDeviceDto>(sql).ToList();
    }

    public List<ScheduleChangeViewModel> GetScheduleChangeViewModel(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate) 
    {
        // A null or empty list returns an empty result without querying, which also avoids an
        // empty IN () list that SQL Server rejects.
        if (idEmployeesList == null || !idEmployeesList.Any())
            return new List<ScheduleChangeViewModel>();
        
        // The empty Split1 and Split2 columns mark where each row is cut into three objects. With
        // LEFT JOIN, a change with no matching schedule still passes the s1/s2 deletedAt IS NULL
        // tests, because those columns are null when nothing joined.
        string sql = @$"
                SET DATEFORMAT ymd;

                SELECT sc.*, '' AS Split1, s1.*, '' AS Split2, s2.*
                FROM SchedulesChanges sc
                LEFT JOIN Schedules s1 ON s1.idSchedules = sc.idScheduleBefore
                LEFT JOIN Schedules s2 ON s2.idSchedules = sc.idScheduleAfter

                WHERE sc.deletedAt IS NULL AND s1.deletedAt IS NULL AND s2.deletedAt IS NULL 
                AND sc.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' 
                AND sc.idEmployee IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})
                ORDER BY sc.date;
            ";

        // The type order must match the column groups in the SELECT (change, before, after), and
        // the split names must match the marker aliases.
        var result = GenericRepository.QueryMultipleObjects<ScheduleChangeViewModel>(
            sql,
            new[] { typeof(ScheduleChangeDto), typeof(ScheduleDto), typeof(ScheduleDto) },
            objects =>
            {
                // Each index matches the position of its type in the types array.
                var scheduleChange = (ScheduleChangeDto)objects[0];
                var scheduleBefore = (ScheduleDto)objects[1];
                var scheduleAfter = (ScheduleDto)objects[2];

                return new ScheduleChangeViewModel()
                {
                    ScheduleChange = scheduleChange,
                    ScheduleBefore = scheduleBefore,
                    ScheduleAfter = scheduleAfter
                };
            },
            null,
            "Split1,Split2").ToList();

        return result;
    }
}
