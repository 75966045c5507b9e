/*
 * Decides whether a request needs approval from an employee's superiors and whether it has it,
 * records approvals and tracking entries, and computes yearly vacation balances.
 * CheckApprovedOrNot reads the configured approval mode (by levels, by number of approvals, or
 * none) and evaluates a stored approval record. AddOrUpdateApprovals writes that record through
 * UpdateApproval and AdjustLevelOfApproval, which raise the level with the same superior-matching
 * step that CheckApprovedOrNot uses. CheckTrackingRequests keeps one log per request of who
 * approved or deleted it. CalcVacationsResume builds a year's vacation total from the previous
 * year's leftover, seniority rules, absence-based bonuses and discounts, and
 * RefreshVacationsResume fills in the days used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Checks if a specific request (create/update/delete) is approved, either automatically
        /// or based on requiring approvals from superiors (by levels or by number of approvals).
        /// </summary>
        public bool CheckApprovedOrNot(
            string type,
            Guid idGeneral,
            Guid idEmployeeMakesRequest,
            Guid idEmployeeForWichIsRequest,
            bool automaticApproval,
            bool insert,
            bool isToApprove,
            Guid? idReason = null)
        {
            // Stays false when an exception is thrown below, so after the error is logged a
            // failure is reported as not approved.
            bool approved = false;
            try
            {
                // If the employee is the same, we can skip approval logic rules:
                if (idEmployeeForWichIsRequest == idEmployeeMakesRequest)
                {
                    // A request made for oneself skips the superiors entirely, and the result is
                    // just the caller's automaticApproval flag.
                    approved = automaticApproval;
                }
                else
                {
                    // Retrieve approval object only if not inserting
                    var approvalDto = insert ? new ApprovalDto() : (_logic.Database.GetApprovalDto(idGeneral) ?? new ApprovalDto());

                    // Decide if approval is required for this type
                    if ((type == "vacations" && _logic.Parameters.ParametersDto.ApprovalVacationsRequired)
                        || (type == "absences" && _logic.Parameters.ParametersDto.ApprovalAbsencesRequired)
                        || (type == "moviments" && _logic.Parameters.ParametersDto.ApprovalMovimentsRequired)
                        || (type == "extraHours" && _logic.Parameters.ParametersDto.ApprovalExtraHoursRequired)
                        || (type == "newEmployee" && _logic.Parameters.ParametersDto.ApprovalNewEmployeesRequired)
                        || (type == "editEmployee" && _logic.Parameters.ParametersDto.ApprovalEditEmployeesRequired)
                        || (type == "deleteEmployee" && _logic.Parameters.ParametersDto.ApprovalDeleteEmployeesRequired))
                    {
                        // If the system uses "by levels" approach and the type supports it:
                        if (_logic.Parameters.ParametersDto.ApprovalByLevels
                            && ((type == "vacations" && _logic.Parameters.ParametersDto.ApprovalByLevelsVacations)
                                || (type == "absences" && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences)
                                || (type == "moviments" && _logic.Parameters.ParametersDto.ApprovalByLevelsMoviments)
                                || (type == "extraHours" && _logic.Parameters.ParametersDto.ApprovalByLevelsExtraHours)))
                        {
                            // For an insert the level starts from a fresh ApprovalDto's default
                            // value, otherwise from the stored record's level. A levelNeeded of -1
                            // means there is no reason-specific target level.
                            int currentLevel = approvalDto.LevelOfApproval;
                            int levelNeeded = -1;

                            // Check if we have a specific approval level for the absence's reason:
                            if (type == "absences" && idReason != null && idReason.HasValue)
                            {
                                // Only absences whose reason has AllSuperiorLevels set to false
                                // get a custom target level.
                                var reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
                                if (reason != null && !reason.AllSuperiorLevels)
                                {
                                    // The last comma-separated entry is taken as the target level.
                                    // For "1,3" levelNeeded becomes 3, and a non-numeric last
                                    // entry leaves it at -1.
                                    string[] customLevels = reason.CustomApprovalLevels.Split(',');
                                    if (customLevels.Length > 0)
                                    {
                                        // Try parse the last one as the final required level
                                        if (!int.TryParse(customLevels[customLevels.Length - 1], out levelNeeded))
                                            levelNeeded = -1;
                                    }
                                }
                            }

                            // The superiors belong to the employee the request is for, not to the
                            // employee making it.
                            var superiors = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployeeForWichIsRequest);
                            if (isToApprove)
                            {
                                // Identify the level for the current approver
                                foreach (var s in superiors)
                                {
                                    // Only the first superior entry that matches the requester and
                                    // is above the current level counts. AdjustLevelOfApproval
                                    // applies this same step when it stores the record, so this
                                    // check predicts the level the record will hold.
                                    if (s.IdEmployeesSuperior == idEmployeeMakesRequest && currentLevel < s.Level)
                                    {
                                        currentLevel = s.Level;
                                        break;
                                    }
                                }
                            }

                            // If we haven't reached the last level, or the required level isn't met => not approved
                            if (superiors.Count > 0)
                            {
                                // Approval needs the current level to reach the level of the final
                                // superior entry, or to reach levelNeeded when one is set. With
                                // superiors at levels 1, 2 and 3, a current level of 2 and
                                // levelNeeded -1, the result is false; with levelNeeded 2 it is
                                // true.
                                if (currentLevel < superiors.LastOrDefault().Level && (levelNeeded <= -1 || currentLevel < levelNeeded))
                                    approved = false;
                                else
                                    approved = true;
                            }
                            else
                            {
                                // An employee with no superiors cannot collect level approvals, so
                                // the request passes.
                                approved = true;
                            }
                        }
                        // Else, if the system uses a "number of approvals" approach:
                        else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
                        {
                            // Types outside the by-levels list, such as the employee types, come
                            // to this branch whenever approval is required for them and the number
                            // mode is on.
                            int needed = _logic.Parameters.ParametersDto.NumberOfApprovals;

                            // If the absence reason is overshadowing the required number of approvals:
                            if (type == "absences" && idReason != null && idReason.HasValue)
                            {
                                var reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
                                // A reason's own count replaces the global one only when it is
                                // positive; zero or less keeps the parameter value. With 2 needed
                                // and one stored approval, an approving call counts 1 + 1 = 2 and
                                // passes, while a non-approving call counts 1 and fails.
                                if (reason != null && reason.NumberOfApprovalsRequired > 0)
                                    needed = reason.NumberOfApprovalsRequired;
                            }
                            // +1 if we are in process of approving
                            if ((isToApprove ? 1 : 0) + approvalDto.NumberOfApprovals >= needed)
                                approved = true;
                        }
                        else
                        {
                            // No "by-level" or "number" approach => automatically pass
                            approved = true;
                        }
                    }
                    else
                    {
                        // Approval not required at all => automatically pass
                        approved = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The client id prefix is added only in cloud mode, so each client's log lines can
                // be told apart.
                Shared.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex);
            }
            return approved;
        }

        /// <summary>
        /// Adds or updates the approval record (ApprovalDto) when a user approves or requests approval.
        /// Modifies the approvalDto to add who approved, the new level or number, etc.
        /// </summary>
        public int AddOrUpdateApprovals(
            string type,
            Guid idGeneral,
            Guid idEmployeeMakesRequest,
            Guid idEmployeeForWichIsRequest,
            bool approved,
            bool isToApprove = true,
            Guid? idReason = null)
        {
            // Returns -2 when the requester is already in the stored approver list. It returns 1
            // in every other case, including after an exception has been logged.
            try
            {
                var approvalDto = _logic.Database.GetApprovalDto(idGeneral);
                // The approver list is a string of GUIDs separated by semicolons, so membership is
                // checked with a text search.
                if (approvalDto != null)
                {
                    // Already approved by the same employee => nothing to do
                    if (approvalDto.IdEmployeesWhoApproved.Contains(idEmployeeMakesRequest.ToString()))
                        return -2;

                    // Update the approval record if isToApprove is set
                    if (isToApprove)
                    {
                        // An existing record is changed only on approving calls; otherwise it
                        // stays as stored and nothing is written.
                        UpdateApproval(approvalDto, idEmployeeMakesRequest, type, idEmployeeForWichIsRequest, approved, idReason);
                        _logic.Database.UpdateApprovalDto(approvalDto);
                    }
                }
                else
                {
                    // Create a new approval record
                    approvalDto = new ApprovalDto
                    {
                        IdGeneral = idGeneral,
                        TypeOfApproval = type,
                        Approved = approved
                    };
                    // A new record is saved even when the call is not an approval, so later calls
                    // take the update path above.
                    if (isToApprove)
                    {
                        // The requester is written as the first approver before UpdateApproval
                        // runs. UpdateApproval then finds the id already present and does not
                        // append it a second time.
                        approvalDto.IdEmployeesWhoApproved = idEmployeeMakesRequest.ToString();
                        // The sixth argument passed here is idReason, which lands in
                        // UpdateApproval's idReason parameter.
                        UpdateApproval(approvalDto, idEmployeeMakesRequest, type, idEmployeeForWichIsRequest, approved, idReason);
                    }
                    else if (_logic.Parameters.ParametersDto.ApprovalByLevels
                             && type == "absences"
                             && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences)
                    {
                        // Adjust level only if it's by-levels and absences
                        AdjustLevelOfApproval(approvalDto, type, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest, idReason);
                    }
                    // The record is added after the level or count changes, so the first stored
                    // version already carries them.
                    _logic.Database.AddApprovalDto(approvalDto);
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex);
            }
            return 1;
        }

        /// <summary>
        /// Updates the approval DTO to record that the employee approved the request, handles "by levels" logic if needed.
        /// </summary>
        private void UpdateApproval(
            ApprovalDto approvalDto,
            Guid idEmployeeMakesRequest,
            string type,
            Guid idEmployeeForWichIsRequest,
            bool approved,
            Guid? idReason = null)
        {
            // Mark that this employee has approved
            if (!approvalDto.IdEmployeesWhoApproved.Contains(idEmployeeMakesRequest.ToString()))
            {
                // A semicolon is placed only when the list is already non-empty, which gives
                // "id1;id2" with no leading separator.
                if (!string.IsNullOrEmpty(approvalDto.IdEmployeesWhoApproved))
                    approvalDto.IdEmployeesWhoApproved += ";";
                approvalDto.IdEmployeesWhoApproved += idEmployeeMakesRequest.ToString();
            }

            // If the system uses "by levels", adjust the level
            if (IsApprovalByLevelsRequired(type, false))
            {
                // Level mode and count mode exclude each other here: when
                // IsApprovalByLevelsRequired(type, false) holds, NumberOfApprovals is not
                // incremented.
                AdjustLevelOfApproval(approvalDto, type, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest, idReason);
            }
            else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
            {
                // If we're using "number of approvals," just increment
                approvalDto.NumberOfApprovals++;
            }
        }

        /// <summary>
        /// Adjusts the approval level based on the approving employee's superior rank, depending on the reason for the absence if applicable.
        /// </summary>
        private void AdjustLevelOfApproval(
            ApprovalDto approvalDto,
            string type,
            bool approved,
            Guid idEmployeeMakesRequest,
            Guid idEmployeeForWichIsRequest,
            Guid? idReason)
        {
            // Find the superior level of the employee that is approving
            var superiors = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployeeForWichIsRequest);
            // Scans the superiors of the employee the request is for. The first entry that matches
            // the approver and has a higher level than the stored one raises the record's level.
            // An approver who is not a superior, or whose level is not above the stored one,
            // changes nothing.
            foreach (var s in superiors)
            {
                if (s.IdEmployeesSuperior == idEmployeeMakesRequest && approvalDto.LevelOfApproval < s.Level)
                {
                    approvalDto.LevelOfApproval = s.Level;
                    break;
                }
            }

            // If it's a custom approval based on the reason
            if (type == "absences" && idReason != null && idReason.HasValue && !approved)
            {
                // Only calls with approved set to false move the level further, and only for
                // absences whose reason lists custom levels.
                var reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
                if (reason != null && !reason.AllSuperiorLevels)
                {
                    // Advances the level until the number of the next level appears in
                    // CustomApprovalLevels, stopping at 20. With "2,4" and level 2 it moves to 3
                    // and stops, since "4" is present; with level 1 it stays, since "2" is
                    // present. The cap ends the loop when no later level is listed.
                    while (!reason.CustomApprovalLevels.Contains((approvalDto.LevelOfApproval + 1).ToString()) && approvalDto.LevelOfApproval < 20)
                    {
                        approvalDto.LevelOfApproval++;
                    }
                }
            }
        }

        /// <summary>
        /// Checks or updates Tracking Requests: marking them as approved/rejected/deleted by employees with superiors.
        /// </summary>
        public void CheckTrackingRequests(
            Guid idGeneral,
            string type,
            Guid idEmployee,
            bool approved,
            bool delete,
            Guid idEmployeeApproveReject)
        {
            try
            {
                // There is one tracking record per idGeneral: an existing one is updated and a
                // missing one is created.
                var trDto = _logic.Database.GetTrackingRequestDtoByIdGeneral(idGeneral);
                if (trDto != null)
                {
                    // If approving or deleting
                    if (approved || delete)
                    {
                        // if "by levels" is needed for approvals on track
                        if (IsApprovalByLevelsRequired(type, true))
                        {
                            // In by-levels mode each distinct approver is appended to the
                            // semicolon-separated list, and the approval date moves to the latest
                            // approval.
                            if (approved && !trDto.IdEmployeesApprovedRejected.Contains(idEmployeeApproveReject.ToString()))
                            {
                                trDto.IdEmployeesApprovedRejected += string.IsNullOrEmpty(trDto.IdEmployeesApprovedRejected)
                                    ? idEmployeeApproveReject.ToString()
                                    : ";" + idEmployeeApproveReject.ToString();

                                trDto.ApprovedRejected = approved.ToString();
                                trDto.DateApprovedRejected = DateTime.Now;
                            }
                            // Deleters build up the same way. When both flags are set, both lists
                            // and both dates are updated in one call.
                            if (delete && !trDto.IdEmployeesDeleted.Contains(idEmployeeApproveReject.ToString()))
                            {
                                trDto.IdEmployeesDeleted += string.IsNullOrEmpty(trDto.IdEmployeesDeleted)
                                    ? idEmployeeApproveReject.ToString()
                                    : ";" + idEmployeeApproveReject.ToString();

                                // Deleted stores delete.ToString(), so a delete is recorded as
                                // "True" whether or not it was approved.
                                trDto.Deleted = delete.ToString();
                                trDto.DateDeleted = DateTime.Now;
                            }
                        }
                        else
                        {
                            // if logic is simpler
                            if (approved && string.IsNullOrEmpty(trDto.IdEmployeesApprovedRejected))
                            {
                                // Without levels only the first approver and the first deleter are
                                // kept; later calls leave these fields as they are.
                                trDto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                                trDto.ApprovedRejected = approved.ToString();
                                trDto.DateApprovedRejected = DateTime.Now;
                            }
                            if (delete && string.IsNullOrEmpty(trDto.IdEmployeesDeleted))
                            {
                                trDto.IdEmployeesDeleted = idEmployeeApproveReject.ToString();
                                trDto.Deleted = delete.ToString();
                                trDto.DateDeleted = DateTime.Now;
                            }
                        }
                        // The record is saved only on approve or delete calls, so a call with both
                        // flags false leaves an existing record untouched.
                        _logic.Database.UpdateTrackingRequestDto(trDto);
                    }
                }
                else
                {
                    // If none found, create a new entry
                    trDto = new TrackingRequestDto
                    {
                        TypeOfTracking = type,
                        IdGeneral = idGeneral,
                        IdEmployeesRequest = idEmployee,
                        DateRequest = DateTime.Now,
                        IdEmployeesWhoMadeTheRequest = idEmployeeApproveReject
                    };
                    // On a new record the requester field holds idEmployeeApproveReject, the
                    // employee acting in this call.
                    if (approved)
                    {
                        trDto.ApprovedRejected = "true";
                        trDto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                        trDto.DateApprovedRejected = DateTime.Now;
                    }
                    if (delete)
                    {
                        // When both flags are set the delete block runs second, so the new record
                        // ends with "false" and the delete details.
                        trDto.ApprovedRejected = "false";
                        trDto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                        trDto.DateApprovedRejected = DateTime.Now;
                        trDto.Deleted = "true";
                        trDto.IdEmployeesDeleted = idEmployeeApproveReject.ToString();
                        trDto.DateDeleted = DateTime.Now;
                    }
                    _logic.Database.AddTrackingRequestDto(trDto);
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex);
            }
        }

        /// <summary>
        /// Computes the vacation summary for a given employee and year (calculations of used, older, etc.).
        /// </summary>
        public VacationResumeDto CalcVacationsResume(Guid idEmployee, int year)
        {
            try
            {
                // This holds the record for the requested year itself; the previous year's record
                // is read separately below.
                var vacationResumeLastYear = _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, year);
                // If the year is before current year and still doesn't exist => create a blank entry
                if (year < DateTime.Now.Year && vacationResumeLastYear == null)
                {
                    // A missing record for a past year is stored empty and returned without any
                    // calculation.
                    vacationResumeLastYear = new VacationResumeDto
                    {
                        IdEmployee = idEmployee,
                        Year = year,
                        IsNew = true
                    };
                    _logic.Database.AddVacationResumeDto(vacationResumeLastYear);
                    return vacationResumeLastYear;
                }

                if (vacationResumeLastYear == null)
                {
                    // A missing record for the current or a later year is built in memory and
                    // saved only after the calculation, through the IsNew check at the end.
                    vacationResumeLastYear = new VacationResumeDto
                    {
                        IdEmployee = idEmployee,
                        Year = year,
                        IsNew = true
                    };
                }

                // If manually set => skip auto-calc
                if (vacationResumeLastYear.ManualyClassified)
                {
                    // Manually classified records are returned unchanged and are never
                    // recalculated or saved here.
                    return vacationResumeLastYear;
                }

                // Looking at previous year for the leftover days
                int _year = year - 1;

                // Older is reset before use, so no carry-over remains when there is no
                // previous-year record.
                vacationResumeLastYear.Older = 0;
                var lastYearResume = _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, _year);
                if (lastYearResume != null)
                {
                    // If old vacations are not approved yet, they don't carry over
                    float older = lastYearResume.OlderApproved ? lastYearResume.Older : 0;
                    // The carry-over is last year's total, plus its older days only if those were
                    // approved, minus what was used. A total of 22, 3 approved older days and 20
                    // used gives 5; with the older days not approved it gives 2. The result can be
                    // negative.
                    vacationResumeLastYear.Older = (lastYearResume.Total + older) - lastYearResume.Used;
                }

                // The base total is the VacationsDays parameter, since manually classified records
                // have already returned above.
                vacationResumeLastYear.Total = vacationResumeLastYear.ManualyClassified 
                    ? vacationResumeLastYear.Total 
                    : _logic.Parameters.ParametersDto.VacationsDays;

                // VacationConfigurationDtos => extra days for seniority
                var configList = _logic.Database.GetAllVacationConfigurationDto();
                // Seniority rules apply only when at least one configuration exists and the
                // employee is found.
                if (configList != null && configList.Count > 0)
                {
                    var employeeDto = _logic.Database.GetEmployeeDto(idEmployee);
                    // A public-function join year before 1940 makes the normal join date the
                    // reference date instead.
                    if (employeeDto != null)
                    {
                        // For public employees, use public function dates, else normal
                        var dateComparision = employeeDto.PublicFunctionJoinDateDecrypt.Year < 1940
                            ? employeeDto.JoinDateDecrypt
                            : employeeDto.PublicFunctionJoinDateDecrypt;

                        // Years of service are counted up to today, not up to the requested year.
                        int diffYears = Utils.CalculateYearsToDate(dateComparision, DateTime.Now);

                        foreach (var config in configList)
                        {
                            // The first configuration in list order whose half-open range
                            // [FirstYear, LastYear) contains the years of service applies, and the
                            // break stops at it.
                            if (diffYears >= config.FirstYear && diffYears < config.LastYear)
                            {
                                // 2 days per month, etc.
                                if (config.TwoDayForEachMonthOfWork && dateComparision.Year == year)
                                {
                                    // In the join year the base becomes two days for each
                                    // remaining month, capped at 20. Joining in March gives (12 -
                                    // 3) * 2 = 18; joining in January gives 22, which is cut to
                                    // 20.
                                    int calc = (12 - dateComparision.Month) * 2;
                                    if (calc > 20) calc = 20;
                                    vacationResumeLastYear.Total = calc;
                                }
                                else if (config.OneDayForEachMonthOfWork && dateComparision.Year == year)
                                {
                                    // The one-day variant gives 12 minus the month with no cap, so
                                    // 9 for a March join.
                                    vacationResumeLastYear.Total = (12 - dateComparision.Month);
                                }
                                // The configuration's extra days are added on top, whether or not
                                // a month rule replaced the base.
                                vacationResumeLastYear.Total += config.NumberDaysToAdd;
                                break;
                            }
                        }
                    }
                }

                // Absences in previous year => sum them as "equivalentAbsences" and see if we get extra days
                var absLastYear = _logic.Database.GetAbsencesWithReasonListDto(
                    new List<Guid> { idEmployee },
                    new DateTime(_year, 1, 1),
                    new DateTime(_year, 12, 31, 23, 59, 59),
                    null,
                    0, 1
                );

                // The enhancement rules use the previous year's absences, which are fetched once
                // above and reused for the discount step.
                var rulesList = _logic.Database.GetAllVacationEnhancementRuleDto();
                if (rulesList != null && rulesList.Count > 0)
                {
                    if (absLastYear != null && absLastYear.Count > 0)
                    {
                        // only unjustified
                        var unjustified = absLastYear.Where(x => x.Reason.IsUnjustifiedAbsence).ToList();
                        // Only unjustified absences count toward the bonus threshold.
                        int totalMinutes = 0;
                        foreach (var t in unjustified)
                            totalMinutes += t.Absence.Hours * 60 + t.Absence.Minutes;

                        float equivalentAbsences = 0;
                        if (totalMinutes > 0)
                        {
                            float totalHours = totalMinutes / 60f;
                            // Minutes are turned into 8-hour days, and the remainder is rounded up
                            // to a half or a whole day. 810 minutes is 13.5 hours, one full day
                            // plus 5.5 hours, giving 2; 600 minutes is one day plus 2 hours,
                            // giving 1.5.
                            int fullDays = (int)(totalHours / 8);
                            float leftoverHours = totalHours % 8;

                            equivalentAbsences = fullDays;
                            if (leftoverHours > 0 && leftoverHours <= 4)
                            {
                                equivalentAbsences += 0.5f;
                            }
                            else if (leftoverHours > 4)
                            {
                                equivalentAbsences += 1;
                            }
                        }

                        // The tightest active rule applies: rules are ordered by MaxAbsences
                        // ascending and the first whose limit covers the count is taken. With
                        // limits 0, 2 and 5 and a count of 1.5, the rule with 2 applies; above 5
                        // no bonus is added.
                        var rule = rulesList
                            .Where(x => x.IsActive)
                            .OrderBy(x => x.MaxAbsences)
                            .FirstOrDefault(x => x.MaxAbsences >= (decimal)equivalentAbsences);
                        if (rule != null)
                        {
                            vacationResumeLastYear.Total += rule.NumberDaysToAdd;
                        }
                    }
                    else
                    {
                        // no absences => maybe a rule for zero
                        var ruleZero = rulesList
                            .Where(x => x.IsActive)
                            .OrderBy(x => x.MaxAbsences)
                            .FirstOrDefault(x => x.MaxAbsences >= 0);
                        // With no absences at all, the first active rule with a non-negative limit
                        // applies. That is the same rule chosen when every absence is justified
                        // and the count is therefore 0.
                        if (ruleZero != null)
                        {
                            vacationResumeLastYear.Total += ruleZero.NumberDaysToAdd;
                        }
                    }
                }

                // Reasons that discount future vacations
                float daysToSubtract = 0;
                if (absLastYear != null)
                {
                    // Each absence whose reason discounts next year's vacations is weighed on its
                    // own; the absences are not summed first.
                    var futureDiscounted = absLastYear
                        .Where(x => x.Reason.DiscountFromVacationsNextYear == 1)
                        .ToList();

                    if (futureDiscounted != null && futureDiscounted.Count > 0)
                    {
                        foreach (var item in futureDiscounted)
                        {
                            var ts = new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0);
                            // An absence of more than 300 minutes costs a full day and one of 300
                            // minutes or less costs half a day. A 6-hour absence subtracts 1 and a
                            // 4-hour one subtracts 0.5.
                            if (ts.TotalMinutes > 300) // Over 5 hours => 1 day
                                daysToSubtract++;
                            else
                                daysToSubtract += 0.5f;
                        }
                    }
                }
                // The total can drop below zero when the discounts exceed the days granted.
                vacationResumeLastYear.Total -= daysToSubtract;

                // Save or update
                if (vacationResumeLastYear.IsNew)
                    _logic.Database.AddVacationResumeDto(vacationResumeLastYear);
                else
                    _logic.Database.UpdateVacationResumeDto(vacationResumeLastYear);

                return vacationResumeLastYear;
            }
            catch (Exception ex)
            {
                Shared.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex);
                // Null tells the caller that the calculation failed; the error has already been
                // logged.
                return null;
            }
        }

        /// <summary>
        /// Refreshes the “Used” portion of vacation resumes for a given year and employee.
        /// </summary>
        public void RefreshVacationsResume(Guid idEmployee, int year, string notes)
        {
            try
            {
                // Used is rebuilt from scratch on each call and replaces the stored value rather
                // than adding to it.
                float vacationsUsed = 0;
                var listVacations = _logic.Database.GetVacationListDto(
                    new List<Guid> { idEmployee },
                    new DateTime(year, 1, 1),
                    new DateTime(year, 12, 31, 23, 59, 59),
                    1
                );
                if (listVacations != null)
                {
                    // Each vacation in the year adds its NumberDays.
                    foreach (var vac in listVacations)
                        vacationsUsed += vac.NumberDays;
                }

                var absList = _logic.Database.GetAbsencesWithReasonListDto(
                    new List<Guid> { idEmployee },
                    new DateTime(year, 1, 1),
                    new DateTime(year, 12, 31, 23, 59, 59),
                    null,
                    0, 1
                );
                if (absList != null)
                {
                    // Absences whose reason discounts from this year's vacations count toward Used
                    // under the same 300-minute rule: more than five hours is one day, otherwise
                    // half a day.
                    var discounted = absList.Where(x => x.Reason.DiscountFromVacations == 1).ToList();
                    if (discounted != null && discounted.Count > 0)
                    {
                        foreach (var item in discounted)
                        {
                            var ts = new TimeSpan(item.Absence.Hours, item.Absence.Minutes, 0);
                            if (ts.TotalMinutes > 300)
                                vacationsUsed++;
                            else
                                vacationsUsed += 0.5f;
                        }
                    }
                }

                // Only Used and Notes change, and Total stays as CalcVacationsResume set it.
                // Nothing is written when no resume is found.
                var resume = GetVacationResumeDto(idEmployee, year);
                if (resume != null)
                {
                    resume.Used = vacationsUsed;
                    // Passing "-1" as notes keeps the stored notes.
                    if (notes != "-1")
                        resume.Notes = notes;
                    _logic.Database.UpdateVacationResumeDto(resume);
                }
            }
            catch (Exception e)
            {
                // Unlike the other handlers, this one adds a message text and the exception
                // message after the client prefix.
                Shared.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "")
                    + "Error refresh vacations resume" + e.Message, e);
            }
        }
    }
}
