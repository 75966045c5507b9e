using System;
using System.Data;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The employee's vacation resume of the year (GetEmployeeYearVacationsResume's columns).</summary>
        public DataTable GetEmployeeVacationsResumeYear(string idEmployee, int year) => GetEmployeeYearVacationsResume(idEmployee, year);

        /// <summary>The employee's vacation days that start in the year (approved or not), with the employee's idDepartment and name, by day.</summary>
        public DataTable GetEmployeeAllVacationsYear(string idEmployee, int year) =>
            EmployeeVacationsYear(idEmployee, year, "", DateTime.MinValue);

        /// <summary>The employee's vacation days of the year not written since updatedAt: the days a save of the vacation map did not keep.</summary>
        public DataTable GetEmployeeAllVacationsYearByUpdatedAt(string idEmployee, int year, DateTime updatedAt) =>
            EmployeeVacationsYear(idEmployee, year, " AND (v.UpdatedAt IS NULL OR v.UpdatedAt < @UpdatedAt)", updatedAt);

        private DataTable EmployeeVacationsYear(string idEmployee, int year, string filter, DateTime updatedAt) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.*, e.idDepartment, e.name
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND v.idEmployees = @IdEmployee AND v.startDate >= @Start AND v.startDate < @End" + filter + @"
                ORDER BY v.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = new DateTime(year, 1, 1), End = new DateTime(year + 1, 1, 1), UpdatedAt = updatedAt });

        /// <summary>The vacation days (approved or not) of the department's employees that start in the year, with idEmployees and name: the department's limit and conflicts.</summary>
        public DataTable GetAllVacationsYearByDepartment(int year, string idDepartment) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.idVacations, v.idEmployees, v.startDate, v.endDate, v.approved, e.name
                FROM Vacations v
                INNER JOIN Employees e ON e.idEmployees = v.idEmployees
                WHERE v.deletedAt IS NULL AND e.deletedAt IS NULL AND e.idDepartment = @IdDepartment AND v.startDate >= @Start AND v.startDate < @End
                ORDER BY v.startDate", new { IdDepartment = Guid.Parse(idDepartment), Start = new DateTime(year, 1, 1), End = new DateTime(year + 1, 1, 1) });

        /// <summary>The periods (startDate, endDate) in which the employee may not book vacations.</summary>
        public DataTable GetEmployeesNotAllowVacations(string idEmployee) =>
            repository.QueryDataTable($@"SELECT IdEmployeesNotAllowVacations AS idEmployeesNotAllowVacations, StartDate AS startDate, EndDate AS endDate
                FROM {Table<EmployeeNotAllowVacationDto>()} WHERE DeletedAt IS NULL AND IdEmployees = @IdEmployee ORDER BY StartDate", new { IdEmployee = Guid.Parse(idEmployee) });

        /// <summary>The employee's vacation of that day, approved or not.</summary>
        public DataTable GetEmployeeVacationFromDateWithNotApproved(string idEmployee, DateTime day) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT v.* FROM Vacations v
                WHERE v.deletedAt IS NULL AND v.idEmployees = @IdEmployee AND v.startDate >= @Start AND v.startDate < @End
                ORDER BY v.createdAt", new { IdEmployee = Guid.Parse(idEmployee), Start = day.Date, End = day.Date.AddDays(1) });

        /// <summary>Marks the vacation as written now (kept by the save of the vacation map).</summary>
        public int updateVacationsUpdatedAt(string idVacations) =>
            repository.Execute("UPDATE Vacations SET updatedAt = @Now WHERE idVacations = @Id", new { Now = DateTime.Now, Id = Guid.Parse(idVacations) });

        /// <summary>Rewrites the vacation's day, number of days, observations, approval and type.</summary>
        public int updateVacations(string idVacations, DateTime startDate, DateTime endDate, double numberDays, string observations, bool approved, string typeVacation) =>
            repository.Execute(@"UPDATE Vacations SET startDate = @Start, endDate = @End, dateOfProccess = @Start, numberDays = @Days, observations = @Observations, approved = @Approved,
                typeVacation = @Type, updatedAt = @Now WHERE idVacations = @Id",
                new { Start = startDate, End = endDate, Days = (float)numberDays, Observations = observations, Approved = approved, Type = Guid.Parse(typeVacation), Now = DateTime.Now, Id = Guid.Parse(idVacations) });

        /// <summary>Sets the administrator's (superior's) approval of the vacation; observations, when given, replace its own.</summary>
        public int updateVacationsApprovedAdmin(string idVacations, string observations, bool approved) =>
            repository.Execute("UPDATE Vacations SET approvedBySuperior = @Approved, observations = CASE WHEN @Observations = '' THEN observations ELSE @Observations END, updatedAt = @Now WHERE idVacations = @Id",
                new { Approved = approved, Observations = observations ?? "", Now = DateTime.Now, Id = Guid.Parse(idVacations) });

        /// <summary>Adds the employee's vacation (one day or half a day); idVacations comes back with the new row's id.</summary>
        public bool addEmployeeVacations(string idEmployee, DateTime startDate, DateTime endDate, double numberDays, string observations, bool approved, string typeVacation,
            ref string idVacations, bool approvedBySuperior)
        {
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = Guid.Parse(idEmployee), StartDate = startDate, EndDate = endDate, DateOfProccess = startDate,
                NumberDays = (float)numberDays, Observations = observations, Approved = approved, ApprovedBySuperior = approvedBySuperior, TypeVacation = Guid.Parse(typeVacation), UpdatedAt = DateTime.Now };
            idVacations = vacation.IdVacations.ToString();
            return repository.Insert(vacation);
        }

        /// <summary>The employee's absences of the year whose reason is shown on the vacation map, with the reason's code, abbreviation and colours.</summary>
        public DataTable GetEmployeeAbsencesShowInVacations(string idEmployee, int year) =>
            EmployeeAbsences(idEmployee, new DateTime(year, 1, 1), new DateTime(year + 1, 1, 1), "r.showInVacations = 1", "");

        /// <summary>The employee's approved absences of the month whose reason is discounted from the year's vacations (hours, minutes).</summary>
        public DataTable GetEmployeeAbsencesDiscountVacations(string idEmployee, int year, int month) =>
            EmployeeAbsences(idEmployee, new DateTime(year, month, 1), new DateTime(year, month, 1).AddMonths(1), "r.discountFromVacations = 1", " AND a.approved = 1 AND a.approvedBySuperior = 1");

        /// <summary>The employee's approved absences of the month whose reason is discounted from the next year's vacations (hours, minutes).</summary>
        public DataTable GetEmployeeAbsencesDiscountVacationsNextYear(string idEmployee, int year, int month) =>
            EmployeeAbsences(idEmployee, new DateTime(year, month, 1), new DateTime(year, month, 1).AddMonths(1), "r.discountFromVacationsNextYear = 1", " AND a.approved = 1 AND a.approvedBySuperior = 1");

        // The employee's absences starting in [start, end) whose reason matches, with its code, abbreviation, backColor and textColor.
        private DataTable EmployeeAbsences(string idEmployee, DateTime start, DateTime end, string reason, string approved) =>
            repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT a.*, r.code, r.abbreviation, r.backColor, r.textColor
                FROM Absences a
                INNER JOIN Reasons r ON r.idReasons = a.reason
                WHERE a.deletedAt IS NULL AND a.idEmployees = @IdEmployee AND a.startDate >= @Start AND a.startDate < @End AND " + reason + approved + @"
                ORDER BY a.startDate", new { IdEmployee = Guid.Parse(idEmployee), Start = start, End = end });
    }
}
