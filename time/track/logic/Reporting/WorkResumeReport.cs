/*
 * Builds the work-resume report view model for a list of employees over a date range. Data for all
 * employees is loaded up front: day aggregates, extra-hour entries, hour-bank balances and
 * hour-bank resumes. Each employee is then walked one day at a time from start to end. A day with
 * a stored work resume becomes a full row with marks, hours, hour-bank balances and typed extra
 * hours. A day without one can still become a placeholder row with expected hours, absences,
 * vacations and colors when the report parameters ask for every day. Rows are handed to AddDay and
 * employees to AddEmployee, and when getResume is set a totals line per employee is appended after
 * that employee's day loop.
 */
using System;
using System.Linq;

namespace time.track.logic.Reporting {
	public partial class WorkResumeReport : ReportBase {
		public time.track.utils.ReportViewModel.WorkResumeReportViewModel GetWorkResumeReport(System.Collections.Generic.List<System.Guid> idEmployeeList, System.DateTime startDate, System.DateTime endDate, bool showColor = true, bool showAbsenceDetails = false, bool showAbsenceCode = false, bool showAbsenceOnlyName = false, bool showMovementsDetails = false, bool showMovementsDetailsInObservations = false, bool randomId = false, bool getParamExtraHours = false, bool showMovementsOrigin = false, bool showZones = false, bool includeLateOnFault = false, bool paramExtraHoursFormatHHmm = false, bool extraHoursSaturdaySundayHolidayHasDayOff = false, bool getResume = false) {
			// The start is cut to midnight. The day loop below compares only endDate.Date, so the
			// time part of the end never changes which days are covered.
			startDate = startDate.Date;
			endDate = SharedUtils.GetEndDay(endDate);
			// Every list is created before the input check, so callers always get a non-null model
			// whose lists can be enumerated, even when nothing is selected.
			var final = new time.track.utils.ReportViewModel.WorkResumeReportViewModel() {
				DayAbsencesViewModel = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeDayViewModel>(),
				DayDelaysViewModel = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeDayViewModel>(),
				DayExtraHoursViewModel = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeDayViewModel>(),
				DayFaultsViewModel = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeDayViewModel>(),
				DayViewModel = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeDayViewModel>(),
				SelectedEmployees = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeEmployeeViewModel>(),
				SelectedEmployeesAbsences = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeEmployeeViewModel>(),
				SelectedEmployeesDelays = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeEmployeeViewModel>(),
				SelectedEmployeesExtraHours = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeEmployeeViewModel>(),
				SelectedEmployeesFaults = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeEmployeeViewModel>(),
				Totals = new System.Collections.Generic.List<time.track.utils.ReportViewModel.WorkResumeTotalViewModel>()
			};
			// A null or empty employee list returns the empty model at once, with no database
			// calls.
			if (idEmployeeList == null || idEmployeeList.Count == 0) return final;

			// This wider window runs from ten days before the start to the end of the day after
			// the end. It is used only for the schedule dictionary below, not for the main
			// aggregate query.
			DateTime startSelect = startDate.Date.AddDays(-10), endSelect = SharedUtils.GetEndDay(endDate.AddDays(1));
			// One query fetches the day aggregates for all employees. Each employee's rows are
			// then filtered out of this list inside the loop instead of being queried again.
			var listWorkResumeAggregate = pLogic.Database.GetWorkResumeAggregate(idEmployeeList, startDate, endDate, false, false, false, false, false, false, true);
			// Typed extra-hour entries are loaded only when either the per-day parameter columns
			// or the totals need them. Otherwise the list is empty, and both later consumers skip
			// it naturally.
			var extraHoursDto = getParamExtraHours || getResume ? pLogic.Database.GetExtraHoursListDto(idEmployeeList, startDate, endDate) : new System.Collections.Generic.List<time.track.logic.Dtos.ExtraHourDto>();
			var listHourPackage = pLogic.Database.GetHourPackageListDto(idEmployeeList);
			// Resume rows are fetched from the first day of the start month, not from startDate,
			// so the month sums below include days of that month that come before the report
			// range.
			var listHourPackageResume = pLogic.Database.GetHourPackageResumeListDto(idEmployeeList, new System.DateTime(startDate.Year, startDate.Month, 1, 0, 0, 0), endDate);

			// Employees are processed in the order given, so rows and totals follow the caller's
			// list order.
			foreach (var idEmployee in idEmployeeList) {
				var listWorkResume = listWorkResumeAggregate.Where(w => w.WorkResume.IdEmployee == idEmployee).ToList();

				var employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(emp => emp.IdEmployee == idEmployee);

				// An employee who is missing from the auxiliary employee table, or who has no
				// aggregate rows at all, is skipped entirely: no header, no placeholder days and
				// no totals line.
				if (employee != null && listWorkResume != null && listWorkResume.Count > 0) {
					// Absences, movements, vacations and department are read once from the first
					// aggregate row and used for every day of this employee, including the days
					// that have no row.
					var first = listWorkResume.FirstOrDefault();

					var absences = first.Absences;
					var movements = first.Moviments;
					var vacations = first.Vacations;
					var department = first.Department;

					// The function text is fetched once per employee and reused for every row and
					// for the totals line.
					var function = GetFunction(idEmployee, getResume);

					// The employee is registered in SelectedEmployees before any of that
					// employee's days are added.
					AddEmployee(final.SelectedEmployees, employee, department.Name, function);

					// These parameters supply the quarterly and monthly caps applied to the
					// carried hour-bank balance.
					var employeeParameters = pLogic.Core.GetEmployeeParametersDto(employee);

					// Schedules are loaded only when expected hours must appear on every report
					// day. They are read only in the branch for days without a work resume, so an
					// empty dictionary is enough otherwise.
					var schedules = pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays ?
								pLogic.Core.GetSchedulesDictionary(idEmployee, startSelect, endSelect) :
								new System.Collections.Generic.Dictionary<DateTime, time.track.logic.Dtos.ScheduleDto>();

					// These three running totals are fed only by days that have a work resume.
					// They end up in the totals line as expected, effective and extra hours.
					var totalHoursExpected = TimeSpan.Zero;
					var totalHorasEfectivas = TimeSpan.Zero;
					var totalHorasExtra = TimeSpan.Zero;

					var currentDate = startDate.Date;
					// The bounds are inclusive. A range from the 1st to the 3rd visits three days,
					// whether or not rows exist for them.
					while (currentDate <= endDate.Date) {
						// If several aggregate rows share a date, only the first one found is
						// used.
						var workResumeAggregateDto = listWorkResume.FirstOrDefault(e => e.WorkResume.Date.Date == currentDate.Date);

						if (workResumeAggregateDto != null) {
							var workResume = workResumeAggregateDto.WorkResume;
							var hourPackageDto = workResumeAggregateDto.HoursPackageResume;
							var schedule = workResumeAggregateDto.Schedule;
							var workInformation = workResumeAggregateDto.WorkInformation;
							// Only extra-hour items that belong to this work resume count for the
							// approved-extras fallback below.
							var extras = workResumeAggregateDto.WorkResumeExtraHours.Where(w => w.IdWorkResume == workResume.IdWorkResume).ToList();
							// A movement belongs to this day if it is dated on it with a year
							// after 2007. A movement dated on a later calendar day also belongs to
							// it when its EffectiveWorkDay points back to this day.
							var movimentos = movements.Where(m => (m.Date.Year > 2007 && m.Date.Date == workResume.Date.Date) || (m.Date.Date > workResume.Date.Date && m.EffectiveWorkDay == workResume.Date.Date)).ToList();
							var justificationMovementsInfo = string.Empty;
							// Justification text is collected only when movement details are
							// requested, either as their own column or in place of the
							// observations text.
							if ((showMovementsDetails || showMovementsDetailsInObservations) && movimentos != null && movimentos.Count > 0) {
								foreach (var movimento in movimentos) {
									// A fixed set of phrases is removed before trimming. The
									// longer phrases that contain "Mobile" go first; removing the
									// bare word first would leave fragments such as " (Offline)"
									// behind. What remains is joined with "; ", including a
									// trailing separator, for example "Doctor; Errand; ".
									var justification = movimento.Justification.Replace("Marcação Mobile", string.Empty).Replace("Mobile (Offline)", string.Empty).Replace("Mobile", string.Empty).Replace("Saída automática de horário", string.Empty).Replace("Marcação Automática", string.Empty).Replace("Portal, Página de marcação", string.Empty).Trim();
									if (!string.IsNullOrEmpty(justification)) {
										justificationMovementsInfo += justification + "; ";
									}
								}
							}

							// This stays Guid.Empty unless the day has an hour-bank resume row.
							// The value is passed to AddDay as that row's id.
							var idHoursPackageResume = System.Guid.Empty;
							// There are ten mark slots. A slot whose stored time has a year of
							// 2007 or earlier is treated as empty: its text stays "" and its date
							// stays at 1 January 2000.
							string m1 = "", m2 = "", m3 = "", m4 = "", m5 = "", m6 = "", m7 = "", m8 = "", m9 = "", m10 = "";
							DateTime dm1 = new System.DateTime(2000, 1, 1), dm2 = new System.DateTime(2000, 1, 1), dm3 = new System.DateTime(2000, 1, 1), dm4 = new System.DateTime(2000, 1, 1), dm5 = new System.DateTime(2000, 1, 1), dm6 = new System.DateTime(2000, 1, 1), dm7 = new System.DateTime(2000, 1, 1), dm8 = new System.DateTime(2000, 1, 1), dm9 = new System.DateTime(2000, 1, 1), dm10 = new System.DateTime(2000, 1, 1);
							if (workResume.M1.Year > 2007) {
								dm1 = workResume.M1;
								m1 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm1));
								// A trailing "*" flags a mark that falls on the next calendar day
								// or later, for example a 02:10 exit that closes a shift which
								// started the evening before.
								if (dm1 >= currentDate.Date.AddDays(1)) {
									m1 = m1 + "*";
								}
								// When requested, the movement's origin text from
								// GetMovementLocation is appended after the time and after any
								// "*".
								if (showMovementsOrigin) {
									m1 = m1 + GetMovementLocation(movimentos, dm1);
								}
							}
							if (workResume.M2.Year > 2007) {
								dm2 = workResume.M2;
								m2 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm2));
								if (dm2 >= currentDate.Date.AddDays(1)) {
									m2 = m2 + "*";
								}
								if (showMovementsOrigin) {
									m2 = m2 + GetMovementLocation(movimentos, dm2);
								}
							}
							if (workResume.M3.Year > 2007) {
								dm3 = workResume.M3;
								m3 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm3));
								if (dm3 >= currentDate.Date.AddDays(1)) {
									m3 = m3 + "*";
								}
								if (showMovementsOrigin) {
									m3 = m3 + GetMovementLocation(movimentos, dm3);
								}
							}
							if (workResume.M4.Year > 2007) {
								dm4 = workResume.M4;
								m4 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm4));
								if (dm4 >= currentDate.Date.AddDays(1)) {
									m4 = m4 + "*";
								}
								if (showMovementsOrigin) {
									m4 = m4 + GetMovementLocation(movimentos, dm4);
								}
							}
							if (workResume.M5.Year > 2007) {
								dm5 = workResume.M5;
								m5 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm5));
								if (dm5 >= currentDate.Date.AddDays(1)) {
									m5 = m5 + "*";
								}
								if (showMovementsOrigin) {
									m5 = m5 + GetMovementLocation(movimentos, dm5);
								}
							}
							if (workResume.M6.Year > 2007) {
								dm6 = workResume.M6;
								m6 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm6));
								if (dm6 >= currentDate.Date.AddDays(1)) {
									m6 = m6 + "*";
								}
								if (showMovementsOrigin) {
									m6 = m6 + GetMovementLocation(movimentos, dm6);
								}
							}
							if (workResume.M7.Year > 2007) {
								dm7 = workResume.M7;
								m7 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm7));
								if (dm7 >= currentDate.Date.AddDays(1)) {
									m7 = m7 + "*";
								}
								if (showMovementsOrigin) {
									m7 = m7 + GetMovementLocation(movimentos, dm7);
								}
							}
							if (workResume.M8.Year > 2007) {
								dm8 = workResume.M8;
								m8 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm8));
								if (dm8 >= currentDate.Date.AddDays(1)) {
									m8 = m8 + "*";
								}
								if (showMovementsOrigin) {
									m8 = m8 + GetMovementLocation(movimentos, dm8);
								}
							}
							if (workResume.M9.Year > 2007) {
								dm9 = workResume.M9;
								m9 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm9));
								if (dm9 >= currentDate.Date.AddDays(1)) {
									m9 = m9 + "*";
								}
								if (showMovementsOrigin) {
									m9 = m9 + GetMovementLocation(movimentos, dm9);
								}
							}
							if (workResume.M10.Year > 2007) {
								dm10 = workResume.M10;
								m10 = (Utils.DateTimeToStringOnlyHourAbbreviated(dm10));
								if (dm10 >= currentDate.Date.AddDays(1)) {
									m10 = m10 + "*";
								}
								if (showMovementsOrigin) {
									m10 = m10 + GetMovementLocation(movimentos, dm10);
								}
							}

							var expectedHours = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.MinWorkHours);

							var fullEfectiveWorkHours = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.FullEfectiveWorkHours, true);
							// The FullEffectiveHours parameter chooses between the full effective
							// time and the plain effective time for the hours column.
							var workResumeFullhours = pLogic.Parameters.ParametersDto.FullEffectiveHours ? fullEfectiveWorkHours : Utils.DateTimeToStringOnlyHourAbbreviated(workResume.EfectiveWorkHours, true);
							var isManual = workResume.EfectiveWorkHoursManual;
							var efectiveString = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.EfectiveWorkHoursManualValue);
							// A manual value entered on the work resume overrides the computed
							// effective hours for the totals and the effective column, but not for
							// the workResumeFullhours column.
							var efectiveWorkHours = isManual ? efectiveString : workResumeFullhours;

							var extrahours = workResume.ExtraHoursToDisplay;

							// When the day's extra hours are not approved as a whole, the
							// displayed value is rebuilt only from the individually approved extra
							// items. With no items it stays "00:00".
							if (!workResume.ExtraHoursAproved) {
								extrahours = "00:00";
								if (extras != null && extras.Count > 0) {
									// Durations are summed by adding them to today's midnight.
									// Only the hour and minute of the result are read afterwards.
									var dateAux = System.DateTime.Now.Date;
									foreach (var e in extras) {
										if (e.ExtraHoursApproved) {
											dateAux = dateAux.AddHours(e.ExtraHours.Hour).AddMinutes(e.ExtraHours.Minute).AddSeconds(e.ExtraHours.Second);
										}
									}
									// Rounding snaps the minutes to multiples of
									// MinTimeForExtraHours. Minutes that are already an exact
									// multiple, including 0, are left alone because the range
									// tests are strict.
									if (pLogic.Parameters.ParametersDto.RoundExtraHours) {
										var minTimeForExtraHours = Convert.ToInt32(pLogic.Parameters.ParametersDto.MinTimeForExtraHours);
										// With a 10-minute step there are 6 groups, covering
										// minutes 0–9, 10–19 and so on up to 50–59.
										var numberOfRoundingGroups = 60 / minTimeForExtraHours;
										for (var i = 0; i < numberOfRoundingGroups; i++) {
											if (i == 0) {
												// Group 0 is tested from 1 minute up, so a whole
												// hour such as 02:00 is never changed.
												if (dateAux.Minute > 0 && dateAux.Minute < minTimeForExtraHours) {
													if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp) {
														// Rounding up uses half a step as the threshold.
														// With a 10-minute step, minute 7 reaches 5 and
														// becomes 10, while minute 3 drops to 0. Seconds are
														// cleared in both cases.
														double timeToRound = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
														if (dateAux.Minute >= timeToRound) {
															dateAux = dateAux.AddMinutes(minTimeForExtraHours - dateAux.Minute);
															dateAux = dateAux.AddSeconds(-dateAux.Second);
														} else {
															dateAux = dateAux.AddMinutes(0 - dateAux.Minute);
															dateAux = dateAux.AddSeconds(-dateAux.Second);
														}
													} else {
														dateAux = dateAux.AddMinutes(0 - dateAux.Minute);
														dateAux = dateAux.AddSeconds(-dateAux.Second);
													}
												}
											} else if (dateAux.Minute > (minTimeForExtraHours * i) && dateAux.Minute < (minTimeForExtraHours * (i + 1))) {
												if (pLogic.Parameters.ParametersDto.RoundExtraHoursUp) {
													double timeToRoundUp = pLogic.Parameters.ParametersDto.MinTimeForExtraHours / 2;
													// Example with a 10-minute step: minute 57 is in
													// group 5, so time is 7. Rounding up adds 3 minutes,
													// which carries into the next hour, for example
													// 01:57 becomes 02:00.
													var time = dateAux.Minute - (minTimeForExtraHours * i);
													if (time >= timeToRoundUp) {
														dateAux = dateAux.AddMinutes(minTimeForExtraHours - time);
														dateAux = dateAux.AddSeconds(-dateAux.Second);
													} else {
														var minAux = dateAux.Minute;
														// Rounding down moves back to the group start. With
														// a 10-minute step, 23 becomes 20.
														dateAux = dateAux.AddMinutes((minTimeForExtraHours * i) - minAux);
														dateAux = dateAux.AddSeconds(-dateAux.Second);
													}
												} else {
													var minAux = dateAux.Minute;
													dateAux = dateAux.AddMinutes((minTimeForExtraHours * i) - minAux);
													dateAux = dateAux.AddSeconds(-dateAux.Second);
												}
											}
										}
									}
									// Hours and minutes are padded by hand to two digits each, for
									// example 1 hour 5 minutes becomes "01:05".
									var horasString = dateAux.Hour >= 10 ? dateAux.Hour.ToString() : "0" + dateAux.Hour;
									var minutosString = dateAux.Minute >= 10 ? dateAux.Minute.ToString() : "0" + dateAux.Minute;
									extrahours = horasString + ":" + minutosString;
								}
							}

							TimeSpan hexpectdHour;
							// Only strings that parse exactly as two-digit hours and minutes are
							// added to the totals. An empty or otherwise shaped value contributes
							// nothing instead of failing.
							if (TimeSpan.TryParseExact(expectedHours, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture, out hexpectdHour)) {
								totalHoursExpected += hexpectdHour;
							}
							TimeSpan hefectdHour;
							if (TimeSpan.TryParseExact(efectiveWorkHours, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture, out hefectdHour)) {
								totalHorasEfectivas += hefectdHour;
							}
							TimeSpan hextraHour;
							if (TimeSpan.TryParseExact(extrahours, "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture, out hextraHour)) {
								totalHorasExtra += hextraHour;
							}

							// This is the raw extra-hours value from the work resume. It is shown
							// next to the approved value computed above.
							var extraHoursToDisplay = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.ExtraHours, true);
							var lateTime = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.LateTime);
							// When justifications are sent to observations they replace the
							// work-information name for that column.
							var workInformationDesc = showMovementsDetailsInObservations ? justificationMovementsInfo : workInformation.Name;
							var absencesDescription = workResume.AbsenceDescription;
							// Only one absence text is used. Details take precedence over code,
							// and code over name only. If none of these flags is set, the default
							// description is kept.
							if (showAbsenceDetails) {
								absencesDescription = workResume.AbsenceDescriptionDetails;
							} else if (showAbsenceCode) {
								absencesDescription = workResume.AbsenceDescriptionCode;
							} else if (showAbsenceOnlyName) {
								absencesDescription = workResume.AbsenceDescriptionOnlyName;
							}
							var hasExceptions = workResume.HasExceptions == 1;
							var fault = workResume.Fault;

							var hoursExpectedWork = workResume.HoursExpectedWork;
							// The numeric effective value follows the same manual override as the
							// effective text.
							var hoursEfectiveWork = isManual ? workResume.HoursEfectiveWorkManualValue : workResume.HoursEfectiveWork;
							var hoursLateTime = workResume.HoursLateTime;
							var hoursExtraHours = workResume.HoursExtra;
							var textColor = workResume.TextColor;
							var backColor = workResume.BackColor;

							try {
								var listSaux = extrahours.Split(':');
								// The numeric extra-hours value is recomputed from the final
								// display string as total minutes, for example "02:30" becomes
								// 150. Any string that does not split and convert becomes 0.
								hoursExtraHours = (float)Convert.ToInt32(listSaux[0]) * 60 + Convert.ToInt32(listSaux[1]);
							} catch {
								hoursExtraHours = 0;
							}

							// Every hour-bank column defaults to "00:00", so a day without the
							// matching data still shows a zero.
							string packageBalance = "00:00", packageBalanceNextBalance = "00:00", packageBalanceMonthConsummed = "00:00", packageBalanceTotalConsummed = "00:00", packageBalanceConsummedNowManual = "00:00", packageBalanceConsummedNow = "00:00";
							// The carried balance comes from the employee's hour-bank entry dated exactly one
							// month earlier. AddMonths clamps the day, so 31 March looks up the
							// last day of February. Without that entry the balance is 0 and shows
							// "00:00".
							var auxDate = currentDate.AddMonths(-1);
							int hourPackageBalance = 0;

							var hourPackageDtoAux = listHourPackage.FirstOrDefault(h => h.IdEmployee == idEmployee && h.Day.Day == auxDate.Day && h.Day.Month == auxDate.Month && h.Day.Year == auxDate.Year);
							if (hourPackageDtoAux != null) {
								hourPackageBalance = (int)hourPackageDtoAux.Balance;
								// The quarterly cap applies only in January, May and September,
								// and only when it is positive. The monthly cap is then applied in
								// every month. Both caps only lower a balance that is above them,
								// so negative balances pass through unchanged.
								if (employeeParameters.HourPackageMaxQuarterPass > 0) {
									if (currentDate.Month == 1 || currentDate.Month == 5 || currentDate.Month == 9) {
										if (hourPackageBalance > employeeParameters.HourPackageMaxQuarterPass && employeeParameters.HourPackageMaxQuarterPass > 0) {
											hourPackageBalance = employeeParameters.HourPackageMaxQuarterPass;
										}
									}
								}

								if (hourPackageBalance > employeeParameters.HourPackageMaxMonthPass && employeeParameters.HourPackageMaxMonthPass > 0) {
									hourPackageBalance = employeeParameters.HourPackageMaxMonthPass;
								}

								// Balances are in minutes. The sign is taken from TotalHours and
								// added separately because hours and minutes are both printed
								// without their minus sign. For example, -90 becomes "-01:30", and
								// -30 becomes "-00:30", even though its truncated hour part is 0.
								var tsBalanceHourPackage = System.TimeSpan.FromMinutes(hourPackageBalance);
								var prefix = "";
								if (tsBalanceHourPackage.TotalHours < 0) {
									prefix = "-";
								}
								// Hours are truncated, not rounded, and are not limited to 24. A
								// balance of 1500 minutes prints as "25:00".
								var finalHour = ((int)tsBalanceHourPackage.TotalHours).ToString().Replace("-", "");
								if (finalHour.Length < 2) {
									finalHour = "0" + finalHour;
								}
								var finalMinute = tsBalanceHourPackage.Minutes.ToString().Replace("-", "");
								if (finalMinute.Length < 2) {
									finalMinute = "0" + finalMinute;
								}

								packageBalance = string.Format("{0}{1}:{2}", prefix, finalHour, finalMinute);
							}

							// This sums the employee's resume rows dated in the current day's month, not
							// only up to this day, so each day of a month shows the same month
							// total. Rows flagged Manual add TotalManual instead of Total.
							var hourPackageResumeDtoAux = listHourPackageResume.Where(h => h.IdEmployee == idEmployee && h.Date.Month == currentDate.Month && h.Date.Year == currentDate.Year).ToList();
							if (hourPackageResumeDtoAux != null && hourPackageResumeDtoAux.Count > 0) {
								int hourPackageTotal = 0;
								foreach (var hourPackageResume in hourPackageResumeDtoAux) {
									if (hourPackageResume.Manual) {
										hourPackageTotal += hourPackageResume.TotalManual;
									} else {
										hourPackageTotal += (int)hourPackageResume.Total;
									}
								}
								var tsBalanceHourPackage = System.TimeSpan.FromMinutes(hourPackageTotal);
								var prefix = "";
								if (tsBalanceHourPackage.TotalHours < 0) {
									prefix = "-";
								}
								var finalHour = ((int)tsBalanceHourPackage.TotalHours).ToString().Replace("-", "");
								if (finalHour.Length < 2) {
									finalHour = "0" + finalHour;
								}
								var finalMinute = tsBalanceHourPackage.Minutes.ToString().Replace("-", "");
								if (finalMinute.Length < 2) {
									finalMinute = "0" + finalMinute;
								}

								packageBalanceMonthConsummed = string.Format("{0}{1}:{2}", prefix, finalHour, finalMinute);

								//TOTAL CONSUMIDO
								hourPackageTotal += hourPackageBalance;
								// The month consumption plus the carried balance, after caps,
								// gives the total shown. For example, a month of 120 minutes and a
								// carried -30 give 90 minutes, printed as "01:30". If no carried
								// entry was found, the balance added here is 0.
								tsBalanceHourPackage = System.TimeSpan.FromMinutes(hourPackageTotal);
								prefix = "";
								if (tsBalanceHourPackage.TotalHours < 0) {
									prefix = "-";
								}
								finalHour = ((int)tsBalanceHourPackage.TotalHours).ToString().Replace("-", "");
								if (finalHour.Length < 2) {
									finalHour = "0" + finalHour;
								}
								finalMinute = tsBalanceHourPackage.Minutes.ToString().Replace("-", "");
								if (finalMinute.Length < 2) {
									finalMinute = "0" + finalMinute;
								}

								packageBalanceTotalConsummed = string.Format("{0}{1}:{2}", prefix, finalHour, finalMinute);
							}

							// This resume row belongs to this specific day through the aggregate.
							// Both its computed total and its manual total are formatted,
							// regardless of which one is in effect.
							if (hourPackageDto != null) {
								idHoursPackageResume = hourPackageDto.IdHoursPackageResume;

								var tsBalanceHourPackageNormal = System.TimeSpan.FromMinutes(hourPackageDto.Total);
								var prefix = "";
								if (tsBalanceHourPackageNormal.TotalHours < 0) {
									prefix = "-";
								}
								var finalHour = ((int)tsBalanceHourPackageNormal.TotalHours).ToString().Replace("-", "");
								if (finalHour.Length < 2) {
									finalHour = "0" + finalHour;
								}
								var finalMinute = tsBalanceHourPackageNormal.Minutes.ToString().Replace("-", "");
								if (finalMinute.Length < 2) {
									finalMinute = "0" + finalMinute;
								}

								packageBalanceConsummedNow = string.Format("{0}{1}:{2}", prefix, finalHour, finalMinute);

								var tsBalanceHourPackageManual = System.TimeSpan.FromMinutes(hourPackageDto.TotalManual);
								prefix = "";
								if (tsBalanceHourPackageManual.TotalHours < 0) {
									prefix = "-";
								}
								finalHour = ((int)tsBalanceHourPackageManual.TotalHours).ToString().Replace("-", "");
								if (finalHour.Length < 2) {
									finalHour = "0" + finalHour;
								}
								finalMinute = tsBalanceHourPackageManual.Minutes.ToString().Replace("-", "");
								if (finalMinute.Length < 2) {
									finalMinute = "0" + finalMinute;
								}

								packageBalanceConsummedNowManual = string.Format("{0}{1}:{2}", prefix, finalHour, finalMinute);

								// The next balance is filled only for approved rows, using the
								// manual total when the row is flagged manual. Otherwise it stays
								// "00:00".
								if (hourPackageDto.Approved) {
									packageBalanceNextBalance = hourPackageDto.Manual
										? packageBalanceConsummedNowManual
										: packageBalanceConsummedNow;
								}
							}

							// Night work is formatted directly with an HH:mm pattern, unlike the
							// other hour values, which go through the shared formatting helper.
							var nightWork = workResume.NightWork.ToString("HH:mm");
							var extraHoursManual = Utils.DateTimeToStringOnlyHourAbbreviated(workResume.ExtraHoursManualValue, false);
							var closed = workResume.Closed;
							var closedToEmployees = workResume.ClosedToEmployees;
							var observations = workResume.Observations;

							// In HH:mm mode every typed extra-hours column defaults to "00:00";
							// otherwise it defaults to an empty cell. This applies to types that
							// have no entry on the day.
							var extraHoursParam = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParam1 = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParam2 = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParam3 = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamSat = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamSun = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamHol = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamDay = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamNight = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamNoc = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamUntilLimit = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamAfter = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamDayOff = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamDayOn = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamDayOnSun = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamDayOnSat = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamFExtra = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamSExtra = paramExtraHoursFormatHHmm ? "00:00" : "";
							var extraHoursParamDayOffNight = paramExtraHoursFormatHHmm ? "00:00" : "";

							var listMovementZones = "";
							// Zones are listed only when requested and when the auxiliary zone
							// table has entries. Non-empty zone names of this day's movements are
							// joined with " | ", so duplicates are kept.
							if (showZones && movimentos != null && pLogic.AuxiliarTables.Zones != null && pLogic.AuxiliarTables.Zones.Count > 0) {
								foreach (var movement in movimentos) {
									var zone = pLogic.Core.GetZoneName(movement);
									if (!string.IsNullOrEmpty(zone)) {
										listMovementZones += (listMovementZones == "" ? zone : (" | " + zone));
									}
								}
							}

							// Each typed entry for this work resume is multiplied by its type's
							// factor. For example, a quantity of 2 with factor 0.5 gives 1. A type
							// missing from the table gets factor 0 and yields 0. If the same type
							// appears twice, the later entry replaces the earlier one in its
							// column.
							if (getParamExtraHours && extraHoursDto != null && extraHoursDto.Count > 0) {
								var extrasBrutAux = extraHoursDto.Where(w => w.IdWorkResume == workResume.IdWorkResume).ToList();
								if (extrasBrutAux != null && extrasBrutAux.Count > 0) {
									decimal hoursToConsiderToSumWithoutDayOff = 0;
									foreach (var item in extrasBrutAux) {
										var quantity = item.Quantity;
										var factor = pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault(x => x.IdTypeExtraHours == item.IdTypeExtraHours)?.Factor ?? 0;
										quantity *= factor;
										var aux = paramExtraHoursFormatHHmm ? SharedUtils.HoursToHourFormat(Convert.ToDouble(quantity)) : Math.Round(quantity, 2).ToString();
										if (item.IdTypeExtraHours == Oids.idTypeExtraHoursDefault) {
											extraHoursParam = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursFirstExtraHour) {
											extraHoursParam1 = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursSecondExtraHour) {
											extraHoursParam2 = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursThirdExtraHour) {
											extraHoursParam3 = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursSaturdays) {
											extraHoursParamSat = aux;
											// Saturday, Sunday and holiday quantities, already
											// multiplied by their factor, join the day-off sum
											// only when the flag is set. Day-off entries always
											// join it and have no column of their own.
											if (extraHoursSaturdaySundayHolidayHasDayOff) {
												hoursToConsiderToSumWithoutDayOff += quantity;
											}
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursSundays) {
											extraHoursParamSun = aux;
											if (extraHoursSaturdaySundayHolidayHasDayOff) {
												hoursToConsiderToSumWithoutDayOff += quantity;
											}
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursHolidays) {
											extraHoursParamHol = aux;
											if (extraHoursSaturdaySundayHolidayHasDayOff) {
												hoursToConsiderToSumWithoutDayOff += quantity;
											}
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursDay) {
											extraHoursParamDay = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursNight) {
											extraHoursParamNight = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursNocturnal) {
											extraHoursParamNoc = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursUntilLimit) {
											extraHoursParamUntilLimit = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursAfterLimit) {
											extraHoursParamAfter = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursOnDayOff) {
											hoursToConsiderToSumWithoutDayOff += quantity;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursWorkOnHolidays) {
											extraHoursParamDayOn = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursWorkOnSundays) {
											extraHoursParamDayOnSun = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursWorkOnSaturdays) {
											extraHoursParamDayOnSat = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursFirstExtraHourNight) {
											extraHoursParamFExtra = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursSecondExtraHourNight) {
											extraHoursParamSExtra = aux;
										} else if (item.IdTypeExtraHours == Oids.idTypeExtraHoursOnDayOffNight) {
											extraHoursParamDayOffNight = aux;
										}
									}
									// The day-off column is written whenever this day has typed
									// entries. It therefore shows 0 when nothing was added to the
									// sum, not the default.
									extraHoursParamDayOff = paramExtraHoursFormatHHmm ? SharedUtils.HoursToHourFormat(Convert.ToDouble(hoursToConsiderToSumWithoutDayOff)) : Math.Round(hoursToConsiderToSumWithoutDayOff, 2).ToString();
								}
							}

							// Turning colors off forces black on white for rows that have a work
							// resume. Placeholder rows build their own colors below.
							if (!showColor) {
								textColor = "Black";
								backColor = "White";
							}

							var vtotalHourCalcCash = workResume.FullEfectiveWorkHoursTimeSpan;
							var vtotalHourNigthCalcCash = workResume.NightWorkTimeSpan;
							// The total minus night work gives the daytime share of effective
							// time. It is passed to AddDay in hour format.
							var vtotalHourCalc = vtotalHourCalcCash - vtotalHourNigthCalcCash;

							var isOnVacancies = workResume.IsOnVacancies;
							var isOnAbsences = workResume.IsOnAbsences;

							// Roles marked OnlyIsDataBool, when the matching parameter is on, see
							// only days that have exceptions. Every other role sees every day that
							// has a work resume.
							if ((!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors) || hasExceptions) {
								// The flags passed here are the absence state, extra hours other
								// than "00:00", lateness other than "00:00", and a fault state.
								// The fault state also counts lateness when includeLateOnFault is
								// set. The final three "S"/"N" values mark vacation, absence, and
								// whether the schedule is the one identified by Oids.idSchedules.
								AddDay(
										final,
										employee,
										department.Name,
										function,
										workResume.Date,
										workResume.IdWorkResume,
										isOnAbsences,
										extrahours != "00:00",
										lateTime != "00:00",
										hasExceptions || fault || (includeLateOnFault && lateTime != "00:00"),
										m1, m2, m3, m4, m5, m6, m7, m8, m9, m10,
										expectedHours,
										workResumeFullhours,
										extrahours,
										lateTime,
										workInformationDesc,
										absencesDescription,
										hasExceptions,
										hoursExpectedWork,
										hoursEfectiveWork,
										hoursLateTime,
										hoursExtraHours,
										textColor,
										backColor,
										schedule.Name,
										packageBalance,
										packageBalanceNextBalance,
										packageBalanceMonthConsummed,
										packageBalanceTotalConsummed,
										dm1,
										dm2,
										dm3,
										dm4,
										dm5,
										dm6,
										dm7,
										dm8,
										dm9,
										dm10,
										workResume.StartOfDay,
										workResume.EndOfDay,
										nightWork,
										extraHoursToDisplay,
										extraHoursManual,
										packageBalanceConsummedNowManual,
										idHoursPackageResume,
										packageBalanceConsummedNow,
										closed,
										justificationMovementsInfo,
										true,
										fault,
										extraHoursParam,
										extraHoursParam1,
										extraHoursParam2,
										extraHoursParam3,
										extraHoursParamSat,
										extraHoursParamSun,
										extraHoursParamHol,
										extraHoursParamDay,
										extraHoursParamNight,
										extraHoursParamNoc,
										extraHoursParamUntilLimit,
										extraHoursParamAfter,
										extraHoursParamDayOff,
										extraHoursParamDayOn,
										extraHoursParamDayOnSun,
										extraHoursParamDayOnSat,
										extraHoursParamFExtra,
										extraHoursParamSExtra,
										extraHoursParamDayOffNight,
										listMovementZones,
										isManual,
										efectiveString,
										efectiveWorkHours,
										fullEfectiveWorkHours,
										closedToEmployees,
										observations,
										SharedUtils.TimeSpanToHourFormat(vtotalHourCalc),
										isOnVacancies ? "S" : "N",
										isOnAbsences ? "S" : "N",
										schedule.IdSchedules == Oids.idSchedules ? "S" : "N"
									);
							}
						} else if (pLogic.Parameters.ParametersDto.AllDaysInReports || pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays) {
							// A day with no work resume reaches this point only when reports show
							// all days or show expected hours on all days. Otherwise it is skipped
							// silently.
							string expectedHours = "", absencesDescription = "";
							string textColor = "", backColor = "", schedule = "";
							bool hasExceptions = false, hasAbsenceReason = false, isApproved = false, hasVacationDay = false;

							var startDay = currentDate;
							var endDay = SharedUtils.GetEndDay(startDay);
							if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays) {
								// Expected hours, schedule name and the day's bounds come from the
								// schedule only when the employee has a schedule that day and the
								// day is not a holiday. Otherwise the bounds stay midnight to
								// GetEndDay.
								if (schedules.ContainsKey(currentDate.Date) && schedules[currentDate.Date].EmployeeHasSchedule && !pLogic.Core.VerifyHolidays(currentDate, idEmployee)) {
									var sche = schedules[currentDate.Date];
									schedule = sche.Name;

									expectedHours = sche.MinWorkHours.ToString("HH:mm");
									startDay = sche.StartOfDay;
									endDay = sche.EndOfDay;
								}

								// The absences whose date span covers this day are found here. The
								// first one sets the colors, while the description is built from
								// all of them with the same precedence as the flags used for rows
								// with data.
								var absencesDay = absences.Where(a => a.Absence.StartDate.Date <= currentDate.Date && a.Absence.StartDate.Add(a.Absence.EndDate - a.Absence.StartDate).Date >= currentDate.Date).ToList();
								if (absencesDay != null && absencesDay.Count > 0) {
									var absenceDay = absencesDay.First();
									hasAbsenceReason = true;
									AddEmployee(final.SelectedEmployeesAbsences, employee, department.Name, function);

									backColor = absenceDay.Reason.BackColor;
									textColor = absenceDay.Reason.TextColor;

									if (showAbsenceDetails) {
										absencesDescription = Utils.BuildAbsenceInfo(absencesDay, true, false, false);
									} else if (showAbsenceCode) {
										absencesDescription = Utils.BuildAbsenceInfo(absencesDay, false, true, false);
									} else if (showAbsenceOnlyName) {
										absencesDescription = Utils.BuildAbsenceInfo(absencesDay, false, false, true);
									} else {
										absencesDescription = Utils.BuildAbsenceInfo(absencesDay, false, false, false);
									}
								}

								// Vacations of the custom interval type are ignored. A matching
								// vacation appends the localized vacations label, separated by " |
								// " when an absence text is already present.
								hasVacationDay = vacations.Where(a => a.StartDate.Date <= currentDate.Date && a.StartDate.Date.Add(a.EndDate - a.StartDate).Date >= currentDate.Date && a.IntervalType != (int)Constants.intervalTypes.Custom).ToList().Count > 0;
								if (hasVacationDay) {
									absencesDescription = absencesDescription.Trim() == "" ? time.track.resources.Resources.Localization.Resx.Vacations : (absencesDescription + " | " + time.track.resources.Resources.Localization.Resx.Vacations);
								}
							}

							// When only ShowExpectedHoursInAllReportDays is on, a day appears only
							// if a schedule supplied expected hours, so days off without a
							// schedule stay out.
							if (pLogic.Parameters.ParametersDto.AllDaysInReports || expectedHours != "") {
								string textColorBak = string.Empty;
								string backColorBak = string.Empty;
								string descriptionToAppearInDaysWithoutSchedule = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;
								// When absence colors are enabled, the color comes from the first
								// match in this order: absence, vacation, holiday, weekend. A
								// holiday also appends the localized holiday label to the
								// description, so that label appears only when this parameter is
								// on.
								if (pLogic.Parameters.ParametersDto.ShowAbsencesColor) {
									if (hasAbsenceReason) {
										textColorBak = textColor;
										backColorBak = backColor;
									} else if (hasVacationDay) {
										backColorBak = pLogic.Parameters.ParametersDto.VacationsBackColor;
										textColorBak = pLogic.Parameters.ParametersDto.VacationsTextColor;
									} else if (pLogic.Core.VerifyHolidays(currentDate, idEmployee)) {
										backColorBak = pLogic.Parameters.ParametersDto.HolidaysBackColor;
										textColorBak = pLogic.Parameters.ParametersDto.HolidaysTextColor;
										descriptionToAppearInDaysWithoutSchedule += " - " + time.track.resources.Resources.Localization.Resx.Holiday;
									} else if (Utils.IsWeekend(currentDate)) {
										backColorBak = pLogic.Parameters.ParametersDto.WeekendsBackColor;
										textColorBak = pLogic.Parameters.ParametersDto.WeekendsTextColor;
									}
								}

								// hasExceptions is always false on this path, so the role
								// restriction that keeps only exception days hides every
								// placeholder row from those roles.
								if (!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors) {
									// Placeholder rows get a fresh id only when randomId is set.
									// Otherwise they all share Guid.Empty.
									var newId = randomId ? System.Guid.NewGuid() : System.Guid.Empty;
									AddDay(
											final,
											employee,
											department.Name,
											function,
											currentDate,
											newId,
											hasAbsenceReason,
											false,
											false,
											hasExceptions,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											expectedHours,
											"",
											"",
											"",
											descriptionToAppearInDaysWithoutSchedule,
											absencesDescription,
											isApproved,
											0,
											0,
											0,
											0,
											textColorBak,
											backColorBak,
											schedule,
											"",
											"",
											"",
											"",
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											(DateTime?)null,
											startDay,
											endDay,
											"",
											"",
											"",
											"",
											(System.Guid?)null,
											"",
											false,
											"",
											false,
											false,
											"", "", "", "", "", "", "", "", "", "",
											"", "", "", "", "", "", "", "", "",
											"",
											false,
											"",
											"",
											"",
											false,
											"",
											"",
											hasVacationDay ? "S" : "N",
											hasAbsenceReason ? "S" : "N",
											"S"
									);
								}
							}
						}

						// The day advances whether or not a row was added, so gaps in the data
						// never stop the loop.
						currentDate = currentDate.AddDays(1);
					}

					// Fault and late hours are summed over every absence carried by the first
					// aggregate row, with no date filter here.
					if (getResume) {
						decimal totalExtraHours1 = 0, totalExtraHours2 = 0, totalExtraHoursSunday = 0, totalExtraHoursHoliday = 0, totalNocturnal = 0;
						var totalInjunstified = TimeSpan.Zero;
						var totalLate = TimeSpan.Zero;
						foreach (var absence in absences) {
							if (absence.Reason.IdReasons == Oids.idReasonsFault) {
								totalInjunstified += new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
							}
							if (absence.Reason.IdReasons == Oids.idReasonsLate) {
								totalLate += new TimeSpan(absence.Absence.Hours, absence.Absence.Minutes, 0);
							}
						}
						// Totals use the raw quantity, not the factor-multiplied value used in the
						// day columns. The factor is checked first, so an entry of any type whose
						// factor is 0.5 or 0.75 goes to the first or second bucket before its type
						// is looked at.
						foreach (var extraHourDto in extraHoursDto.Where(x => x.IdEmployee == idEmployee)) {
							var quantity = extraHourDto.Quantity;
							var factor = pLogic.AuxiliarTables?.TypeExtraHours?.FirstOrDefault(x => x.IdTypeExtraHours == extraHourDto.IdTypeExtraHours)?.Factor ?? 0;
							if (factor == 0.5m) {
								totalExtraHours1 += Math.Round(quantity, 2);
							} else if (factor == 0.75m) {
								totalExtraHours2 += Math.Round(quantity, 2);
							} else if (extraHourDto.IdTypeExtraHours == Oids.idTypeExtraHoursSundays) {
								totalExtraHoursSunday += Math.Round(quantity, 2);
							} else if (extraHourDto.IdTypeExtraHours == Oids.idTypeExtraHoursHolidays) {
								totalExtraHoursHoliday += Math.Round(quantity, 2);
							} else if (extraHourDto.IdTypeExtraHours == Oids.idTypeExtraHoursNocturnal) {
								totalNocturnal += Math.Round(quantity, 2);
							}
						}
						// Decimal totals use "0.##" with the invariant culture, so 1.5 prints as
						// "1.5" and 2 as "2". The late and fault spans print their TotalHours the
						// same way, so 1 hour 30 minutes prints as "1.5".
						final.Totals.Add(new time.track.utils.ReportViewModel.WorkResumeTotalViewModel() {
							IdEmployee = idEmployee,
							Number = employee.Number,
							Name = employee.Name,
							Function = function,
							Department = department.Name,
							TotalExtraHours1 = totalExtraHours1.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							TotalExtraHours2 = totalExtraHours2.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							TotalExtraHoursSunday = totalExtraHoursSunday.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							TotalExtraHoursHoliday = totalExtraHoursHoliday.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							TotalNocturnal = totalNocturnal.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							TotalInjustified = totalInjunstified.TotalHours.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							TotalLate = totalLate.TotalHours.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
							Expected = SharedUtils.TimeSpanToHourFormat(totalHoursExpected),
							Efective = SharedUtils.TimeSpanToHourFormat(totalHorasEfectivas),
							Extra = SharedUtils.TimeSpanToHourFormat(totalHorasExtra)
						});
					}
				}
			}

			// The model is returned with every employee's rows and, when requested, their totals.
			return final;
		}
	}
}
