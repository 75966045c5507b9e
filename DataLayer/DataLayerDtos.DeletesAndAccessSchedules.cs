/*
 * Soft-deletes rows in many link, biometric, schedule and device tables, and reads active
 * time-zone schedules, group memberships and absences. Each delete method builds one shared
 * FROM/WHERE fragment limited to rows whose deletedAt is NULL. It puts an UPDATE in front of that
 * fragment to stamp deletedAt with the current time, and a SELECT in front of it to read the same
 * rows. Both scripts, together with a key column name and a table name, go to
 * GenericRepository.UpdateDeleteCustom, whose bool is returned. Each read builds a single SELECT
 * and turns the result of GenericRepository.QueryCustom into a list. Every script starts with SET
 * DATEFORMAT ymd, so SQL Server reads the yyyy-MM-dd HH:mm:ss literals made by SharedUtils as
 * year-month-day whatever the session language.
 */
using DataLayer.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Soft-deletes every active geofence row of one zone; rows that already have a deletedAt
        /// fall outside the filter, so calling this twice stamps no row a second time.
        /// </summary>
        public bool DeleteZoneGeofenceByZone(Guid idZones)
        {
            // The fragment starts with FROM and ends with a semicolon, so the same text can follow
            // either UPDATE...SET or SELECT and still close the statement; T-SQL needs this UPDATE
            // alias ... FROM form to update through the alias ud.
            var queryBase = $@"
                FROM ZonesGeofences as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idZones = '{idZones}';";
            // The timestamp is formatted in the application while the script is built, so all rows
            // hit by one call share one deletedAt value, taken from the application clock rather
            // than the database server's.
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            // Uses the exact filter of the update, so both scripts name the same rows; how and
            // when UpdateDeleteCustom runs this second script is decided inside the repository.
            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            // The repository's bool is passed straight back; no row count is checked here, so the
            // meaning of true or false comes from UpdateDeleteCustom alone.
            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "id", "ZonesGeofences", queryBack);
            return response;

        }


        /// <summary>
        /// Soft-deletes the employee links of one RFID card and then, only if that step reports
        /// success, removes the card record through DeleteRfidCardDto with the same id.
        /// </summary>
        public bool DeleteEmployeeRfidCardByRfidCard(Guid idRfidCards)
        {

            var queryBase = $@"
                FROM EmployeesRfidCards as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idRfidCards = '{idRfidCards}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            // The key column and table name name the link table EmployeesRfidCards, not the card
            // table; the card itself is handled separately below.
            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesRfidCards", "EmployeesRfidCards", queryBack);

            // The links are removed before the card, and a false result ends the method, so the
            // card is left untouched when its links were not removed.
            if(response == true)
            {
                // Any result DeleteRfidCardDto may give is not examined; once the links are
                // stamped, this method reports true.
                DeleteRfidCardDto(idRfidCards);
                return true;
            }
            else
            {
                return false;
            }
            

        }

        /// <summary>
        /// Soft-deletes the active picture rows of one employee; this table is filtered on
        /// idEmployee, whereas the fingerprint, face, bio photo and palm tables below are filtered
        /// on idEmployees.
        /// </summary>
        public bool DeleteEmployeePictureByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM EmployeesPicture as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployee = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesPictures", "EmployeesPicture", queryBack);
            return response;

        }

        

        /// <summary>
        /// Soft-deletes the active picture rows of one visitor, matching on the idVisitors column
        /// of VisitorsPicture.
        /// </summary>
        public bool DeleteVisitorPictureByVisitor(Guid idVisitor)
        {

            var queryBase = $@"
                FROM VisitorsPicture as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idVisitors = '{idVisitor}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idVisitorsPictures", "VisitorsPicture", queryBack);
            return response;

        }




        /// <summary>
        /// Soft-deletes all active fingerprint rows of the employee; every finger row of that
        /// employee is stamped together, because no narrower filter exists.
        /// </summary>
        public bool DeleteEmployeeFingerPrintByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM EmployeesFingerPrint as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesFingerPrint", "EmployeesFingerPrint", queryBack);
            return response;

        }

        /// <summary>
        /// Soft-deletes every active face row of the employee in EmployeesFace.
        /// </summary>
        public bool DeleteEmployeeFaceByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM EmployeesFace as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesFace", "EmployeesFace", queryBack);
            return response;

        }

        /// <summary>
        /// Soft-deletes every active bio photo row of the employee; it follows the same pattern as
        /// the face method but works on its own table.
        /// </summary>
        public bool DeleteEmployeeBioPhotoByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM EmployeesBioPhoto as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesBioPhoto", "EmployeesBioPhoto", queryBack);
            return response;

        }

        /// <summary>
        /// Soft-deletes the visible-light face rows of the employee; these sit in
        /// EmployeesFaceVisibleLight, apart from EmployeesFace, so clearing all face data takes
        /// both calls.
        /// </summary>
        public bool DeleteEmployeeFaceVisibleLightPhotoByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM EmployeesFaceVisibleLight as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesFaceVisibleLight", "EmployeesFaceVisibleLight", queryBack);
            return response;

        }


        /// <summary>
        /// Soft-deletes every active palm row of the employee in the Palm table.
        /// </summary>
        public bool DeletePalmByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM Palm as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idPalm", "Palm", queryBack);
            return response;

        }


        /// <summary>
        /// Soft-deletes all active hour-package rows of the employee with no date limit, so past
        /// and future packages are stamped alike.
        /// </summary>
        public bool DeleteHourPackageByEmployee(Guid idEmployee)
        {
            var queryBase = $@"
                FROM HoursPackage as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployee = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idHoursPackage", "HoursPackage", queryBack);
            return response;
        }

        /// <summary>
        /// Works on the separate HoursPackageResume table; neither hour-package method calls the
        /// other, so clearing both packages and their summaries needs both calls.
        /// </summary>
        public bool DeleteHourPackageResumeByEmployee(Guid idEmployee)
        {

            var queryBase = $@"
                FROM HoursPackageResume as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployee = '{idEmployee}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idHoursPackageResume", "HoursPackageResume", queryBack);
            return response;

        }

        /// <summary>
        /// Soft-deletes the employee's schedules on one time zone whose range overlaps the range
        /// from startDate to endDate, ends included.
        /// </summary>
        public bool DeleteTimeZoneEmployeeScheduleByEmployeeAndTimeZone(Guid idEmployee, Guid idTimeZones, DateTime startDate, DateTime endDate)
        {
            // The three OR branches together catch every overlapping row. Example with a request
            // from 08:00 to 12:00 on one day: a row from 09:00 to 10:00 lies inside the range;
            // rows from 06:00 to 09:00 or from 06:00 to 14:00 contain 08:00; a row from 11:00 to
            // 14:00 contains 12:00; a row from 12:00 to 13:00 also matches, because BETWEEN
            // includes its ends; a row from 13:00 to 15:00 does not match.
            var queryBase = $@"
                FROM TimeZonesEmployeesSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{idEmployee}' AND ud.idTimeZones = '{idTimeZones}'  
                AND ( (ud.startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND ud.endDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')
                    OR
                    ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                );";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            // The primary key column name idTimeZonesEmployeesSchedules goes to the repository
            // along with both scripts.
            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTimeZonesEmployeesSchedules", "TimeZonesEmployeesSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Works like the employee version, but for group schedules: it matches on idGroups and
        /// idTimeZones and uses the same inclusive overlap test.
        /// </summary>
        public bool DeleteTimeZoneGroupScheduleByGroupAndTimeZones(Guid idGroups, Guid idTimeZones, DateTime startDate, DateTime endDate)
        {
            // The start and end literals each appear twice and are formatted separately, with the
            // same pattern every time, so all comparisons see the same text.
            var queryBase = $@"
                FROM TimeZonesGroupsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idGroups = '{idGroups}' AND ud.idTimeZones = '{idTimeZones}'  
                AND ( (ud.startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND ud.endDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')
                    OR
                    ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                );";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTimeZonesGroupsSchedules", "TimeZonesGroupsSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Visitor form of the time-zone schedule delete; it matches on idVisitors and idTimeZones
        /// with the same overlap rule.
        /// </summary>
        public bool DeleteTimeZoneVisitorScheduleByVisitorAndTimeZone(Guid idVisitors, Guid idTimeZones, DateTime startDate, DateTime endDate)
        {
            var queryBase = $@"
                FROM TimeZonesVisitorsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{idVisitors}' AND ud.idTimeZones = '{idTimeZones}'  
                AND ( (ud.startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND ud.endDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')
                    OR
                    ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                );";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTimeZonesVisitorsSchedules", "TimeZonesVisitorsSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Removes overlapping employee schedules on one device instead of one time zone;
        /// doorsInbio can narrow the match to certain doors.
        /// </summary>
        public bool DeleteTimeZoneEmployeeScheduleByEmployeeAndDevice(Guid idEmployee, Guid idDevices, DateTime startDate, DateTime endDate, int doorsInbio)
        {
            // Stays empty when doorsInbio is zero or negative, so then every door's schedule on
            // the device is matched.
            var queryOption = "";
            if (doorsInbio > 0)
            {
                // A positive doorsInbio is turned into an IN list by
                // SharedUtils.GetDoorsInbioToQuery; the column is written without the ud alias,
                // which works because only one table is in the FROM.
                queryOption = "AND doorsInBio in (" + SharedUtils.GetDoorsInbioToQuery(doorsInbio) + ")";
            }
            // queryOption sits after the closing parenthesis of the overlap test and before the
            // semicolon, so it ANDs with the whole test instead of one OR branch.
            var queryBase = $@"
                FROM TimeZonesEmployeesSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{idEmployee}' AND ud.idDevices = '{idDevices}'  
                AND ( (ud.startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND ud.endDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')
                    OR
                    ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                ) {queryOption};";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTimeZonesEmployeesSchedules", "TimeZonesEmployeesSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Group form of the device-based delete; it uses the same door-filter rule and places the
        /// option the same way.
        /// </summary>
        public bool DeleteTimeZoneGroupScheduleByGroupAndDevice(Guid idGroups, Guid idDevices, DateTime startDate, DateTime endDate, int doorsInbio)
        {
            // With doorsInbio at zero or less, the empty option leaves the WHERE ending straight
            // after the overlap test.
            var queryOption = "";
            if (doorsInbio > 0)
            {
                queryOption = "AND doorsInBio in (" + SharedUtils.GetDoorsInbioToQuery(doorsInbio) + ")";
            }
            var queryBase = $@"
                FROM TimeZonesGroupsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idGroups = '{idGroups}' AND ud.idDevices = '{idDevices}'  
                AND ( (ud.startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND ud.endDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')
                    OR
                    ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                ) {queryOption};";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTimeZonesGroupsSchedules", "TimeZonesGroupsSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Visitor form of the device-based delete, keyed on idVisitors and idDevices.
        /// </summary>
        public bool DeleteTimeZoneVisitorScheduleByVisitorAndDevice(Guid idVisitors, Guid idDevices, DateTime startDate, DateTime endDate, int doorsInbio)
        {
            var queryOption = "";
            if (doorsInbio > 0)
            {
                queryOption = "AND doorsInBio in (" + SharedUtils.GetDoorsInbioToQuery(doorsInbio) + ")";
            }

            // The fragment is reused word for word by the UPDATE and the SELECT, so the door
            // filter applies to both.
            var queryBase = $@"
                FROM TimeZonesVisitorsSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{idVisitors}' AND ud.idDevices = '{idDevices}'  
                AND ( (ud.startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND ud.endDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}')
                    OR
                    ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                    OR
                    ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' BETWEEN ud.startDate AND ud.endDate)
                ) {queryOption};";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTimeZonesVisitorsSchedules", "TimeZonesVisitorsSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Returns the employee's active schedules on one device that cover a single instant:
        /// startDate &lt;= date &lt;= endDate, both ends included, so a schedule ending exactly at
        /// date still counts. There is no time-zone filter, and the result is an empty list when
        /// nothing matches.
        /// </summary>
        public List<TimeZoneEmployeeScheduleDto> GetTimeZoneEmployeeScheduleListDtoByEmployeeAndDevice(Guid idEmployee, Guid idDevice, DateTime date)
        {

            var pageSql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TimeZonesEmployeesSchedules
                WHERE deletedAt IS NULL
                  AND idEmployees = '{idEmployee}'
                  AND idDevices = '{idDevice}'
                  AND startDate <= '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}'
                  AND endDate >= '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}';";

            // Values are written into the SQL text, so no parameter object is passed; ToList runs
            // the query and gives the caller a list it can enumerate more than once.
            var result = this.GenericRepository.QueryCustom<TimeZoneEmployeeScheduleDto>(pageSql, null).ToList();

            return result;
        }

        /// <summary>
        /// Same single-instant lookup for a visitor's schedules on one device.
        /// </summary>
        public List<TimeZoneVisitorScheduleDto> GetTimeZoneVisitorScheduleListDtoByVisitorAndDevice(Guid idVisitor, Guid idDevice, DateTime date)
        {

            var pageSql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TimeZonesVisitorsSchedules
                WHERE deletedAt IS NULL
                  AND idVisitors = '{idVisitor}'
                  AND idDevices = '{idDevice}'
                  AND startDate <= '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}'
                  AND endDate >= '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}';";

            var result = this.GenericRepository.QueryCustom<TimeZoneVisitorScheduleDto>(pageSql, null).ToList();

            return result;
        }


        /// <summary>
        /// Returns the groups of an employee; both the group and the membership row must be active.
        /// The inner join yields one row per active membership, so a group linked twice appears
        /// twice.
        /// </summary>
        public List<GroupDto> GetGroupListDtoByEmployee(Guid idEmployee)
        {

            var pageSql = $@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM Groups g
                INNER JOIN EmployeesGroups eg ON eg.idGroups = g.idGroups
                WHERE g.deletedAt IS NULL AND eg.deletedAt IS NULL
                  AND eg.idEmployees = '{idEmployee}';";
            var result = this.GenericRepository.QueryCustom<GroupDto>(pageSql, null).ToList();

            return result;
        }

        /// <summary>
        /// Same membership lookup through VisitorsGroups; a soft-deleted group or a soft-deleted
        /// membership leaves the group out.
        /// </summary>
        public List<GroupDto> GetGroupListDtoByVisitor(Guid idVisitor)
        {

            var pageSql = $@"
                SET DATEFORMAT ymd;
                SELECT g.*
                FROM Groups g
                INNER JOIN VisitorsGroups vg ON vg.idGroups = g.idGroups
                WHERE g.deletedAt IS NULL AND vg.deletedAt IS NULL
                  AND vg.idVisitors = '{idVisitor}';";
            var result = this.GenericRepository.QueryCustom<GroupDto>(pageSql, null).ToList();

            return result;
        }

        /// <summary>
        /// Returns one group's active schedules on one device that contain date, ends included;
        /// callers can combine it with GetGroupListDtoByEmployee to reach schedules inherited
        /// through groups.
        /// </summary>
        public List<TimeZoneGroupScheduleDto> GetTimeZoneGroupScheduleListDtoByGroupAndDevice(Guid idGroup, Guid idDevice, DateTime date)
        {

            var pageSql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM TimeZonesGroupsSchedules
                WHERE deletedAt IS NULL
                  AND idGroups = '{idGroup}'
                  AND idDevices = '{idDevice}'
                  AND startDate <= '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}'
                  AND endDate >= '{SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss")}';";

            var result = this.GenericRepository.QueryCustom<TimeZoneGroupScheduleDto>(pageSql, null).ToList();

            return result;
        }

        /// <summary>
        /// Soft-deletes the group access schedule rows of one time zone dated at or after fromDate;
        /// earlier rows stay active.
        /// </summary>
        public bool DeleteGroupAccessScheduleByTimeZone(Guid idTimeZones,DateTime fromDate)
        {
            // The full timestamp is compared, not just the day: with fromDate at 09:00, a row
            // dated 08:00 that same day is kept, while one at 09:00 or later is stamped.
            var queryBase = $@"
                FROM GroupsAccessSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idTimeZones = '{idTimeZones}' AND ud.date >= '{SharedUtils.DateTimeToString(fromDate, "yyyy-MM-dd HH:mm:ss")}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idGroupsAccessSchedules", "GroupsAccessSchedules", queryBack);
            return response;
        }

        /// <summary>
        /// Filters only on idEmployees, so every active access schedule row of the employee is
        /// stamped, whatever its time zone or date.
        /// </summary>
        public bool DeleteEmployeeAccessScheduleByTimeZone(Guid idEmployees )
        {
            var queryBase = $@"
                FROM EmployeesAccessSchedules as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idEmployees = '{idEmployees}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idEmployeesAccessSchedules", "EmployeesAccessSchedules", queryBack);
            return response;
        }


        /// <summary>
        /// Soft-deletes all active door rows of the visitor at once.
        /// </summary>
        public bool DeleteVisitorDoorByVisitor(Guid idVisitor)
        {
            var queryBase = $@"
                FROM VisitorsDoors as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitors = '{idVisitor}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idVisitorsDoors", "VisitorsDoors", queryBack);
            return response;
        }


        /// <summary>
        /// Matches only on idVisitorsUnder, so only rows where the visitor is on that side of the
        /// association are stamped.
        /// </summary>
        public bool DeleteVisitorAssociationByVisitor(Guid idVisitor)
        {

            var queryBase = $@"
                FROM VisitorsAssociations as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idVisitorsUnder = '{idVisitor}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idVisitorsAssociations", "VisitorsAssociations", queryBack);
            return response;
        }

        /// <summary>
        /// Soft-deletes every active extra-hour type row tied to the country.
        /// </summary>
        public bool DeleteTypeExtraHourByCountry(Guid idCountry)
        {
            var queryBase = $@"
                FROM TypeExtraHoursByCountry as ud
                WHERE ud.deletedAt IS NULL 
                AND ud.idCountry = '{idCountry}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idTypeExtraHoursByCountry", "TypeExtraHoursByCountry", queryBack);
            return response;
        }

        /// <summary>
        /// Soft-deletes every active employee link of one warning document, matching on
        /// idWarningsDocuments.
        /// </summary>
        public bool DeleteWarningDocumentEmployeeDtoByWarningDocument(Guid idWarningsDocuments)
        {

            var queryBase = $@"
                FROM WarningsDocumentsEmployees as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idWarningsDocuments = '{idWarningsDocuments}';";
            var queryUpdate = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'
                " + queryBase;

            var queryBack = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + queryBase;

            var response = this.GenericRepository.UpdateDeleteCustom(queryUpdate, "idWarningsDocuments", "WarningsDocumentsEmployees", queryBack);
            return response;

        }


        /// <summary>
        /// Builds its filter from whichever of the two ids is given; with both given, only rows
        /// matching the employee and the device are stamped.
        /// </summary>
        public bool DeleteUserInDevice(Guid? idEmployee, Guid? idDevice)
        {

            // With both ids null, the method returns false without touching the database; without
            // this guard the filter would be only deletedAt IS NULL, and every active row would be
            // stamped.
            if (!idEmployee.HasValue && !idDevice.HasValue) return false;


            // Example: with only idDevice set, the WHERE becomes ud.deletedAt IS NULL AND
            // ud.Id_Device = that id, which clears every employee from that device.
            var where = $@"ud.deletedAt IS NULL";

            if (idEmployee.HasValue)
                where += $@" AND ud.Id_Employees = '{idEmployee.Value}'";

            if (idDevice.HasValue)
                where += $@" AND ud.Id_Device = '{idDevice.Value}'";

            var queryBase = $@" FROM UsersInDevice as ud WHERE {where};";

            // The single-line script relies on the space at the start of queryBase to keep the
            // closing quote of the timestamp apart from FROM.
            var queryUpdate = @" SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'" + queryBase;

            var queryBack = @" SET DATEFORMAT ymd; SELECT ud.*" + queryBase;

            // Here the key column is Id_UsersInDevice, in the same underscore style as the filter
            // columns Id_Employees and Id_Device of this table.
            var response = GenericRepository.UpdateDeleteCustom(queryUpdate, "Id_UsersInDevice", "UsersInDevice", queryBack);
            return response;
        }


        /// <summary>
        /// Visitor form of the device delete; it filters on idVisitors and idDevices, and neither
        /// id is required as long as one is given.
        /// </summary>
        public bool DeleteVisitorInDevice(Guid? idVisitors, Guid? idDevice)
        {
            // Returns false when neither id is given, so a call with no filter cannot stamp every
            // visitor row on every device.
            if (!idVisitors.HasValue && !idDevice.HasValue) return false;

            var where = "ud.deletedAt IS NULL";

            if (idVisitors.HasValue)
                where += $@" AND ud.idVisitors = '{idVisitors.Value}'";

            if (idDevice.HasValue)
                where += $@" AND ud.idDevices = '{idDevice.Value}'";

            // The leading space in this fragment keeps it apart from the preceding SELECT ud.* and
            // from the timestamp literal when the scripts are joined.
            var queryBase = $@" FROM VisitorsInDevice as ud WHERE {where};";

            var queryUpdate = @" SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" +
                              SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss") + @"'" + queryBase;

            var queryBack = @" SET DATEFORMAT ymd; SELECT ud.*" + queryBase;

            var response = GenericRepository.UpdateDeleteCustom(
                queryUpdate,
                "idVisitorsInDevice",
                "VisitorsInDevice",
                queryBack
            );

            return response;
        }


        /// <summary>
        /// Reads every absence through the repository's GetAll and turns the sequence into a list;
        /// any filtering, including of soft-deleted rows, happens inside GetAll.
        /// </summary>
        public List<AbsenceDto> GetAllAbsenceDto()
        {
            var lst = this.GenericRepository.GetAll<AbsenceDto>();
            return lst.ToList();
        }

        /// <summary>
        /// Fetches one absence by its id through the repository; what comes back for an unknown id
        /// is up to GenericRepository.Get.
        /// </summary>
        public AbsenceDto GetAbsenceDto(Guid id)
        {
            return this.GenericRepository.Get<AbsenceDto>(id);
        }
    }
}
