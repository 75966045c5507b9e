/*
 * Handles the outcome of a vacation decision, summarizes who approved each item, lists tasks for
 * time tracking, and gathers the inputs for hour-package calculations. A vacation decision records
 * the approval, updates tracking requests, refreshes that employee's yearly vacation summary and,
 * when enabled, recalculates data; a rejection first raises two alerts. Approval summaries parse
 * semicolon-separated approver ids and match them against cached employee names. Both hour-package
 * methods load the employee and its parameter settings, then fetch period data and hand it to
 * other Core overloads.
 */
using System;
using System.Collections.Generic;
using time.track.logic.Dtos;
using DataLayer;
using time.track.utils;
using System.Linq;
using Newtonsoft.Json;
using DevExpress.XtraReports.UI;

namespace time.track.logic
{
    public partial class Core
    {
        private void ProcessVacationsSuccess(Guid idEmployee, Guid idVacations, bool approved, DateTime dayOfProccess, string listOfDates, string portalUrl)
        {
            // On rejection two alerts are raised with the same arguments and the same link to the
            // employee's vacations page, with the date formatted as yyyy-MM-dd; only the alert
            // type differs.
            if (!approved)
            {
                NeedToSendAlert(idEmployee, Oids.idAlertsTypeEmployeesVacationsFaults, dayOfProccess, "", "", "", "", "", idVacations, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee + "&date=" + dayOfProccess.ToString("yyyy-MM-dd"), listOfDates, portalUrl, time.track.resources.Resources.Localization.Resx.Vacations);
                NeedToSendAlert(idEmployee, Oids.idAlertsTypeMarkVacations, dayOfProccess, "", "", "", "", "", idVacations, "", "AbsencesVacations/Vacations.aspx?idEmployee=" + idEmployee + "&date=" + dayOfProccess.ToString("yyyy-MM-dd"), listOfDates, portalUrl, time.track.resources.Resources.Localization.Resx.Vacations);
            }

            // The logged-in employee is recorded as the approver, and the same approved flag
            // drives both the approval record and the tracking requests.
            AddOrUpdateApprovals("vacations", idVacations, this._logic.EmployeeDetails.Employee.IdEmployees, idEmployee, approved);
            CheckTrackingRequests(idVacations, "vacations", idEmployee, approved, false, _logic.EmployeeDetails.Employee.IdEmployees);

            // Only the summary for the year of the processed day is refreshed.
            _logic.Core.RefreshVacationsResume(idEmployee, dayOfProccess.Year, "-1");


            // Recalculation is optional and runs only after the approval and summary updates.
            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                this.RecalcData(idEmployee, dayOfProccess, false);
        }
        public VacationResumeDto GetVacationResumeDto(Guid idEmployee, int year)
        {
            // A stored summary is preferred; the summary is calculated only when the database
            // returns null.
            return _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, year) ?? CalcVacationsResume(idEmployee, year);
        } 

        public List<TaskManagementDto> GetTaskManagementsWithTime()
        {
            // The fixed entry with code "0" always comes first, so the list is never empty, even
            // when no auxiliary tasks are loaded.
            List<TaskManagementDto> tasks = new List<TaskManagementDto>()
            {
                new TaskManagementDto() 
                {
                    Code = "0",
                    Name = "Assiduidade"
                }
            };

            if (_logic.AuxiliarTables.TaskManagements != null && _logic.AuxiliarTables.TaskManagements.Count > 0)
            {
                tasks.AddRange(_logic.AuxiliarTables.TaskManagements);  // preenche a lista com as tasks de acumuladores
            }
            return tasks;
        }

