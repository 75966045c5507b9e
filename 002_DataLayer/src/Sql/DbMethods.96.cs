using Dapper;
using System;
using System.Data;
using time.track.logic;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The schedules (daily plans) of that name: idSchedules and the rest of the row.</summary>
        public DataTable GetScheduleByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Schedules WHERE DeletedAt IS NULL AND Name = @Name ORDER BY CreatedAt", new { Name = name });

        /// <summary>A new schedule with the values of UpdateSchedules; its id.</summary>
        public string addSchedules(string name, DateTime workHours, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour, bool isento,
            string backColor, int enabled, int availableToAllDepartments, string code, string textColor, bool fixed1, bool fixed2, DateTime isentoBreakTime, DateTime hourToChangeDay, bool startPreviousDay, string abbreviation,
            DateTime notDiscountBreakIfWorkLessThan, bool countAsNightHours, DateTime fixedStart1, DateTime fixedStop1, bool ignoreBreakHours, DateTime fixedStart2,
            DateTime fixedStop2, DateTime minWeekWorkHours, bool employeeHasSchedule, bool weekSchedule, bool weeklyRequiredBreak, bool weeklyComplementaryBreak, DateTime minMonthWorkHours, bool monthIsento, DateTime toleranceWeekIsento, DateTime toleranceMonthIsento, bool deleted)
        {
            Guid id = Guid.NewGuid();
            repository.Execute("INSERT INTO Schedules (IdSchedules, CreatedAt) VALUES (@Id, @Now)", new { Id = id, Now = DateTime.Now });
            UpdateSchedules(id.ToString(), name, workHours, entryHour, exitHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour, isento,
                backColor, enabled, availableToAllDepartments, code, textColor, fixed1, fixed2, isentoBreakTime, hourToChangeDay, startPreviousDay, abbreviation,
                notDiscountBreakIfWorkLessThan, countAsNightHours, fixedStart1, fixedStop1, ignoreBreakHours, fixedStart2,
                fixedStop2, minWeekWorkHours, employeeHasSchedule, weekSchedule, weeklyRequiredBreak, weeklyComplementaryBreak, minMonthWorkHours, monthIsento, toleranceWeekIsento, toleranceMonthIsento, deleted);
            return id.ToString();
        }

        /// <summary>
        /// Writes every value of the schedule (workHours is its minimum work time, enabled and availableToAllDepartments 1 for yes,
        /// deleted marks it deleted); 0 when done, -1 when no schedule has that id.
        /// </summary>
        public int UpdateSchedules(string idSchedules, string name, DateTime workHours, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour, DateTime startExitHour, DateTime stopExitHour, bool isento,
            string backColor, int enabled, int availableToAllDepartments, string code, string textColor, bool fixed1, bool fixed2, DateTime isentoBreakTime, DateTime hourToChangeDay, bool startPreviousDay, string abbreviation,
            DateTime notDiscountBreakIfWorkLessThan, bool countAsNightHours, DateTime fixedStart1, DateTime fixedStop1, bool ignoreBreakHours, DateTime fixedStart2,
            DateTime fixedStop2, DateTime minWeekWorkHours, bool employeeHasSchedule, bool weekSchedule, bool weeklyRequiredBreak, bool weeklyComplementaryBreak, DateTime minMonthWorkHours, bool monthIsento, DateTime toleranceWeekIsento, DateTime toleranceMonthIsento, bool deleted)
        {
            DateTime now = DateTime.Now;
            return repository.Execute(@"UPDATE Schedules SET Name = @name, MinWorkHours = @workHours, EntryHour = @entryHour, ExitHour = @exitHour, StartEntryHour = @startEntryHour,
                StopEntryHour = @stopEntryHour, StartExitHour = @startExitHour, StopExitHour = @stopExitHour, Isento = @isento, BackColor = @backColor, Enabled = @Enabled,
                AvailableToAllDepartments = @AvailableToAll, Code = @code, TextColor = @textColor, Fixed1 = @fixed1, Fixed2 = @fixed2, IsentoBreakTime = @isentoBreakTime,
                HourToChangeDay = @hourToChangeDay, StartPreviousDay = @startPreviousDay, Abbreviation = @abbreviation, NotDiscountBreakIfWorkLessThan = @notDiscountBreakIfWorkLessThan,
                CountAsNightHours = @countAsNightHours, FixedStart1 = @fixedStart1, FixedStop1 = @fixedStop1, IgnoreBreakHours = @ignoreBreakHours, FixedStart2 = @fixedStart2,
                FixedStop2 = @fixedStop2, MinWeekWorkHours = @minWeekWorkHours, EmployeeHasSchedule = @employeeHasSchedule, WeekSchedule = @weekSchedule,
                WeeklyRequiredBreak = @weeklyRequiredBreak, WeeklyComplementaryBreak = @weeklyComplementaryBreak, MinMonthWorkHours = @minMonthWorkHours, MonthIsento = @monthIsento,
                ToleranceWeekIsento = @toleranceWeekIsento, ToleranceMonthIsento = @toleranceMonthIsento, DeletedAt = @DeletedAt, UpdatedAt = @now
                WHERE IdSchedules = @Id",
                new { Id = Guid.Parse(idSchedules), name, workHours, entryHour, exitHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour, isento,
                    backColor, Enabled = enabled == 1, AvailableToAll = availableToAllDepartments == 1, code, textColor, fixed1, fixed2, isentoBreakTime, hourToChangeDay, startPreviousDay, abbreviation,
                    notDiscountBreakIfWorkLessThan, countAsNightHours, fixedStart1, fixedStop1, ignoreBreakHours, fixedStart2,
                    fixedStop2, minWeekWorkHours, employeeHasSchedule, weekSchedule, weeklyRequiredBreak, weeklyComplementaryBreak, minMonthWorkHours, monthIsento, toleranceWeekIsento, toleranceMonthIsento,
                    DeletedAt = deleted ? now : (DateTime?)null, now }) > 0 ? 0 : -1;
        }

        /// <summary>The breaks of the schedule: idBreaks and the rest of each row, by entry hour.</summary>
        public DataTable getSchedulesBreaks(string idSchedules) =>
            repository.QueryDataTable("SELECT * FROM Breaks WHERE DeletedAt IS NULL AND IdSchedules = @Id ORDER BY EntryHour", new { Id = Guid.Parse(idSchedules) });

        /// <summary>Adds a break of that type to the schedule; 0 when done, -1 when not.</summary>
        public int addSchedulesBreaks(string idSchedules, string breakType, DateTime duration, DateTime entryHour, DateTime exitHour, DateTime startEntryHour, DateTime stopEntryHour,
            DateTime startExitHour, DateTime stopExitHour, bool countToRemoveLunchHour, bool proccessTimeAndMovs) =>
            repository.Execute(@"INSERT INTO Breaks (IdBreaks, IdSchedules, BreakType, Duration, EntryHour, ExitHour, StartEntryHour, StopEntryHour, StartExitHour, StopExitHour,
                CountToRemoveLunchHour, ProccessTimeAndMovs, CreatedAt) VALUES (@Id, @IdSchedules, @BreakType, @duration, @entryHour, @exitHour, @startEntryHour, @stopEntryHour,
                @startExitHour, @stopExitHour, @countToRemoveLunchHour, @proccessTimeAndMovs, @Now)",
                new { Id = Guid.NewGuid(), IdSchedules = Guid.Parse(idSchedules), BreakType = Guid.Parse(breakType), duration, entryHour, exitHour, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour, countToRemoveLunchHour, proccessTimeAndMovs, Now = DateTime.Now }) > 0 ? 0 : -1;

        /// <summary>Takes every break off the schedule (the break rows stay, DelBreak deletes them); the number taken off.</summary>
        public int DelSchedulesBreaks(string idSchedules) =>
            repository.Execute("UPDATE Breaks SET IdSchedules = NULL, UpdatedAt = @Now WHERE DeletedAt IS NULL AND IdSchedules = @Id", new { Now = DateTime.Now, Id = Guid.Parse(idSchedules) });

        /// <summary>Deletes the break; 0 when done, -1 when not.</summary>
        public int DelBreak(string idBreaks) =>
            repository.Execute("UPDATE Breaks SET DeletedAt = @Now WHERE IdBreaks = @Id", new { Now = DateTime.Now, Id = Guid.Parse(idBreaks) }) > 0 ? 0 : -1;

        /// <summary>The monthly plan (profile) the employee is given on that day; the default plan (Oids.idProfile) when none.</summary>
        public string GetEmployeeProfile(string idEmployee, DateTime date) =>
            repository.QueryDataTable("SELECT TOP 1 IdProfile FROM EmployeeProfile WHERE DeletedAt IS NULL AND IdEmployee = @Id AND DataInit <= @Day AND DataEnd >= @Day ORDER BY DataInit DESC",
                new { Id = Guid.Parse(idEmployee), Day = date }).Rows is var rows && rows.Count > 0 ? rows[0][0].ToString() : Oids.idProfile.ToString();

        /// <summary>Ends the employee's giving of any other plan, before the plan is given to them (addEmployeeProfile); 0 when done, -1 on a wrong id.</summary>
        public int ChangeEmployeeProfile(string idEmployee, string idProfile)
        {
            if (!Guid.TryParse(idEmployee, out Guid employee) || !Guid.TryParse(idProfile, out Guid profile))
                return -1;
            repository.Execute("UPDATE EmployeeProfile SET DeletedAt = @Now WHERE DeletedAt IS NULL AND IdEmployee = @Employee AND IdProfile <> @Profile",
                new { Now = DateTime.Now, Employee = employee, Profile = profile });
            return 0;
        }

        /// <summary>Gives the plan to the employee from dataInit to dataEnd; 0 when done, -1 when not.</summary>
        public int addEmployeeProfile(string idEmployee, string idProfile, DateTime dataInit, DateTime dataEnd) =>
            repository.Execute("INSERT INTO EmployeeProfile (IdEmployeeProfile, IdEmployee, IdProfile, DataInit, DataEnd, CreatedAt) VALUES (@Id, @Employee, @Profile, @DataInit, @DataEnd, @Now)",
                new { Id = Guid.NewGuid(), Employee = Guid.Parse(idEmployee), Profile = Guid.Parse(idProfile), DataInit = dataInit, DataEnd = dataEnd, Now = DateTime.Now }) > 0 ? 0 : -1;

        /// <summary>The plan's month schedules of that month: idMonthSchedules and the rest of the link.</summary>
        public DataTable getProfileMonthSchedules(string idProfile, int month, int year) =>
            repository.QueryDataTable("SELECT * FROM ProfileMonthSchedules WHERE DeletedAt IS NULL AND IdProfile = @Id AND Month = @Month AND Year = @Year ORDER BY CreatedAt",
                new { Id = Guid.Parse(idProfile), Month = month, Year = year });

        /// <summary>A new month schedule with the schedule id of each day (a day whose text is no id has none); its id.</summary>
        public string addMonthSchedules(params string[] days)
        {
            Guid id = Guid.NewGuid();
            repository.Execute("INSERT INTO MonthSchedules (IdMonthSchedules, CreatedAt) VALUES (@Id, @Now)", new { Id = id, Now = DateTime.Now });
            return updateMonthSchedules(id.ToString(), days) == 0 ? id.ToString() : "-1";
        }

        /// <summary>Sets the schedule id of each day 1 ... 31 of the month schedule (a day whose text is no id has none); 0 when done, -1 when not.</summary>
        public int updateMonthSchedules(string idMonthSchedules, params string[] days)
        {
            var parameters = new DynamicParameters(new { Id = Guid.Parse(idMonthSchedules), Now = DateTime.Now });
            string set = "";
            for (int day = 1; day <= days.Length; day++)
            {
                parameters.Add("day" + day, Guid.TryParse(days[day - 1], out Guid idSchedule) ? idSchedule : (Guid?)null, DbType.Guid);
                set += "day" + day + " = @day" + day + ", ";
            }
            return repository.Execute("UPDATE MonthSchedules SET " + set + "UpdatedAt = @Now WHERE IdMonthSchedules = @Id", parameters) > 0 ? 0 : -1;
        }

        /// <summary>Links the month schedule to the plan for that year and month; 0 when done, -1 when not.</summary>
        public int addProfileMonthSchedule(int year, int month, string idProfile, string idMonthSchedules) =>
            repository.Execute("INSERT INTO ProfileMonthSchedules (IdProfileMonthSchedules, IdMonthSchedules, IdProfile, Month, Year, CreatedAt) VALUES (@Id, @IdMonth, @IdProfile, @Month, @Year, @Now)",
                new { Id = Guid.NewGuid(), IdMonth = Guid.Parse(idMonthSchedules), IdProfile = Guid.Parse(idProfile), Month = month, Year = year, Now = DateTime.Now }) > 0 ? 0 : -1;
    }
}
