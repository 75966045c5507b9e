using System;
using System.Linq;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using System.Text.RegularExpressions;
using static time.track.tests.Portal;

namespace time.track.tests
{
    [Collection("portal")]
    public class AbsencesAndVacationsTests
    {
        static Guid NewEmployee(Logic logic)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "Test " + Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment };
            logic.Database.GenericRepository.Insert(employee);
            return employee.IdEmployees;
        }

        [Fact]
        public void ApproveOlderVacationsListsAndApprovesTheOlderDays()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var resume = new VacationResumeDto { IdVacationsResume = Guid.NewGuid(), IdEmployee = employee, Year = DateTime.Now.Year, Older = 4.5f, Code = "P4" };
            logic.Database.AddVacationResumeDto(resume);
            using (var browser = Consult("ApproveOlderVacations.aspx", employee))
            {
                Assert.Contains(resume.IdVacationsResume.ToString(), browser.Html);
                browser.Post(("TreeDeps$sel", employee.ToString()), ("ASPxGridView1$sel", resume.IdVacationsResume.ToString()), ("ASPxButtonApproveSelected", "Approve selected"));
                Assert.DoesNotContain("value=\"" + resume.IdVacationsResume, browser.Html);
            }
            Assert.True(logic.Database.GetVacationResumeDtoByEmployeeAndYear(employee, DateTime.Now.Year).OlderApproved);
        }

        [Fact]
        public void ApproveVacationsAdminApprovesAPendingVacation()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var day = new DateTime(2026, 8, 3);
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Observations = "p4 pending" };
            logic.Database.GenericRepository.Insert(vacation);
            using (var browser = Consult("ApproveVacationsAdmin.aspx", employee))
            {
                Assert.Contains("p4 pending", browser.Html);
                browser.Post(("ASPxButtonApprove", "OK"));
            }
            Assert.Contains(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee }), v => v.IdVacations == vacation.IdVacations);
        }

        [Fact]
        public void ApproveAbsencesAdminApprovesAPendingAbsence()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P4 abs " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4410" };
            logic.Database.GenericRepository.Insert(employee);
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason P4A", Code = "P4A", Abbreviation = "P4A", Description = "p4" };
            logic.Database.GenericRepository.Insert(reason);
            var day = new DateTime(2026, 9, 7);
            var absence = new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee.IdEmployees, Reason = reason.IdReasons, StartDate = day, EndDate = day, DateOfProccess = day, Comments = "p4 pending absence" };
            logic.Database.GenericRepository.Insert(absence);
            using (var browser = Consult("ApproveAbsencesAdmin.aspx", employee.IdEmployees))
            {
                Assert.Contains("p4 pending absence", browser.Html);
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxButtonApprove", "OK"));
                Assert.DoesNotContain("p4 pending absence", browser.Html);
            }
            Assert.True(logic.Database.GetAbsenceDto(absence.IdAbsences).Approved);
        }

        // Behind the package hours check: PackageHoursToJustificationByEmployee justifies a day's package,
        // PackageHoursApprove approves it, PackageHoursResume lists it in its range.
        [Fact]
        public void PackageHoursAreJustifiedApprovedAndListedInTheirRange()
        {
            var logic = Portal.NewLogic();
            var ids = new System.Collections.Generic.List<Guid> { NewEmployee(logic) };
            var day = new DateTime(2026, 8, 3);
            logic.Database.GenericRepository.Insert(new HourPackageResumeDto { IdEmployee = ids[0], Date = day, Day = 3, Month = 8, Year = 2026, Total = 45 });
            var pending = logic.Database.GetHourPackageResumeListDtoToJustificationByEmployee(ids).Single();
            Assert.False(logic.Database.CheckIfDayIsLocked(ids[0], day));
            pending.JustificationByEmployee = true;
            Assert.True(logic.Database.UpdateHourPackageResumeDto(pending));
            Assert.Empty(logic.Database.GetHourPackageResumeListDtoToJustificationByEmployee(ids));
            var toApprove = logic.Database.GetHourPackageResumeListDtoToApproveByEmployees(ids, false).Single();
            toApprove.Approved = true;
            toApprove.IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours;
            logic.Database.UpdateHourPackageResumeDto(toApprove);
            Assert.Empty(logic.Database.GetHourPackageResumeListDtoToApproveByEmployees(ids, false));
            var listed = logic.Database.GetHourPackageResumeListDto(ids, day, day.AddDays(1)).Single();
            Assert.Equal((true, true, 45f), (listed.JustificationByEmployee, listed.Approved, listed.Total));
            Assert.Empty(logic.Database.GetHourPackageResumeListDto(ids, day.AddDays(1), day.AddDays(2)));
        }

        // Behind the package hours check: PackageHoursAvailable shows the month's stored balance, else the balance worked out for the month.
        [Fact]
        public void PackageHoursAvailableReadsTheMonthsBalance()
        {
            var logic = Portal.NewLogic();
            Guid stored = NewEmployee(logic), computed = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new HourPackageDto { IdEmployee = stored, Balance = 90, Date = DateTime.Now, Day = DateTime.Today, Month = DateTime.Now.Month, Year = DateTime.Now.Year });
            var packages = logic.Database.GetHourPackageListDto(new System.Collections.Generic.List<Guid> { stored, computed });
            Assert.Equal(90f, packages.Single(x => x.Month == DateTime.Now.Month && x.Year == DateTime.Now.Year).Balance);
            Assert.DoesNotContain(packages, x => x.IdEmployee == computed);
            Assert.Equal(0, logic.Core.GetTotalPackageHours(computed, DateTime.Now));
        }

        [Theory]
        [InlineData("PackageHoursToJustificationByEmployee.aspx")]
        [InlineData("time/track/portal/PackageHoursAvailable.aspx")]
        [InlineData("time/track/portal/PackageHoursApprove.aspx")]
        [InlineData("time/track/portal/PackageHoursResume.aspx")]
        public void PackageHoursPagesNeedTheirModule(string url)
        {
            using (var browser = new WebSession())
                Assert.Contains("Module not purchased", browser.LogIn("admin", "admin").Get(url).Html);
        }

        [Fact]
        public void ReportEmployeesAbsencesShowsTheAbsenceDays()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason P4", Code = "P4", Abbreviation = "P4R", Description = "p4", JustifiedAbsences = true };
            logic.Database.GenericRepository.Insert(reason);
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee, Reason = reason.IdReasons, StartDate = new DateTime(2026, 3, 3), EndDate = new DateTime(2026, 3, 4), DateOfProccess = new DateTime(2026, 3, 3), Approved = true, ApprovedBySuperior = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("ReportEmployeesAbsences.aspx")
                    .Post(("TreeDeps$sel", employee.ToString()), ("ASPxDateEdit1", "2026-03-01"), ("ASPxDateEdit2", "2026-03-20"), ("ASPxButtonReport", "See"));
                Assert.Contains("P4R", browser.Html);
            }
        }

        [Fact]
        public void ReportEmployeesAbsencesLeavesTheNextEmployeesDaysBlank()
        {
            var logic = Portal.NewLogic();
            var reason = new ReasonDto { IdReasons = Guid.NewGuid(), Name = "Reason P20", Code = "P20", Abbreviation = "P20R", Description = "p20", JustifiedAbsences = true };
            logic.Database.GenericRepository.Insert(reason);
            var absent = NewEmployee(logic);
            logic.Database.GenericRepository.Insert(new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = absent, Reason = reason.IdReasons, StartDate = new DateTime(2026, 3, 3), EndDate = new DateTime(2026, 3, 3), DateOfProccess = new DateTime(2026, 3, 3), Approved = true, ApprovedBySuperior = true });
            var employees = new[] { absent, NewEmployee(logic) }.Select(id => new EmployeeReportDto { IdEmployees = id, Name = id.ToString() }).ToList();
            // The page's calls after the employees are chosen: the rows, then the report (with or without the department).
            var rows = logic.ReportsManager.Absence.GetAbsenceReport(employees, new DateTime(2026, 3, 1), new DateTime(2026, 3, 5));
            logic.EmployeeDetails = new EmployeeDetailsDto { User = new UserDto { Username = "admin" } };
            var report = new EmployeesAbsencesXtraReport(logic);
            report.AddData(rows, new DateTime(2026, 3, 1), new DateTime(2026, 3, 5), "Faults", false);
            var withDepartment = new EmployeesAbsencesWithDepartmentXtraReport(logic);
            withDepartment.AddData(rows, new DateTime(2026, 3, 1), new DateTime(2026, 3, 5), "Faults", false);
            foreach (var html in new[] { report.ExportToHtmlString(), withDepartment.ExportToHtmlString() })
                Assert.Single(Regex.Matches(html, ">P20R<"));
        }

        [Fact]
        public void ReportVacationsOverallShowsAVacationOfTheMonth()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P4 vac " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, RhEmployeeNumber = "4401" };
            logic.Database.GenericRepository.Insert(employee);
            var day = new DateTime(2026, 11, 30);
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = day, EndDate = day, DateOfProccess = day, NumberDays = 1, Approved = true });
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/ReportVacationsOverall.aspx")
                    .Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxYear", "16"), ("ASPxComboBoxPeriod", "0"), ("ASPxComboBoxMonth", "10"), ("ASPxButtonReport", "Report"));
                Assert.Contains(employee.Name, browser.Html);
                Assert.Contains("<div>11/2026</div>", browser.Html);
                Assert.Contains("<div>30</div>", browser.Html);
                Assert.DoesNotContain("<div>31</div>", browser.Html);
            }
        }

        [Fact]
        public void PanelVacationDetailsAsksForTheType()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/PanelVacationDetails.aspx").Post(("ButtonSave", "Save"));
                Assert.Contains("Please introduce the absences reasean", browser.Html);
            }
        }

        [Fact]
        public void PanelVacationDetailsSavesAVacationOfTheChosenType()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic);
            DateTime day = new DateTime(2026, 4, 6), none = SharedUtils.GetMinimunDate();
            logic.Database.AddWorkResumeDto(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(), ExtraHoursManualValue = none, EfectiveWorkHoursManualValue = none });
            var selected = ("TreeDeps$sel", employee.ToString());
            using (var browser = Admin())
            {
                // The employee's day in EmployeesTreatment opens his vacations; New opens the details.
                browser.Get("EmployeesTreatment.aspx").Post(selected, ("ASPxDateEdit1", "2026-04-06"), ("ASPxDateEdit2", "2026-04-06"), ("ASPxButtonConsult", "Consult"));
                browser.Post(selected, ("__EVENTTARGET", Regex.Match(browser.Html, "ctl00\\$[^&'\"]*\\$LinkButtonvacations").Value));
                Assert.Contains("showPanelVacations();", browser.Html);
                browser.Get("time/track/portal/PanelVacationList.aspx").Post(("ButtonNew", "New"));
                browser.Get("time/track/portal/PanelVacationDetails.aspx");
                string type = Regex.Match(browser.Html, "<option value=\"(\\d+)\"[^>]*>\\s*Vacations\\s*<").Groups[1].Value;
                browser.Post(("ASPxComboBoxType", type), ("ASPxDateEditStartDate", "2026-04-06"), ("ASPxDateEditEndDate", "2026-04-07"), ("ButtonSave", "Save"));
                Assert.Contains("There where added", browser.Html);
            }
            var vacation = Assert.Single(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee }, null, null, 0));
            Assert.Equal((Oids.idVacationsDay, 2f), (vacation.TypeVacation, vacation.NumberDays));
        }

        [Fact]
        public void PanelVacationListNewOpensTheDetails()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("time/track/portal/PanelVacationList.aspx").Post(("ButtonNew", "New"));
                Assert.Contains("showPanel();", browser.Html);
            }
            var logic = Portal.NewLogic();
            Guid idEmployee = Guid.NewGuid(), idVacation = Guid.NewGuid(), idResume = Guid.NewGuid();
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = idVacation, IdEmployees = idEmployee, StartDate = DateTime.Today, EndDate = DateTime.Today, DateOfProccess = DateTime.Today });
            logic.Database.GenericRepository.Insert(new VacationResumeDto { IdVacationsResume = idResume, IdEmployee = idEmployee, Year = 2026, Total = 22, Used = 3, Code = "", Notes = "" });
            Assert.Equal(1, logic.DbMethods.delEmployeeVacations(idEmployee.ToString(), idVacation.ToString()));
            logic.DbMethods.UpdateVacationsResume(idResume.ToString(), idEmployee.ToString(), 2026, 22, 2, 0, "", "P7");
            var row = logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee.ToString(), 2026).Rows[0];
            Assert.Equal(2d, Convert.ToDouble(row["used"]));
            Assert.Equal("P7", row["notes"]);
        }

        [Fact]
        public void VacationsBookingAddsTheVacationOfTheSelectedEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = "P8 " + Guid.NewGuid().ToString("N"), Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0, RhEmployeeNumber = "8801" };
            logic.Database.GenericRepository.Insert(employee);
            using (var browser = new WebSession().LogIn("admin", "admin"))
            {
                browser.Get("EmployeesDataAssignment.aspx");
                string option = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*Vacations booking\\s*<").Groups[1].Value;
                browser.Post(("ASPxGridView1$sel", employee.IdEmployees.ToString()), ("ASPxComboBoxAction", option), ("ButtonApply", "Apply"));
                Assert.Contains("showPanelVacationsCreate();", browser.Html);
                browser.Get("time/track_portal/EmployeesDataAssignment/PanelVacationsCreate.aspx");
                browser.Post(("ASPxDateEditStartDate", "2026-03-02"), ("ASPxDateEditEndDate", "2026-03-04"), ("ButtonSave", "Confirm"));
                Assert.Contains("There where added", browser.Html);
            }
            var vacation = Assert.Single(logic.Database.GetVacationListDto(new System.Collections.Generic.List<Guid> { employee.IdEmployees }, null, null, 0));
            Assert.Equal(3, vacation.NumberDays);
        }
    }
}