        // Dicionario Será: chave = IdGeneral; valor = ApprovalInfoDto (que guarda nomes + HasApproved)
        public Dictionary<Guid, ApprovalInfoDto> GetApprovalsInfoByIdGeneralList(List<Guid> idGeneralList)
        {
            // Null or empty input and a query with no rows both return an empty dictionary rather
            // than null.
            if (idGeneralList == null || idGeneralList.Count == 0)
            {
                return new Dictionary<Guid, ApprovalInfoDto>();
            }

            var dbList = _logic.Database.GetApprovalDtoByIdGeneralList(idGeneralList);
            if (dbList == null || dbList.Count == 0)
            {
                return new Dictionary<Guid, ApprovalInfoDto>();
            }

            // This id sets HasApproved; the name map skips blank names, is empty when no employee
            // list is loaded, and ToDictionary throws if two employees share an id.
            var myEmployeeId = _logic.EmployeeDetails.IdEmployee;

            // Pre-Carregar nomes
            var employeeNames = _logic.AuxiliarTables.Employees?
                .Where(x => !string.IsNullOrWhiteSpace(x.Name))
                .ToDictionary(x => x.IdEmployees, x => x.Name) ?? new Dictionary<Guid, string>();

            var result = new Dictionary<Guid, ApprovalInfoDto>(dbList.Count);

            foreach (var item in dbList)
            {
                bool hasApprovedCurrent = false;
                var currentNameList = new List<string>();

                if (!string.IsNullOrWhiteSpace(item.IdEmployeesWhoApproved))
                {
                    // Entries that fail Guid parsing are skipped; a parsed id with no known name
                    // still counts toward HasApproved but adds no name.
                    var ids = item.IdEmployeesWhoApproved.Split(';');
                    foreach (var idStr in ids)
                    {
                        if (Guid.TryParse(idStr, out Guid parsedId))
                        {
                            // Check self 
                            if (parsedId == myEmployeeId)
                                hasApprovedCurrent = true;

                            // Get name
                            if (employeeNames.TryGetValue(parsedId, out string empName))
                            {
                                // Names are shortened to their first and last words, so "Ana Maria
                                // Silva" becomes "Ana Silva"; single-word names are kept whole.
                                var parts = empName.Split(' ');
                                if (parts.Length > 1)
                                    currentNameList.Add($"{parts[0]} {parts[parts.Length - 1]}");
                                else
                                    currentNameList.Add(empName);
                            }
                        }
                    }
                }

                // Assigning through the indexer means a repeated IdGeneral keeps only the last
                // row's result.
                result[item.IdGeneral] = new ApprovalInfoDto
                {
                    ApprovedByNames = string.Join("; ", currentNameList),
                    HasApproved = hasApprovedCurrent
                };
            }
            return result;
        }

        public int GetTotalPackageHours(Guid idEmployee, DateTime date)
        {
            var employeeDto = this._logic.Database.GetEmployeeDto(idEmployee);
            var employeeParameterSettings = GetEmployeeParametersDto(employeeDto);

            var startOfMonth = new DateTime(date.Year, date.Month, 1);
            // The range ends one second before the next month starts, so for March it runs from
            // the 1st at 00:00:00 to the 31st at 23:59:59.
            var endOfMonth = startOfMonth.AddMonths(1).AddSeconds(-1);

            var hourPackageResumeList = this._logic.Database.GetHourPackageResumeListDto(idEmployees: new List<Guid> { employeeDto.IdEmployees }, startDate: startOfMonth, endDate: endOfMonth);
            // The monthly, quarterly and negative limits all come from the employee's parameter
            // settings.
            return GetTotalHourPackage(employeeDto: employeeDto, date, hourPackageResumeList, employeeParameterSettings.HourPackageMaxMonthMinutes, employeeParameterSettings.HourPackageMaxMonthPass, employeeParameterSettings.HourPackageMaxQuarterPass, employeeParameterSettings.HourPackageMaxMonthMinutesNegative);
        }
        public bool ResumePackageHours(Guid idEmployee, DateTime date)
        {

            var employeeDto = this._logic.Database.GetEmployeeDto(idEmployee);
            var employeeParameterSettings = GetEmployeeParametersDto(employeeDto);


            var idEmployees = new List<Guid> { idEmployee };
            var scheduleDto = GetScheduleFromDate(idEmployee, date);
            // The work resume covers only the given calendar day and is null when none exists.
            var workResume = _logic.Database.GetWorkResumeListDto(idEmployees, date.Date, date.Date.AddDays(1).AddSeconds(-1)).FirstOrDefault();
            // Absences are searched within the schedule's own start and end of day, not the
            // calendar day.
            var absencesWithReason = _logic.Database.GetAbsencesWithReasonListDto(idEmployees, scheduleDto.StartOfDay, scheduleDto.EndOfDay, null, 0, 1);

            // All loaded data goes to the overload that does the actual resume.
            return ResumePackageHours(date, employeeDto, scheduleDto, workResume, employeeParameterSettings, absencesWithReason);
        }

    }


}
