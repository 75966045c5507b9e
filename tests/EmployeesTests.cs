using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;

namespace time.track.tests
{
    [Collection("portal")]
    public class EmployeesTests
    {
        private static WebSession Admin() => new WebSession().LogIn("admin", "admin");

        /// <summary>An employee the admin sees in the selection tree (the tree is loaded at login).</summary>
        private static EmployeeDto NewEmployee(Logic logic, string name, int number)
        {
            var employee = new EmployeeDto { IdEmployees = Guid.NewGuid(), Name = name, Number = number, Enable = true, IdDepartment = Oids.idDepartment, TypeOfApproval = 0 };
            logic.Database.GenericRepository.Insert(employee);
            return employee;
        }

        private static string Grid(WebSession browser, string id = "ASPxGridView1") => browser.Html.Substring(browser.Html.IndexOf(id + "\""));

        private static string Alert(WebSession browser) => Regex.Match(browser.Html, "title: '([^']*)'").Groups[1].Value;

        /// <summary>A vacation request made in April for May: found by request date in April, by occurrence date in May.</summary>
        [Fact]
        public void ConsultTrackingRequestsListsTheEmployeesRequests()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Tracked P11", 1101);
            var vacation = new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employee.IdEmployees, StartDate = new DateTime(2026, 5, 4), EndDate = new DateTime(2026, 5, 8), DateOfProccess = DateTime.Today };
            logic.Database.GenericRepository.Insert(vacation);
            logic.Database.AddTrackingRequestDto(new TrackingRequestDto { IdTrackingRequests = Guid.NewGuid(), IdEmployeesRequest = employee.IdEmployees, IdEmployeesWhoMadeTheRequest = employee.IdEmployees, IdGeneral = vacation.IdVacations, TypeOfTracking = "vacations", DateRequest = new DateTime(2026, 4, 10) });
            using (var browser = Admin())
            {
                var id = ("TreeDeps$sel", employee.IdEmployees.ToString());
                browser.Get("ConsultTrackingRequests.aspx").Post(id, ("ASPxDateEdit1", "2026-04-01"), ("ASPxDateEdit2", "2026-04-30"), ("ASPxButton2", "Consult"));
                Assert.Matches("Tracked P11.*Vacations.*04/05/2026.*10/04/2026", Regex.Replace(Grid(browser), "<[^>]+>", ""));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxButton2", "Consult"));
                Assert.Equal("Dont exist data for selected employees and interval", Alert(browser));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-01"), ("ASPxDateEdit2", "2026-05-31"), ("ASPxCheckBoxSearchByOccurenceDate", "on"), ("ASPxButton2", "Consult"));
                Assert.Contains("Tracked P11", Grid(browser));
                browser.Post(id, ("ASPxDateEdit1", "2026-05-31"), ("ASPxDateEdit2", "2026-05-01"), ("ASPxButton2", "Consult"));
                Assert.Equal("The start date is greater than the end date", Alert(browser));
            }
        }

        private static void Clock(Logic logic, Guid idEmployee, DateTime date) =>
            logic.Database.GenericRepository.Insert(new MovementDto { IdMoviments = Guid.NewGuid(), IdEmployee = idEmployee, Date = date, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true });

        /// <summary>An employee clocked in today is listed as in once the statistics are recalculated.</summary>
        [Fact]
        public void StatisticsListShowsWhoIsInToday()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Present P11", 1102);
            Clock(logic, employee.IdEmployees, DateTime.Today.AddMinutes(1));
            using (var browser = Admin())
            {
                browser.Get("StatisticsList.aspx").Post(("ASPxRadioButtonList", "0"), ("ASPxButtonRecalc", "Recalculate"));
                Assert.Contains("Present P11", Grid(browser));
                browser.Post(("ASPxRadioButtonList", "7"), ("ASPxButtonConsult", "Consult"));
                Assert.DoesNotContain("Present P11", Grid(browser));
            }
        }

        /// <summary>Two movements put an employee on a break, an approved vacation in the vacations, nothing in the others.</summary>
        [Fact]
        public void CalcStatisticsSortsTheEmployeesOfToday()
        {
            var logic = Portal.NewLogic();
            Guid onBreak = NewEmployee(logic, "Break P11", 1103).IdEmployees, away = NewEmployee(logic, "Away P11", 1104).IdEmployees, other = NewEmployee(logic, "Other P11", 1105).IdEmployees;
            Clock(logic, onBreak, DateTime.Today.AddMinutes(1));
            Clock(logic, onBreak, DateTime.Today.AddMinutes(2));
            logic.Database.GenericRepository.Insert(new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = away, StartDate = DateTime.Today, EndDate = DateTime.Today, DateOfProccess = DateTime.Today, Approved = true, ApprovedBySuperior = true });
            logic.Core.calcStatistics();
            var statistic = logic.Database.GetStatisticListDtoByDate(DateTime.Today);
            Assert.Contains(onBreak.ToString(), statistic.EmployeesOnBreak);
            Assert.DoesNotContain(onBreak.ToString(), statistic.EmployeesIn);
            Assert.Contains(away.ToString(), statistic.EmployeesVacation);
            Assert.Contains(other.ToString(), statistic.EmployeesOthers);
            Assert.DoesNotContain(away.ToString(), statistic.EmployeesOthers);
            Assert.Null(logic.Database.GetStatisticListDtoByDate(new DateTime(2001, 1, 1)));
        }

        /// <summary>A monthly-faults alert for one employee: saved with its threshold and link, then shown again for editing.</summary>
        [Fact]
        public void AlertDetailsSavesAnAlertForTheSelectedEmployee()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Alerted P11", 1106);
            string name = "Faults " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertDetails.aspx");
                string type = Regex.Match(browser.Html, "<option value=\"(\\d+)\">\\s*MonthFaults").Groups[1].Value;
                browser.Post(("ASPxComboBoxType", type), ("__EVENTTARGET", "ctl00$MainContent$ASPxComboBoxType"));
                Assert.Contains("Atingiu o limite de faltas mensais", browser.Html);
                browser.Post(("ASPxTextBoxName", ""), ("ButtonSave", "Save"));
                Assert.Equal("Please fill out the field of assignment name", Alert(browser));
                browser.Post(("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxTextBoxName", name), ("ASPxSpinProperties", "3"), ("ASPxTimeEditTime", "09:30"), ("ButtonSave", "Save"));
                Assert.Equal("Alert added successfully", Alert(browser));
                var alert = Assert.Single(logic.Database.GetAllAlertDto(), a => a.Name == name);
                Assert.Equal(("3", "09:30"), (alert.Properties, alert.Time));
                Assert.Equal(employee.IdEmployees, Assert.Single(logic.Database.GetEmployeeAlertListDtoByAlert(alert.IdAlerts)).IdEmployees);
                Assert.Contains("value=\"" + name + "\"", browser.Get("Alerts/AlertDetails.aspx?idAlerts=" + alert.IdAlerts).Html);
                Assert.Equal("The id is not valid", Alert(browser.Get("Alerts/AlertDetails.aspx?idAlerts=x")));
            }
        }

        /// <summary>An e-mail an alert sent to an employee is listed for its dates and exported to Excel.</summary>
        [Fact]
        public void AlertExportEmailsListsAndExportsTheSentEmails()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Mailed P11", 1107);
            var link = new EmployeeAlertDto { IdEmployeesAlerts = Guid.NewGuid(), IdAlerts = Guid.NewGuid(), IdEmployees = employee.IdEmployees };
            logic.Database.AddEmployeeAlertDto(link);
            logic.Database.GenericRepository.Execute("INSERT INTO AlertsEmail (IdAlertsEmail, IdEmployeesAlerts, IdAlerts, DateSend, EmailsToSend, SubjecToSend, BodyToSend) VALUES (@Id, @Link, @Alert, @Date, 'p11@example.com', 'Limit P11', 'Body')",
                new { Id = Guid.NewGuid(), Link = link.IdEmployeesAlerts, Alert = link.IdAlerts, Date = new DateTime(2026, 3, 10, 9, 30, 0) });
            using (var browser = Admin())
            {
                browser.Get("Alerts/AlertList.aspx").Post(("ButtonExportAlertsEmails", "E-mails"));
                var inputs = new[] { ("TreeDeps$sel", employee.IdEmployees.ToString()), ("ASPxDateEditStartDate", "2026-03-01"), ("ASPxDateEditEndDate", "2026-03-31"), ("ASPxButtonConsult", "Consult") };
                Assert.Matches("Mailed P11.*10/03/2026.*p11@example.com.*Limit P11", Regex.Replace(browser.Post(inputs).Html, "<[^>]+>", ""));
                Assert.StartsWith("PK", browser.Post(("ButtonExcel", "Excel")).Html);
                inputs[2] = ("ASPxDateEditStartDate", "2026-03-11");
                Assert.DoesNotContain("Limit P11", browser.Get("Alerts/AlertExportEmails.aspx").Post(inputs).Html);
            }
        }

        /// <summary>
        /// A day's treatment: observations, manual extra hours and a corrected entry saved through the grid's edit row;
        /// once the day is validated other changes are refused.
        /// </summary>
        [Fact]
        public void EmployeesTreatmentSavesADaysTreatment()
        {
            var logic = Portal.NewLogic();
            var employee = NewEmployee(logic, "Treated P11", 1108);
            DateTime day = new DateTime(2026, 3, 2), none = SharedUtils.GetMinimunDate();
            var resume = new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee.IdEmployees, Date = day, StartOfDay = day, EndOfDay = day.GetEndDay(),
                M1 = day.AddHours(8), M2 = day.AddHours(17), ExtraHoursManualValue = none, EfectiveWorkHoursManualValue = none };
            logic.Database.AddWorkResumeDto(resume);
            const string Table = "ctl00$MainContent$gridExceptionList";
            var employeeSelected = ("TreeDeps$sel", employee.IdEmployees.ToString());
            using (var browser = Admin())
            {
                browser.Get("EmployeesTreatment.aspx").Post(employeeSelected, ("ASPxDateEdit1", "2026-03-02"), ("ASPxDateEdit2", "2026-03-02"), ("ASPxButtonConsult", "Consult"));
                Assert.Contains("08:00", Grid(browser, "gridExceptionList"));
                browser.Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "EDIT|0"));
                browser.Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "UPDATE"), ("$ed28", "Checked P11"), ("$ed22", "01:30"), ("$ed6", "08:30"));
                Assert.Contains("Checked P11", Grid(browser, "gridExceptionList"));
                var saved = logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Single();
                Assert.True(saved.ExtraHoursManual);
                Assert.Equal(none.AddMinutes(90), saved.ExtraHoursManualValue);
                Assert.NotNull(logic.Database.GetMovementDtoByEmployeeAndDate(employee.IdEmployees, day.AddHours(8.5), false));

                saved.Closed = true;
                logic.Database.UpdateWorkResumeDto(saved);
                browser.Post(employeeSelected, ("ASPxButtonConsult", "Consult")).Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "EDIT|0"));
                browser.Post(employeeSelected, ("__EVENTTARGET", Table), ("__EVENTARGUMENT", "UPDATE"), ("$ed4", "on"), ("$ed28", "Changed P11"));
                Assert.Contains("Validated day it is not possible to make changes", browser.Html);
                Assert.Equal("Checked P11", logic.Database.GetWorkResumeListDto(new List<Guid> { employee.IdEmployees }, day, day.GetEndDay()).Single().Observations);
            }
        }
    }
}
