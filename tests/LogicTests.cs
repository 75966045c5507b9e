/*
 * Exercises the time-tracking logic against a running database. Each test creates its own rows
 * through a Logic instance, calls core, database, licence or resource methods, and checks what
 * comes back. The helpers insert an employee or schedule both into the repository and into the
 * in-memory auxiliary lists, so lookups that read those lists see the new rows without a reload.
 * Plan then links an employee to a schedule for a single day.
 */
using System;
using System.IO;
using System.Linq;
using time.track.framework;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils.Enums;
using Xunit;

namespace time.track.tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another and builds the collection's
    /// fixture once, so these tests share the program that Portal starts and never run in parallel
    /// with the other "portal" tests.
    /// </summary>
    [Collection("portal")]
    public class LogicTests
    {
        /// <summary>
        /// xUnit makes a new class instance for every test, so each test gets a Logic built and
        /// loaded afresh by Portal.NewLogic.
        /// </summary>
        private readonly Logic logic = Portal.NewLogic();

        private EmployeeDto NewEmployee()
        {
            // The Guid in the name keeps every employee created by these tests distinct from the
            // others in the shared database.
            var employee = new EmployeeDto { Name = "Test " + Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            // Adding to the in-memory list matters as much as the insert: logic that reads
            // AuxiliarTables would otherwise not know the employee.
            logic.AuxiliarTables.Employees.Add(employee);
            return employee;
        }

        private ScheduleDto NewSchedule(int entryHour, int exitHour)
        {
            var minimum = SharedUtils.GetMinimunDate();
            // The hours are offsets from the minimum date, and the day changes four hours before
            // entry. For example, NewSchedule(22, 6) gives entry 22:00, exit 06:00 and change of
            // day 18:00, while NewSchedule(9, 18) gives 05:00.
            var schedule = new ScheduleDto { Name = "S" + entryHour, EntryHour = minimum.AddHours(entryHour), ExitHour = minimum.AddHours(exitHour), HourToChangeDay = minimum.AddHours(entryHour - 4) };
            logic.Database.GenericRepository.Insert(schedule);
            logic.AuxiliarTables.Schedules.Add(schedule);
            return schedule;
        }

        private void Plan(EmployeeDto employee, ScheduleDto schedule, DateTime day) =>
            logic.Database.GenericRepository.Insert(new AiScheduleDto { IdEmployee = employee.IdEmployees, IdSchedule = schedule.IdSchedules, Date = day });

        [Fact]
        public void ScheduleOfADateIsThePlannedOneAndElseNoSchedule()
        {
            var employee = NewEmployee();
            var schedule = NewSchedule(9, 18);
            Plan(employee, schedule, new DateTime(2026, 3, 2));

            // At 15:00 on the planned day the schedule's entry and exit hours come back moved onto
            // that day, as 09:00 and 18:00.
            var planned = logic.Core.GetScheduleFromDate(employee.IdEmployees, new DateTime(2026, 3, 2, 15, 0, 0));
            Assert.Equal(schedule.IdSchedules, planned.IdSchedules);
            Assert.Equal(new DateTime(2026, 3, 2, 9, 0, 0), planned.EntryHourDate);
            Assert.Equal(new DateTime(2026, 3, 2, 18, 0, 0), planned.ExitHourDate);

            // A day with no plan still returns a schedule, and it carries the fixed id
            // Oids.idSchedules rather than null.
            Assert.Equal(Oids.idSchedules, logic.Core.GetScheduleFromDate(employee.IdEmployees, new DateTime(2026, 3, 3)).IdSchedules);
        }

        [Fact]
        public void MovementAfterMidnightBelongsToTheNightScheduleOfTheDayBefore()
        {
            var employee = NewEmployee();
            var night = NewSchedule(22, 6);
            Plan(employee, night, new DateTime(2026, 3, 2));

            // A movement at 03:00 lies before the night schedule's 06:00 exit. It is therefore
            // counted in the 22:00–06:00 shift planned on the previous day, whose exit date rolls
            // onto the next day.
            var schedule = logic.Core.GetScheduleFromMovementDate(employee.IdEmployees, new DateTime(2026, 3, 3, 3, 0, 0));
            Assert.Equal(night.IdSchedules, schedule.IdSchedules);
            Assert.Equal(new DateTime(2026, 3, 2), schedule.Date);
            Assert.Equal(new DateTime(2026, 3, 3, 6, 0, 0), schedule.ExitHourDate);
        }

        [Fact]
        public void MovementIsRefusedForAnUnknownEmployeeAndOnAValidatedDay()
        {
            // A random Guid matches no employee, so the check fails with EmployeeNotFound.
            Assert.Equal(ErrorType.EmployeeNotFound, logic.Core.CheckMovementToAdd(Guid.NewGuid(), MovementSource.Portal, new DateTime(2026, 3, 2, 9, 0, 0)).ErrorType);

            var employee = NewEmployee();
            // A closed work resume for the day makes it validated, so even a manual movement on it
            // is refused.
            logic.Database.GenericRepository.Insert(new WorkResumeDto { IdEmployee = employee.IdEmployees, Date = new DateTime(2026, 3, 2), Closed = true });
            var result = logic.Core.CheckMovementToAdd(employee.IdEmployees, MovementSource.Manually, new DateTime(2026, 3, 2, 9, 0, 0));
            Assert.False(result.Success);
            Assert.Equal(ErrorType.DayIsValidated, result.ErrorType);
        }

        [Fact]
        public void ManualMovementWithoutLoggedEmployeeIsApprovedAndOneWithoutValidExamIsRefused()
        {
            var employee = NewEmployee();
            var result = logic.Core.CheckMovementToAdd(employee.IdEmployees, MovementSource.Manually, new DateTime(2026, 3, 2, 9, 0, 0));
            Assert.True(result.Success);
            // An accepted manual movement comes with an approval row for the new movement's id.
            Assert.NotNull(logic.Database.GetApprovalDto(result.Data.IdMoviments));

            logic.Parameters.ParametersDto.ValidateEmployeeAptitudeExams = true;
            // The employee has no aptitude exam recorded, so once the parameter is on, the next
            // movement is refused. It is set at 18:00, not the 09:00 just added.
            Assert.Equal(ErrorType.EmployeeAptitudeExamNotValid, logic.Core.CheckMovementToAdd(employee.IdEmployees, MovementSource.Manually, new DateTime(2026, 3, 2, 18, 0, 0)).ErrorType);
        }

        [Fact]
        public void TrackingRequestDeletedWithoutApprovalIsRecordedAsDeleted()
        {
            var employee = NewEmployee();
            var idGeneral = Guid.NewGuid();
            logic.Core.CheckTrackingRequests(idGeneral, "moviments", employee.IdEmployees, false, false, employee.IdEmployees);
            // The first call records the request under idGeneral. The second call repeats it with
            // the fifth flag set and another employee, and that is what marks it deleted. Deleted
            // is held as text, hence the case-insensitive compare with "True".
            logic.Core.CheckTrackingRequests(idGeneral, "moviments", employee.IdEmployees, false, true, Oids.idEmployee);
            Assert.Equal("True", logic.Database.GetTrackingRequestDtoByIdGeneral(idGeneral).Deleted, ignoreCase: true);
        }

        /// <summary>
        /// Books one work entry and exit for a fresh employee, with a night band from 22:00 to
        /// 06:00. Each type given gets a limit of one hour. The result is the ExtraHours rows read
        /// back.
        /// </summary>
        private (Guid, decimal)[] BookExtraHours(DateTime entry, DateTime exit, decimal hours, ScheduleDto schedule, params Guid[] types)
        {
            var employee = NewEmployee();
            var movements = new[] { new MovementDto { Date = entry, MovimentType = Oids.idMovimentsTypeEntryWork }, new MovementDto { Date = exit, MovimentType = Oids.idMovimentsTypeExitWork } }.ToList();
            var shift = SharedUtils.GetMinimunDate();
            var parameters = new EmployeeParameterSettings { ExtraHourNightShift = shift.AddHours(22), ExtraHourNightShiftEnd = shift.AddHours(6) };
            var typeList = types.Select(t => new TypeExtraHourDto { IdTypeExtraHours = t, NumberHours = 1 }).ToList();
            logic.Core.AddExtraHours(employee.IdEmployees, exit.Date, TimeSpan.FromHours((double)hours), movements, parameters, schedule, typeList, false);
            // Sorting by quantity makes the expected order independent of the order of the types
            // passed in. In the third case below, the night row of 0.5 comes before the limit row
            // of 1.
            return logic.Database.GenericRepository.QueryCustom<(Guid, decimal)>("SELECT idTypeExtraHours, quantity FROM ExtraHours WHERE idEmployee = @Id ORDER BY quantity", new { Id = employee.IdEmployees }).ToArray();
        }

        [Fact]
        public void ExtraHoursAreSplitWithoutBookingAnyHourTwice()
        {
            var day = new DateTime(2026, 2, 3);
            var noSchedule = new ScheduleDto();
            // 0.25 day and 0.5 night hours: the first night hour takes only the night hours.
            Assert.Equal(new[] { (Oids.idTypeExtraHoursFirstExtraHour, 0.25m), (Oids.idTypeExtraHoursFirstExtraHourNight, 0.5m) },
                BookExtraHours(day.AddHours(15), day.AddHours(22.5), 0.75m, noSchedule, Oids.idTypeExtraHoursFirstExtraHourNight, Oids.idTypeExtraHoursFirstExtraHour));
            // 3 hours with a limit of 1: the tiers get the 2 hours past the limit.
            Assert.Equal(new[] { (Oids.idTypeExtraHoursUntilLimit, 1m), (Oids.idTypeExtraHoursFirstExtraHour, 2m) },
                BookExtraHours(day.AddHours(9), day.AddHours(20), 3m, noSchedule, Oids.idTypeExtraHoursUntilLimit, Oids.idTypeExtraHoursFirstExtraHour));
            // 1.5 night hours with a limit of 1: the night types get the 0.5 past the limit.
            Assert.Equal(new[] { (Oids.idTypeExtraHoursFirstExtraHourNight, 0.5m), (Oids.idTypeExtraHoursUntilLimit, 1m) },
                BookExtraHours(day.AddHours(19), day.AddHours(23.5), 1.5m, noSchedule, Oids.idTypeExtraHoursUntilLimit, Oids.idTypeExtraHoursFirstExtraHourNight));
            // Arriving the evening before a scheduled day: the hour before midnight is day-off time.
            logic.Parameters.ParametersDto.TimeBeforeOrAfterScheduleAsDayOff = true;
            // The schedule runs from 08:00 to 19:00 and the entry is at 23:00 the evening before,
            // so exactly one hour lies before the schedule's start.
            var schedule = new ScheduleDto { EmployeeHasSchedule = true, StartEntryHourDate = day.AddHours(8), StopExitHourDate = day.AddHours(19) };
            // Only one row is expected, because the exit at 17:00 comes before the 19:00 stop, so
            // FirstExtraHour gets nothing.
            Assert.Equal(new[] { (Oids.idTypeExtraHoursOnDayOff, 1m) },
                BookExtraHours(day.AddHours(-1), day.AddHours(17), 1m, schedule, Oids.idTypeExtraHoursOnDayOff, Oids.idTypeExtraHoursFirstExtraHour));
        }

        [Fact]
        public void VacationAndAbsenceSpanningThePeriodAreFound()
        {
            var employee = NewEmployee();
            // Both records start before and end after the queried month. The queries must
            // therefore match ranges that overlap the period, not only ranges that begin inside
            // it.
            var (start, end) = (new DateTime(2026, 1, 5), new DateTime(2026, 3, 27));
            logic.Database.GenericRepository.Insert(new VacationDto { IdEmployees = employee.IdEmployees, StartDate = start, EndDate = end, DateOfProccess = start, Approved = true, ApprovedBySuperior = true });
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdEmployees = employee.IdEmployees, StartDate = start, EndDate = end, DateOfProccess = start });
            var ids = new[] { employee.IdEmployees }.ToList();
            Assert.Single(logic.Database.GetVacationListDto(ids, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)));
            Assert.Single(logic.Database.GetAbsenceListDto(ids, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)));
        }

        [Fact]
        public void UserIsFoundByLoginAndPasswordOnly()
        {
            // The seeded admin is found with password "admin". The same password written "Admin"
            // finds no one, so the comparison is case-sensitive.
            var admin = logic.Database.GetUserDto(null, "admin", "admin");
            Assert.Equal(Oids.idUsers, admin.IdUsers);
            Assert.Null(logic.Database.GetUserDto(null, "admin", "Admin"));
        }

        [Fact]
        public void RepositoryWritesReadsAndSoftDeletesARow()
        {
            var repository = logic.Database.GenericRepository;
            // The description holds HTML markup, and the row must survive an update and a read by
            // id.
            var news = new NewDto { Name = "Opening", Description = "<p>hours</p>", Start = DateTime.Today, Stop = DateTime.Today.AddDays(1) };
            Assert.True(repository.Insert(news));

            news.Name = "Closing";
            Assert.True(repository.Update(news));
            Assert.Equal("Closing", repository.Get<NewDto>(news.IdNews).Name);

            Assert.True(repository.Delete<NewDto>(news.IdNews));
            // After the delete, the row no longer appears in the list of all news.
            Assert.DoesNotContain(logic.Database.GetAllNewDto(), n => n.IdNews == news.IdNews);
        }

        [Fact]
        public void AdministratorSeesEveryEmployeeAndAnotherUserOnlyHimself()
        {
            var employee = NewEmployee();
            // Oids.idUsers is the seeded admin found above, and its list includes the employee
            // just created.
            var all = logic.Database.GetEmployeeListDtoByUser(Oids.idUsers, true, false, Oids.idEmployee);
            Assert.Contains(all, e => e.IdEmployees == employee.IdEmployees);

            // This user has no role row of its own, unlike the users made by Portal.NewUser.
            var user = new UserDto { Username = "u" + employee.IdEmployees, Password = "x", IdEmployees = employee.IdEmployees };
            logic.Database.GenericRepository.Insert(user);
            var own = logic.Database.GetEmployeeListDtoByUser(user.IdUsers, false, true, employee.IdEmployees);
            // The plain user linked to the employee sees exactly one employee, itself.
            Assert.Equal(employee.IdEmployees, Assert.Single(own).IdEmployees);
        }

        [Fact]
        public void RefusedLicenceLeavesNoFileAndEveryModuleOff()
        {
            // A fresh directory under the temp path means no earlier licence file can be found
            // there.
            string bin = Path.Combine(Path.GetTempPath(), "licence-" + Guid.NewGuid());
            Directory.CreateDirectory(bin);
            var licence = new Licence(bin);
            licence.UpdateLicence(bin + "\\");

            // With the update refused, no licence file is written, every module is off, the user
            // limit is zero and the portal's version is Blocked.
            Assert.False(File.Exists(Path.Combine(bin, Licence.FileName)));
            Assert.DoesNotContain(true, licence.GetModuleDictionary().Values);
            Assert.Equal(0, licence.UsersLimit);
            Assert.Equal(time.track.logic.Version.VersionType.Blocked, licence.GetLicenceInfo("Portal").AppVersionType);
        }

        [Fact]
        public void ResourcesReadThroughTheMastersAndFallBackToTheNeutralLanguage()
        {
            Assert.Equal("Want approve selected records", new Public().ApproveQuestion);
            // "FR" has no entry of its own for "Yes", so the neutral-language text is returned.
            Assert.Equal("Yes", time.track.utils.Shared.Rm_GetString("Yes", "FR"));
        }
    }
}
