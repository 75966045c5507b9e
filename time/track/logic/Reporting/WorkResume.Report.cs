/*
 * Builds report rows for each employee and day, each pairing a work-day DTO with an hour-package
 * DTO. GetEmployeeTreatmentViewModel takes one of two paths, chosen by the PortalUseDemo
 * parameter. The demo path builds rows in memory from literals and tuple tables, turning clock
 * strings and "hh:mm" amounts into values through its two local parsing functions. The live path
 * asks pLogic.Database for stored rows and, when AllDaysInReports is set, adds a row for each
 * missing day, tracked in a growing set of (employee id, calendar day) keys and colored from the
 * parameters. Both paths merge display info into the list and then sort it by Number and Date.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils.ViewModels;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Report over daily work summaries. Each returned row pairs a WorkResumeDto with an
    /// HourPackageResumeDto for one employee and one day. It also carries the Number, Name and
    /// DepartmentName used for display and ordering.
    /// </summary>
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Returns one row per employee and day. In demo mode the arguments are not read and a
        /// fixed set of rows is returned. Otherwise the stored rows for the ids and the inclusive
        /// range are loaded. When AllDaysInReports is on, every day without a stored row is filled
        /// in and colored as holiday or weekend where it applies. Both paths sort by Number, then
        /// Date.
        /// </summary>
        public List<EmployeeTreatmentViewModel> GetEmployeeTreatmentViewModel(List<Guid> idEmployeeList,
                                                                              DateTime startDate,
                                                                              DateTime endDate)
        {
            // Demo branch. idEmployeeList, startDate, endDate and AllDaysInReports are not read
            // here. Every call builds the same rows for two employees across January and February
            // 2021. Only ApprovalExtraHoursRequired is read live, so ExtraHoursAproved on these
            // rows follows the current setting. Holiday and weekend colors are written as
            // literals, not taken from HolidaysBackColor or WeekendsBackColor. Changing those
            // parameters does not restyle the demo rows.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                // The list is created fresh on each call and only appended to until the merge and
                // sort at the end of this branch, so nothing from an earlier call can leak into
                // it. Order of insertion does not matter for the caller, because the final OrderBy
                // rebuilds the order. Each row sets IdEmployee, Date, Day, Month and Year to the
                // same values on both DTOs, so the work side and the package side of a row always
                // describe one employee on one day.
                var demoEmployeeTreatmentViewModelList = new List<EmployeeTreatmentViewModel>();
                // Ids come from fixed strings, so repeated calls return rows with the same ids.
                var demoIdEmployee = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787");

                // Funcionário 1000 - Janeiro
                // Sexta-feira 01/01/2021 - Feriado
                var holidayDate1 = DateTime.Parse("2021-01-01");
                // A day with no stored record has IdWorkResume Guid.Empty, IsNew true, and a
                // package with neither IdHoursPackageResume nor Total. This is the same shape the
                // fill-in step at the end gives to missing days. Days with clock-ins carry both
                // ids and IsNew false. Every demo package is Approved with JustificationByEmployee
                // true, whatever the employee's settings.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee,
                        Date = holidayDate1,
                        Day = holidayDate1.Day,
                        Month = holidayDate1.Month,
                        Year = holidayDate1.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee,
                        Date = holidayDate1,
                        Day = holidayDate1.Day,
                        Month = holidayDate1.Month,
                        Year = holidayDate1.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Sábado 02/01/2021
                var weekendDate2 = DateTime.Parse("2021-01-02");
                // A weekend without a record gets gray colors and no Observations, unlike the
                // holiday above, which carries "- Feriado".
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee,
                        Date = weekendDate2,
                        Day = weekendDate2.Day,
                        Month = weekendDate2.Month,
                        Year = weekendDate2.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee,
                        Date = weekendDate2,
                        Day = weekendDate2.Day,
                        Month = weekendDate2.Month,
                        Year = weekendDate2.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Domingo 03/01/2021
                var weekendDate3 = DateTime.Parse("2021-01-03");
                // Second day of the first weekend, written out in full rather than in a loop. It
                // matches the previous row except for the date. Both weekend rows carry Guid.Empty
                // and IsNew true and so take the same shape as a missing day, but their colors are
                // the literal names "DarkGray" and "Black", not the configured weekend colors.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee,
                        Date = weekendDate3,
                        Day = weekendDate3.Day,
                        Month = weekendDate3.Month,
                        Year = weekendDate3.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee,
                        Date = weekendDate3,
                        Day = weekendDate3.Day,
                        Month = weekendDate3.Month,
                        Year = weekendDate3.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Segunda-feira 04/01/2021 - Dia trabalhado com horas extra
                var workDate4 = DateTime.Parse("2021-01-04");
                // Durations in these DTOs are stored as SharedUtils.GetMinimunDate() plus a
                // TimeSpan, so 8 hours is GetMinimunDate().AddHours(8). StartOfDay and EndOfDay
                // span 00:00:00 to 23:59:59 of the day. Effective time is the sum of the clock
                // pairs: 04:51-13:00 is 489 minutes, 14:00-18:00 is 240 and 19:00-19:30 is 30, for
                // 759 in all. Against the 480-minute minimum that leaves 279 minutes as
                // ExtraHoursOriginalValue. The package Total takes 120 of them ("02:00").
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("a278f6af-d146-4c7a-9e52-ee8181f5a7ab"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate4,
                        Day = workDate4.Day,
                        Month = workDate4.Month,
                        Year = workDate4.Year,
                        M1 = ParseTime("04:51", workDate4),
                        M2 = ParseTime("13:00", workDate4),
                        M3 = ParseTime("14:00", workDate4),
                        M4 = ParseTime("18:00", workDate4),
                        M5 = ParseTime("19:00", workDate4),
                        M6 = ParseTime("19:30", workDate4),
                        StartOfDay = workDate4.Date,
                        EndOfDay = workDate4.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(759)),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(279)),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("046a3e83-3a9e-4da9-8139-3dd866dc7f00"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate4,
                        Day = workDate4.Day,
                        Month = workDate4.Month,
                        Year = workDate4.Year,
                        Total = ParseMinutesFromTime("02:00"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Terça-feira 05/01/2021 - Dia com falta injustificada
                var workDate5 = DateTime.Parse("2021-01-05");
                // A short day. 08:00-14:00 gives 360 effective minutes, which is 120 below the
                // 480-minute minimum. That gap is the LateTime and the "02:00" in the absence
                // text. The package Total is 0 because there is no extra time.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("a360ad2d-765d-453c-ab46-067ef240af12"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate5,
                        Day = workDate5.Day,
                        Month = workDate5.Month,
                        Year = workDate5.Year,
                        M1 = ParseTime("08:00", workDate5),
                        M2 = ParseTime("14:00", workDate5),
                        StartOfDay = workDate5.Date,
                        EndOfDay = workDate5.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(360)),
                        LateTime = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(120)),
                        BackColor = "#FF0000", // Fundo vermelho
                        TextColor = "#000000", // Texto preto
                        Observations = "Falta Injustificada - 02:00",
                        AbsenceDescription = "Falta Injustificada - 02:00",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("bbcfd328-7d71-4107-ba74-52546591b219"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate5,
                        Day = workDate5.Day,
                        Month = workDate5.Month,
                        Year = workDate5.Year,
                        Total = ParseMinutesFromTime("00:00"), // Sem pacote de horas
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Dias 06-19/01: data, id do resumo, id do pacote, entrada, saída, jornada, horas extra, fim de semana
                var weekdayData1 = new (DateTime, Guid, Guid, string, string, string, string, bool)[]
                {
                    (DateTime.Parse("2021-01-06"), Guid.Parse("3478ee5e-8792-4817-aa20-505b0b195246"), Guid.Parse("aabd7050-6943-4cd9-bfa6-24aee6ba0120"), "04:57", "13:31", "02:03", "00:34", false),
                    (DateTime.Parse("2021-01-07"), Guid.Parse("14861568-3ce4-477d-8760-cba50d4105c4"), Guid.Parse("14774e1e-1db3-46ae-b72c-0fd1e9f6f4d9"), "04:57", "13:31", "02:03", "00:34", false),
                    (DateTime.Parse("2021-01-08"), Guid.Parse("07df6a98-9e24-40d2-aca6-76ebd7fdd490"), Guid.Parse("69756f81-7fd2-42fc-9797-af28dfb75afd"), "04:57", "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-09"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-10"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-11"), Guid.Parse("622896a0-b907-49d7-a9dd-b78a3a17e0f3"), Guid.Parse("91964563-beb2-49c3-a7aa-136616141b5a"), "04:58", "13:31", "02:02", "00:33", false),
                    (DateTime.Parse("2021-01-12"), Guid.Parse("aa8a3515-b7d0-4b98-88e2-f24fb407f1cb"), Guid.Parse("43b13769-70ba-4e9a-8ebb-bd01403b6139"), "04:56", "13:31", "02:04", "00:35", false),
                    (DateTime.Parse("2021-01-13"), Guid.Parse("3279e48a-4dfd-4217-9254-b631fdc064e4"), Guid.Parse("e95f51a8-513f-40a5-886f-665c4d020793"), "04:57", "13:31", "02:03", "00:34", false),
                    (DateTime.Parse("2021-01-14"), Guid.Parse("f72c1fd5-e84a-4fe2-a88a-cb8cf2325a0d"), Guid.Parse("076b4dd0-1fe9-4242-8714-dc3eefaec6e3"), "04:58", "13:29", "02:02", "00:31", false),
                    (DateTime.Parse("2021-01-15"), Guid.Parse("f21773bb-8364-450e-ad4a-49351368ec6c"), Guid.Parse("14a2c703-2700-474b-94f9-1bfe3193d205"), "05:28", "14:00", "01:32", "00:32", false),
                    (DateTime.Parse("2021-01-16"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-17"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-18"), Guid.Parse("a17ac0c6-0b9a-4d83-9e30-d186ffbf7ec6"), Guid.Parse("18bc2304-ca8b-4c85-8a28-825ed9728a53"), "05:29", "14:00", "01:31", "00:31", false),
                    (DateTime.Parse("2021-01-19"), Guid.Parse("de64d8d4-cad6-4b4a-a8fc-460c56a882d2"), Guid.Parse("b1268659-6aa8-4745-961d-79d3577a8781"), "04:59", "13:30", "02:01", "00:31", false)
                };

                // Tuple columns are: date, work resume id, package id, first clock-in, last
                // clock-out, an unused sixth string (discarded with _), extra time as "hh:mm", and
                // a weekend flag. Weekend rows carry Guid.Empty and empty strings, and only the
                // flag is read for them. In every working row the gap between the two marks equals
                // 480 plus the extra minutes. For example, 04:57 to 13:31 is 514 = 480 + 34 for
                // "00:34". The totals are computed from the extra column alone, so changing a mark
                // without changing the extra value leaves the totals as they were.
                foreach (var (date, idResume, idPackage, m1, m2, _, extra, isWeekend) in weekdayData1)
                {
                    // Weekend rows get no clock-ins, ids or totals, only the gray colors.
                    if (isWeekend)
                    {
                        // Gray row for a weekend tuple. It reads only date from the tuple. The
                        // Guid.Empty ids and the empty mark and extra strings in those tuple rows
                        // are never passed to ParseTime or ParseMinutesFromTime, so leaving them
                        // empty has no effect on the result. The row is tied to the first demo
                        // employee through demoIdEmployee and Number 1000.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1000,
                            Name = "Pedro Lopes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // Effective minutes are the 480-minute minimum plus the extra column.
                        // "00:34" gives 514 effective and 34 extra. An empty or unreadable extra
                        // string parses as 0, which yields exactly 480 and no extra time.
                        var extraMin = 480 + ParseMinutesFromTime(extra);
                        // The package Total equals the whole extra value, so on these days every
                        // extra minute is counted as package time.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = idResume,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                M1 = ParseTime(m1, date),
                                M2 = ParseTime(m2, date),
                                StartOfDay = date.Date,
                                EndOfDay = date.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(extraMin)), // Em minutos
                                ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extra))),
                                BackColor = "White",
                                TextColor = "Black",
                                Observations = "Horas Extra",
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = idPackage,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Total = ParseMinutesFromTime(extra),
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1000,
                            Name = "Pedro Lopes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Funcionário 1001 - Janeiro
                var demoIdEmployee2 = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050");

                // Sexta-feira 01/01/2021 - Feriado
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee2,
                        Date = holidayDate1,
                        Day = holidayDate1.Day,
                        Month = holidayDate1.Month,
                        Year = holidayDate1.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee2,
                        Date = holidayDate1,
                        Day = holidayDate1.Day,
                        Month = holidayDate1.Month,
                        Year = holidayDate1.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Sábado 02/01/2021
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee2,
                        Date = weekendDate2,
                        Day = weekendDate2.Day,
                        Month = weekendDate2.Month,
                        Year = weekendDate2.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee2,
                        Date = weekendDate2,
                        Day = weekendDate2.Day,
                        Month = weekendDate2.Month,
                        Year = weekendDate2.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Domingo 03/01/2021
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee2,
                        Date = weekendDate3,
                        Day = weekendDate3.Day,
                        Month = weekendDate3.Month,
                        Year = weekendDate3.Year,
                        BackColor = "DarkGray",
                        TextColor = "Black",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee2,
                        Date = weekendDate3,
                        Day = weekendDate3.Day,
                        Month = weekendDate3.Month,
                        Year = weekendDate3.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Segunda-feira 04/01/2021 - Dia trabalhado com horas extra
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("bc8298b8-75ad-4aff-bd10-25be4af4f492"),
                        IdEmployee = demoIdEmployee2,
                        Date = workDate4,
                        Day = workDate4.Day,
                        Month = workDate4.Month,
                        Year = workDate4.Year,
                        M1 = ParseTime("04:51", workDate4),
                        M2 = ParseTime("13:30", workDate4),
                        StartOfDay = workDate4.Date,
                        EndOfDay = workDate4.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(519)), // 519 minutes
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(39)), // 39 minutes
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("772c7315-3659-45fc-bced-8077565f0cc2"),
                        IdEmployee = demoIdEmployee2,
                        Date = workDate4,
                        Day = workDate4.Day,
                        Month = workDate4.Month,
                        Year = workDate4.Year,
                        Total = ParseMinutesFromTime("00:39"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Dias 05-19/01
                var weekdayData2 = new (DateTime, Guid, Guid, string, string, string, string, bool)[]
                {
                    (DateTime.Parse("2021-01-05"), Guid.Parse("020df4a3-6440-4381-af84-e1f0e325c964"), Guid.Parse("be6413f1-957b-4338-8c25-a8f912a85f81"), "04:58", "13:29", "02:02", "00:31", false),
                    (DateTime.Parse("2021-01-06"), Guid.Parse("506cc9ee-a69b-4a2c-b1aa-1d0e7e9299ec"), Guid.Parse("31ea9d36-3c5e-4be3-82ae-86193ea4da21"), "04:56", "13:30", "02:04", "00:34", false),
                    (DateTime.Parse("2021-01-07"), Guid.Parse("190fd636-a069-4a5f-a8d1-89a78bcbce6b"), Guid.Parse("314c0304-de93-4c73-bd33-e33a5a29e391"), "04:57", "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-08"), Guid.Parse("bea991fc-8df7-4e4a-bb87-c0ab5dbc8cb7"), Guid.Parse("2f1fb8d3-bebd-4a1a-9867-34e780da72d0"), "04:57", "13:29", "02:03", "00:32", false),
                    (DateTime.Parse("2021-01-09"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-10"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-11"), Guid.Parse("1f80a70f-d1a8-4796-ada8-ffe7d992f3ea"), Guid.Parse("9036f983-8526-4810-8bad-21da56802398"), "04:58", "13:31", "02:02", "00:33", false),
                    (DateTime.Parse("2021-01-12"), Guid.Parse("cb2a7fdb-6676-4e82-83a6-78cf77ee440a"), Guid.Parse("a2a5b1c6-63c5-470b-915d-eb60c96e39d1"), "04:54", "13:29", "02:06", "00:35", false),
                    (DateTime.Parse("2021-01-13"), Guid.Parse("f561aa28-8824-4eee-9fb6-2afce5211066"), Guid.Parse("aeff5bfe-ba11-4be9-a9a8-4cb733cdf52b"), "04:57", "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-14"), Guid.Parse("085036ee-3991-4a94-babc-a9366fd0a8b7"), Guid.Parse("154411e8-91a6-4300-bf46-33c8e2eaba0a"), "04:57", "13:28", "02:03", "00:31", false),
                    (DateTime.Parse("2021-01-15"), Guid.Parse("1a5bd94b-a520-4011-b0d6-761c3e74e8ea"), Guid.Parse("4cf2c3f9-38e2-423e-9bcd-090720b5972d"), "05:28", "13:30", "01:32", "00:02", false),
                    (DateTime.Parse("2021-01-16"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-17"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-18"), Guid.Parse("edad627e-923b-4bff-a7b9-d623d985d6e0"), Guid.Parse("7974657a-870e-4f7b-940d-850c45505941"), "05:29", "13:59", "01:31", "00:30", false),
                    (DateTime.Parse("2021-01-19"), Guid.Parse("25a15a21-8f59-40ce-ae86-90c312ac01d8"), Guid.Parse("e151bb00-e13a-4ad6-9852-3801091d5b10"), "04:59", "13:29", "02:01", "00:30", false)
                };

                // Same tuple layout and rule as the first table, for employee 1001. 05:28 to 13:30
                // is 482 minutes = 480 + 2 for "00:02".
                foreach (var (date, idResume, idPackage, m1, m2, _, extra, isWeekend) in weekdayData2)
                {
                    // The flag alone decides the branch. A working tuple marked true would lose
                    // its ids and marks and appear as a gray, record-less day. A weekend tuple
                    // marked false would go through the working branch, where its empty strings
                    // parse as 0 extra minutes and a minimum-date mark.
                    if (isWeekend)
                    {
                        // Weekend row for the second demo employee. It has the same fields as the
                        // first employee's weekend rows, with only demoIdEmployee2 and Number 1001
                        // changed. The Number is what the final sort groups on, so these rows land
                        // in the second employee's block whatever their position in the list.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1001,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // Same 480-plus-extra rule. "00:30" gives 510 effective minutes.
                        var extraMin = 480 + ParseMinutesFromTime(extra);
                        // Working row for the second employee. Only M1 and M2 are set, one
                        // clock-in and one clock-out. ExtraHoursOriginalValue and the package
                        // Total both come from the extra column, so they always match. For
                        // "00:02", effective is 482 minutes, the original extra value is 2 minutes
                        // and Total is 2.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = idResume,
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                M1 = ParseTime(m1, date),
                                M2 = ParseTime(m2, date),
                                StartOfDay = date.Date,
                                EndOfDay = date.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(extraMin)), // Em minutos
                                ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extra))),
                                BackColor = "White",
                                TextColor = "Black",
                                Observations = "Horas Extra",
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = idPackage,
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Total = ParseMinutesFromTime(extra),
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1001,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Funcionário 1000 - Dias 20-31/01
                var weekdayData3 = new (DateTime, Guid, Guid, string, string, string, string, bool)[]
                {
                    (DateTime.Parse("2021-01-20"), Guid.Parse("4a33ec9e-4bbc-490f-a07d-d95041b0ecba"), Guid.Parse("c02bc948-bab2-478c-b207-9e6bb65e524b"), "04:56", "13:30", "02:04", "00:34", false),
                    (DateTime.Parse("2021-01-21"), Guid.Parse("22ba7515-761b-48aa-b1ba-9b8915fcc860"), Guid.Parse("f9959f33-d3a0-46c5-a24d-819e87a6173b"), "04:57", "13:30", "02:03", "00:33", false),
                    (DateTime.Parse("2021-01-22"), Guid.Parse("a679a1e6-2569-42cf-9cf5-9fee62bdcd02"), Guid.Parse("f8d9451f-1bf4-4c7b-90f9-2fe400962f26"), "04:58", "13:31", "02:02", "00:33", false),
                    (DateTime.Parse("2021-01-23"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-24"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-25"), Guid.Parse("6a37c53f-3edb-4d7a-b222-f4957fee3ac9"), Guid.Parse("ecdfb428-729a-4ce4-bbed-09868c5f1852"), "05:55", "14:32", "01:05", "00:37", false),
                    (DateTime.Parse("2021-01-26"), Guid.Parse("264b71fc-4a04-4a9d-856a-09471234027e"), Guid.Parse("9a8f57d3-6f18-4a48-8cf4-92971c3d7443"), "05:56", "14:30", "01:04", "00:34", false),
                    (DateTime.Parse("2021-01-27"), Guid.Parse("cc988d1e-f1a2-4016-9dd9-7919edb9edb4"), Guid.Parse("e9da66e2-69c2-4e15-927d-d05f2970e53e"), "05:56", "14:36", "01:04", "00:40", false),
                    (DateTime.Parse("2021-01-28"), Guid.Parse("13da3b3d-ced4-4906-9d71-dedb57b65b97"), Guid.Parse("2745d974-82e8-4ffa-b015-faca1d762cf0"), "05:55", "14:33", "01:05", "00:38", false),
                    (DateTime.Parse("2021-01-29"), Guid.Parse("bfc91e9b-46ee-4fe6-a814-43e3d5ebe5e9"), Guid.Parse("d6b8986f-a3f1-4099-8215-f76ce3fa4f94"), "04:57", "13:34", "02:03", "00:37", false),
                    (DateTime.Parse("2021-01-30"), Guid.Empty, Guid.Empty, "", "", "", "", true), // Weekend
                    (DateTime.Parse("2021-01-31"), Guid.Empty, Guid.Empty, "", "", "", "", true) // Weekend
                };

                // Employee 1000's rows for 20-31/01. They are added after employee 1001's January,
                // and the final sort restores the order.
                foreach (var (date, idResume, idPackage, m1, m2, _, extra, isWeekend) in weekdayData3)
                {
                    // The flag again picks the branch. In this table the weekend rows fall on the
                    // two weekends of the range, and every other row has both ids and two marks,
                    // so each working row takes the else branch with its ids intact.
                    if (isWeekend)
                    {
                        // Weekend rows for the first employee's late-month weekends. They are
                        // added after the second employee's January rows, so until the final sort
                        // they sit out of date order within the list. Like the other weekend rows
                        // they have no package id and no Total.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1000,
                            Name = "Pedro Lopes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // "00:37" gives 480 + 37 = 517 effective minutes, all 37 counted as
                        // package time.
                        var extraMin = 480 + ParseMinutesFromTime(extra);
                        // Working row for the first employee's late-month days. Its fields match
                        // the first table's working rows, so the same 480-plus-extra rule holds.
                        // For example "00:40" gives 520 effective minutes, 40 original extra
                        // minutes and a package Total of 40.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = idResume,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                M1 = ParseTime(m1, date),
                                M2 = ParseTime(m2, date),
                                StartOfDay = date.Date,
                                EndOfDay = date.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(extraMin)), // Em minutos
                                ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extra))),
                                BackColor = "White",
                                TextColor = "Black",
                                Observations = "Horas Extra",
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = idPackage,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Total = ParseMinutesFromTime(extra),
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1000,
                            Name = "Pedro Lopes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Funcionário 1000 - Fevereiro
                // 01-05/02/2021 - Baixa Médica
                for (int day = 1; day <= 5; day++)
                {
                    // D2 pads the day to two digits, so day 5 parses "2021-02-05".
                    var sickLeaveDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Within this loop day only runs from 1 to 5, so the day > 5 test never holds.
                    // Every row gets the 8-hour minimum against 0 effective minutes, which is the
                    // full day described as "08:00".
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day switch
                            {
                                1 => Guid.Parse("e6f3960c-1f4c-4a88-844b-e96e69ba86e1"),
                                2 => Guid.Parse("7cb03027-efd2-48af-8a20-090ea9b5b4c2"),
                                3 => Guid.Parse("cbd94c9a-0cdd-445f-b4ad-080dd5bb5a17"),
                                4 => Guid.Parse("d0b0b06f-a8d6-49ed-bd65-fd419840478f"),
                                _ => Guid.Parse("6e51b022-1780-492b-bc53-396165b5c4f8")
                            },
                            IdEmployee = demoIdEmployee,
                            Date = sickLeaveDate,
                            Day = sickLeaveDate.Day,
                            Month = sickLeaveDate.Month,
                            Year = sickLeaveDate.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 08:00",
                            AbsenceDescription = "Baixa Médica - 08:00",
                            MinWorkHours = day > 5 ? SharedUtils.GetMinimunDate() : SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate(),
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day switch
                            {
                                1 => Guid.Parse("da3e4916-f395-4078-b45b-0f219cd466ae"),
                                2 => Guid.Parse("7c13f236-0646-4151-8884-67cbc3bb3170"),
                                3 => Guid.Parse("0ea276dc-19df-4e2c-afb4-6998dbca6396"),
                                4 => Guid.Parse("d0d93780-e1bc-4a6d-bbdd-29e3c98189fa"),
                                _ => Guid.Parse("cef0a00d-2c18-446b-9d14-24c455481e8f")
                            },
                            IdEmployee = demoIdEmployee,
                            Date = sickLeaveDate,
                            Day = sickLeaveDate.Day,
                            Month = sickLeaveDate.Month,
                            Year = sickLeaveDate.Year,
                            Total = 0f,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1000,
                        Name = "Pedro Lopes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // 06-07/02/2021 - Baixa Médica ao fim de semana
                for (int day = 6; day <= 7; day++)
                {
                    // Sick leave on Saturday and Sunday is still a stored record, with ids and
                    // IsNew false. It sets no MinWorkHours or EfectiveWorkHours and reads "00:00",
                    // so it accounts for no hours.
                    var sickLeaveDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Adds the weekend sick-leave row. Its package Total of 0 and empty work-hour
                    // fields mean it contributes no minutes. It still has stored ids and the
                    // sick-leave colors, so it is not drawn with the gray weekend colors even
                    // though it falls on a weekend.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day == 6 ? Guid.Parse("a04f38a3-f421-4c1b-9cd8-425e1a819fcc") : Guid.Parse("3dde91d7-6e40-4ea3-a0a1-41f5e8366e50"),
                            IdEmployee = demoIdEmployee,
                            Date = sickLeaveDate,
                            Day = sickLeaveDate.Day,
                            Month = sickLeaveDate.Month,
                            Year = sickLeaveDate.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 00:00",
                            AbsenceDescription = "Baixa Médica - 00:00",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day == 6 ? Guid.Parse("60f6c94c-2973-484f-ab28-a47b1684914f") : Guid.Parse("7abd74a4-2d0e-473e-85fe-121eeffdcbcc"),
                            IdEmployee = demoIdEmployee,
                            Date = sickLeaveDate,
                            Day = sickLeaveDate.Day,
                            Month = sickLeaveDate.Month,
                            Year = sickLeaveDate.Year,
                            Total = 0f,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1000,
                        Name = "Pedro Lopes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // 08-09/02/2021 - Baixa Médica
                for (int day = 8; day <= 9; day++)
                {
                    // Same as the 01-05/02 block, with the 8-hour minimum written directly.
                    var sickLeaveDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Adds a weekday sick-leave row. MinWorkHours is the 8-hour value against a
                    // zero EfectiveWorkHours, which matches the "08:00" in the text: 480 minimum
                    // minus 0 worked is 480 minutes, shown as 08:00.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day == 8 ? Guid.Parse("f6e88954-9ec3-4c12-a5f3-e3086e993f3f") : Guid.Parse("964584f4-9dec-4e83-8b80-92d86ec96bf5"),
                            IdEmployee = demoIdEmployee,
                            Date = sickLeaveDate,
                            Day = sickLeaveDate.Day,
                            Month = sickLeaveDate.Month,
                            Year = sickLeaveDate.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 08:00",
                            AbsenceDescription = "Baixa Médica - 08:00",
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate(),
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day == 8 ? Guid.Parse("acb95c4b-c1c7-49fc-b14c-8f1029e00dad") : Guid.Parse("51f204c2-e918-49be-b9bc-f686069cbdb0"),
                            IdEmployee = demoIdEmployee,
                            Date = sickLeaveDate,
                            Day = sickLeaveDate.Day,
                            Month = sickLeaveDate.Month,
                            Year = sickLeaveDate.Year,
                            Total = 0f,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1000,
                        Name = "Pedro Lopes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Quarta-feira 10/02/2021 - Banco de Horas
                var bankHoursDate10 = DateTime.Parse("2021-02-10");
                // A bank-hours day has an 8-hour minimum, 0 effective minutes, the text "08:00"
                // and a package Total of 0. The whole day is covered by the absence, not by
                // clock-ins.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("854f8237-0694-4dd7-baf0-44b46676b2a3"),
                        IdEmployee = demoIdEmployee,
                        Date = bankHoursDate10,
                        Day = bankHoursDate10.Day,
                        Month = bankHoursDate10.Month,
                        Year = bankHoursDate10.Year,
                        BackColor = "#FFFF00",
                        TextColor = "#400000",
                        Observations = "Banco de Horas - 08:00",
                        AbsenceDescription = "Banco de Horas - 08:00",
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate(),
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("0ed4f6fe-2c85-43e6-9669-0b7adc30174c"),
                        IdEmployee = demoIdEmployee,
                        Date = bankHoursDate10,
                        Day = bankHoursDate10.Day,
                        Month = bankHoursDate10.Month,
                        Year = bankHoursDate10.Year,
                        Total = 0f,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Quinta-feira 11/02/2021 - Horas extra
                var workDate11 = DateTime.Parse("2021-02-11");
                // Clock pairs 05:56-09:38 (222), 10:14-14:32 (258), 18:00-18:30 (30) and
                // 19:00-20:00 (60) add up to the 570 effective minutes. 570 - 480 = 90 is the
                // "01:30" package Total.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("1bf8e17a-2de5-4dde-8a86-59186c4ccde9"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate11,
                        Day = workDate11.Day,
                        Month = workDate11.Month,
                        Year = workDate11.Year,
                        M1 = ParseTime("05:56", workDate11),
                        M2 = ParseTime("09:38", workDate11),
                        M3 = ParseTime("10:14", workDate11),
                        M4 = ParseTime("14:32", workDate11),
                        M5 = ParseTime("18:00", workDate11),
                        M6 = ParseTime("18:30", workDate11),
                        M7 = ParseTime("19:00", workDate11),
                        M8 = ParseTime("20:00", workDate11),
                        StartOfDay = workDate11.Date,
                        EndOfDay = workDate11.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(570)),
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(30)),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("ca1844b4-7e19-48b2-8cff-ae1ed531dc3d"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate11,
                        Day = workDate11.Day,
                        Month = workDate11.Month,
                        Year = workDate11.Year,
                        Total = ParseMinutesFromTime("01:30"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Sexta-feira 12/02/2021 - Horas extra
                var workDate12 = DateTime.Parse("2021-02-12");
                // 683 - 480 = 203 minutes (3:23) over the minimum. The package Total takes 120 of
                // them.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("17ca415c-3449-4054-abcc-2f95c47ffa7c"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate12,
                        Day = workDate12.Day,
                        Month = workDate12.Month,
                        Year = workDate12.Year,
                        M1 = ParseTime("05:00", workDate12),
                        M2 = ParseTime("09:19", workDate12),
                        M3 = ParseTime("09:56", workDate12),
                        M4 = ParseTime("14:00", workDate12),
                        M5 = ParseTime("18:00", workDate12),
                        M6 = ParseTime("19:00", workDate12),
                        M7 = ParseTime("22:00", workDate12),
                        M8 = ParseTime("23:00", workDate12),
                        StartOfDay = workDate12.Date,
                        EndOfDay = workDate12.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(683)), // 683 minutos
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(203)), // 203 minutes (3:23)
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("77f414cb-f561-419c-8262-7ab79b46f8ca"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate12,
                        Day = workDate12.Day,
                        Month = workDate12.Month,
                        Year = workDate12.Year,
                        Total = ParseMinutesFromTime("02:00"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Weekend 13-14/02
                for (int day = 13; day <= 14; day++)
                {
                    // The interpolated string produces a year-month-day text that DateTime.Parse
                    // reads. The D2 format keeps two digits, which is already the case for 13 and
                    // 14 but keeps the pattern the same as the loops over single-digit days.
                    var weekendDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Plain weekend row for the first employee, with no ids, no marks and no
                    // Total. It has the same shape as the other record-less weekend rows, so the
                    // report shows it with the literal gray colors rather than the configured
                    // WeekendsBackColor.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = demoIdEmployee,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = demoIdEmployee,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1000,
                        Name = "Pedro Lopes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Segunda-feira 15/02/2021 - Férias
                var vacationDate15 = DateTime.Parse("2021-02-15");
                // Vacation is a stored record, but unlike weekday sick leave it sets no
                // MinWorkHours or EfectiveWorkHours.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("01ad8d1f-cffc-4ada-b150-17ab4b38a58f"),
                        IdEmployee = demoIdEmployee,
                        Date = vacationDate15,
                        Day = vacationDate15.Day,
                        Month = vacationDate15.Month,
                        Year = vacationDate15.Year,
                        BackColor = "#FF8000",
                        TextColor = "#000000",
                        Observations = "Férias",
                        AbsenceDescription = "Férias",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("6da8ad1c-6dd5-44d2-becd-264438c694a7"),
                        IdEmployee = demoIdEmployee,
                        Date = vacationDate15,
                        Day = vacationDate15.Day,
                        Month = vacationDate15.Month,
                        Year = vacationDate15.Year,
                        Total = 0f,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Terça-feira 16/02/2021 - Feriado
                var holidayDate16 = DateTime.Parse("2021-02-16");
                // Guid.Empty and IsNew true, like 01/01. This holiday has no stored record.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee,
                        Date = holidayDate16,
                        Day = holidayDate16.Day,
                        Month = holidayDate16.Month,
                        Year = holidayDate16.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee,
                        Date = holidayDate16,
                        Day = holidayDate16.Day,
                        Month = holidayDate16.Month,
                        Year = holidayDate16.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Quarta-feira 17/02/2021 - Horas extra
                var workDate17 = DateTime.Parse("2021-02-17");
                // 04:59-09:18 (259) + 09:52-13:29 (217) + 14:00-18:00 (240) = 716 effective
                // minutes. 716 - 480 = 236 (3:56) extra, of which the package takes 120.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("834ed61d-f723-4287-a042-1f061694c048"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate17,
                        Day = workDate17.Day,
                        Month = workDate17.Month,
                        Year = workDate17.Year,
                        M1 = ParseTime("04:59", workDate17),
                        M2 = ParseTime("09:18", workDate17),
                        M3 = ParseTime("09:52", workDate17),
                        M4 = ParseTime("13:29", workDate17),
                        M5 = ParseTime("14:00", workDate17),
                        M6 = ParseTime("18:00", workDate17),
                        StartOfDay = workDate17.Date,
                        EndOfDay = workDate17.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(716)), // 716 minutos
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(236)), // 236 minutes (3:56)
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("f91cdaa1-ba66-4420-9650-e71242fed93d"),
                        IdEmployee = demoIdEmployee,
                        Date = workDate17,
                        Day = workDate17.Day,
                        Month = workDate17.Month,
                        Year = workDate17.Year,
                        Total = ParseMinutesFromTime("02:00"), // 2 horas de pacote aprovadas
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Pedro Lopes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Dias 18-26/02: data, id do resumo, id do pacote, marcações, descrição da falta, minutos efetivos
                var absenceData1 = new (DateTime, Guid, Guid, string, string, string, string, string, int)[]
                {
                    (DateTime.Parse("2021-02-18"), Guid.Parse("b02a73b2-eb2a-47e4-8346-bbb41acc9e86"), Guid.Parse("7d1a6a1f-3c56-4acb-8ddc-56e77b777c1d"), "04:58", "09:54", "10:30", "13:30", "Falta Injustificada - 00:04", 476),
                    (DateTime.Parse("2021-02-19"), Guid.Parse("819df0d3-d4e0-4b4d-9b96-8c54f38f9dd7"), Guid.Parse("2c0e5f74-190c-4a28-9201-37d7aa11450b"), "04:59", "09:17", "09:53", "13:30", "Falta Injustificada - 00:05", 475),
                    (DateTime.Parse("2021-02-20"), Guid.Empty, Guid.Empty, "", "", "", "", "", 0), // Weekend
                    (DateTime.Parse("2021-02-21"), Guid.Empty, Guid.Empty, "", "", "", "", "", 0), // Weekend
                    (DateTime.Parse("2021-02-22"), Guid.Parse("49e4ecfe-d962-456c-9370-91f606972d9d"), Guid.Parse("e4266a9d-447f-4335-999e-4d42207e14b0"), "04:57", "09:16", "09:52", "13:31", "Falta Injustificada - 00:02", 478),
                    (DateTime.Parse("2021-02-23"), Guid.Parse("519ef0b3-1bf5-4d1f-9e15-936adb4440dc"), Guid.Parse("b99fafe7-62cd-42c9-8091-bff834607404"), "04:59", "09:48", "10:21", "13:31", "Falta Injustificada - 00:01", 479),
                    (DateTime.Parse("2021-02-24"), Guid.Parse("c2480e05-6780-4edb-bd3b-089cbf31d311"), Guid.Parse("d0e13d40-a922-4222-b259-c1cb406e2a03"), "04:58", "09:23", "09:59", "13:31", "Falta Injustificada - 00:03", 477),
                    (DateTime.Parse("2021-02-25"), Guid.Parse("dad29aad-3e48-43dd-92df-f8f4ca51aa25"), Guid.Parse("71523193-c7f6-43c8-961c-7df5a16da0ad"), "04:58", "09:17", "09:52", "13:30", "Falta Injustificada - 00:03", 477),
                    (DateTime.Parse("2021-02-26"), Guid.Parse("07bc38cd-055d-4c85-ad5d-7701251dc210"), Guid.Parse("582a7863-867c-4790-8e33-e566feae69cb"), "04:58", "09:36", "10:10", "13:30", "Falta Injustificada - 00:02", 478)
                };

                // Tuple columns are: date, work resume id, package id, four marks, absence text
                // and effective minutes. Effective minutes are given directly, not derived from
                // the marks. In each working row they add up with the absence to 480. The first
                // row shows this: 04:58-09:54 (296) + 10:30-13:30 (180) = 476, and 476 + "00:04" =
                // 480.
                foreach (var (date, idResume, idPackage, m1, m2, m3, m4, absence, effectiveMinutes) in absenceData1)
                {
                    // These absence tables have no weekend flag. A row with an empty id and no
                    // first mark is treated as a weekend. A working row needs either an id or a
                    // first mark, or it takes the gray record-less branch.
                    if (idResume == Guid.Empty && string.IsNullOrEmpty(m1))
                    {
                        // Weekend row for the first absence table. Only date is read from the
                        // tuple. The empty absence text and the 0 effective minutes are not used
                        // here, so the report shows no absence for these days.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1000,
                            Name = "Pedro Lopes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // All four marks are parsed without a check because every working row in
                        // this table has four. An empty one would become
                        // SharedUtils.GetMinimunDate() through ParseTime.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = idResume,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                M1 = ParseTime(m1, date),
                                M2 = ParseTime(m2, date),
                                M3 = ParseTime(m3, date),
                                M4 = ParseTime(m4, date),
                                StartOfDay = date.Date,
                                EndOfDay = date.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(effectiveMinutes)),
                                BackColor = "#FF0000", // Fundo vermelho
                                TextColor = "#000000", // Texto preto
                                Observations = absence,
                                AbsenceDescription = absence,
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = idPackage,
                                IdEmployee = demoIdEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Total = 0f, // Sem pacote de horas
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1000,
                            Name = "Pedro Lopes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Weekend 27-28/02
                for (int day = 27; day <= 28; day++)
                {
                    // Builds the day for the closing weekend of the second month. The parse
                    // follows the same year-month-day pattern as the other loops, so the row gets
                    // midnight of that day as its Date.
                    var weekendDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Closing weekend row for the first employee. After this, no more rows are
                    // added for Number 1000. Every later block belongs to the second employee.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = demoIdEmployee,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = demoIdEmployee,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1000,
                        Name = "Pedro Lopes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Funcionário 1001 - Dias 20-21/01
                var weekdayData4 = new (DateTime, Guid, Guid, string, string, string, string, bool)[]
                {
                    (DateTime.Parse("2021-01-20"), Guid.Parse("f669fe3e-b114-469b-aada-83b2ef81ac8d"), Guid.Parse("d6be4d7a-81c3-4861-9b99-028166525ecd"), "04:56", "13:29", "02:04", "00:33", false),
                    (DateTime.Parse("2021-01-21"), Guid.Parse("4c8e3e61-211e-435c-92aa-8549a3f29716"), Guid.Parse("cd658242-c258-4e89-a7e2-abd6ae6e0cb3"), "04:56", "13:29", "02:04", "00:33", false)
                };

                // This table holds only weekdays. The weekend flag is discarded and every row
                // takes the working branch.
                foreach (var (date, idResume, idPackage, m1, m2, _, extra, _) in weekdayData4)
                {
                    // Same rule as the other tables: "00:33" gives 480 + 33 = 513 effective
                    // minutes.
                    var extraMin = 480 + ParseMinutesFromTime(extra);
                    // Working row for the second employee's last two regular days before the
                    // childcare absence. As in the other working rows, Total equals the extra
                    // column. For "00:33", effective is 513 minutes, the original extra value is
                    // 33 minutes and Total is 33.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = idResume,
                            IdEmployee = demoIdEmployee2,
                            Date = date,
                            Day = date.Day,
                            Month = date.Month,
                            Year = date.Year,
                            M1 = ParseTime(m1, date),
                            M2 = ParseTime(m2, date),
                            StartOfDay = date.Date,
                            EndOfDay = date.Date.AddDays(1).AddSeconds(-1),
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(extraMin)), // Em minutos
                            ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(ParseMinutesFromTime(extra))),
                            BackColor = "White",
                            TextColor = "Black",
                            Observations = "Horas Extra",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = idPackage,
                            IdEmployee = demoIdEmployee2,
                            Date = date,
                            Day = date.Day,
                            Month = date.Month,
                            Year = date.Year,
                            Total = ParseMinutesFromTime(extra),
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1001,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // 22-31/01/2021 - Assistência a filhos, fins de semana a cinzento
                for (int day = 22; day <= 31; day++)
                {
                    // Builds each date in the childcare range. Day runs from 22 to 31, and every
                    // value is a valid day of this month, so DateTime.Parse succeeds on each step.
                    var childCareDate = DateTime.Parse($"2021-01-{day:D2}");
                    // Weekend detection by day number. 23, 24, 30 and 31 are the Saturdays and
                    // Sundays of January 2021, so the test only fits this month. Unlike the other
                    // weekend rows, these still get ids. IsNew follows the flag, so weekend days
                    // count as new and the weekdays as stored.
                    var isWeekend = day == 23 || day == 24 || day == 30 || day == 31;
                    // Weekdays carry the childcare text, MistyRose background and 8 hours. Weekend
                    // days get empty texts and gray colors. No MinWorkHours or EfectiveWorkHours
                    // is set on any of these rows.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day switch
                            {
                                22 => Guid.Parse("619aed70-48a1-4a3b-8147-4ada0e8214a9"),
                                23 => Guid.Parse("46719f6d-b34b-43ff-9bd0-81e23a05fc5b"),
                                24 => Guid.Parse("affa4c84-381a-442c-a16b-a7c88e87a27d"),
                                25 => Guid.Parse("7b6baa07-d4fc-4a6c-af52-b9603bbf650a"),
                                26 => Guid.Parse("3ccdc06c-328c-4cc4-b5c8-0fb19863100c"),
                                27 => Guid.Parse("faa04a27-21c1-4d55-af41-7fb9fcfe332e"),
                                28 => Guid.Parse("0127af6d-2ee8-46cc-b780-8ca9898bab90"),
                                29 => Guid.Parse("bc5b4e58-0af4-4733-9cf2-2fcedb17a10a"),
                                30 => Guid.Parse("3de45425-cc4f-4922-bd92-6a503691907d"),
                                _ => Guid.Parse("227f6dba-0c60-4cf8-8d5d-2c8bd5c8a986")
                            },
                            IdEmployee = demoIdEmployee2,
                            Date = childCareDate,
                            Day = childCareDate.Day,
                            Month = childCareDate.Month,
                            Year = childCareDate.Year,
                            BackColor = isWeekend ? "DarkGray" : "MistyRose",
                            TextColor = isWeekend ? "Black" : "#00FFFF",
                            Observations = isWeekend ? "" : "Assistencia a filhos - " + (day <= 29 ? "08:00" : "00:00"),
                            AbsenceDescription = isWeekend ? "" : "Assistencia a filhos - " + (day <= 29 ? "08:00" : "00:00"),
                            IsNew = isWeekend,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day switch
                            {
                                22 => Guid.Parse("f7b27da2-c955-4b13-b838-45775786cff1"),
                                23 => Guid.Parse("706c2d1c-8560-4d03-b6b5-109cd06d7b04"),
                                24 => Guid.Parse("66a67b03-f34f-484b-9186-3ae341063718"),
                                25 => Guid.Parse("8bbc5af8-6cc2-4fa1-8a88-88308e5ce032"),
                                26 => Guid.Parse("7d966561-4ee9-4db9-ad22-6b623d43c0f8"),
                                27 => Guid.Parse("9cb60025-8562-497e-ba25-e062a26f49a7"),
                                28 => Guid.Parse("512cedb9-0c6f-4949-8b4f-26297f08c2b6"),
                                29 => Guid.Parse("53d299dd-d73c-460f-8442-69fa182d7e27"),
                                30 => Guid.Parse("3ea0d5d8-e009-4392-95b9-5b0887499d6c"),
                                _ => Guid.Parse("307d6b22-6b03-4879-aa5f-b8d5f7256419")
                            },
                            IdEmployee = demoIdEmployee2,
                            Date = childCareDate,
                            Day = childCareDate.Day,
                            Month = childCareDate.Month,
                            Year = childCareDate.Year,
                            Total = 0f,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = isWeekend
                        },
                        Number = 1001,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Funcionário 1001 - Fevereiro
                // 01-05/02/2021 - Assistência a filhos
                for (int day = 1; day <= 5; day++)
                {
                    // The same childcare absence, as stored weekday rows for 01-05/02 with the
                    // "08:00" text. MinWorkHours is not set.
                    var childCareDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Adds the weekday childcare row for this month. It is a stored row with ids
                    // and IsNew false, the MistyRose background and no package minutes. The 08:00
                    // in its text is not backed by any MinWorkHours or EfectiveWorkHours value.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day switch
                            {
                                1 => Guid.Parse("58173f4c-129f-4936-a7ec-1a13015987c2"),
                                2 => Guid.Parse("90e5689d-453e-4ac6-a28d-25d9487c66ae"),
                                3 => Guid.Parse("f4aa9e72-5ec3-44da-863c-8925711df42a"),
                                4 => Guid.Parse("f36df31d-44b3-47dc-95c4-32b55b9e973e"),
                                _ => Guid.Parse("f0aea5b5-92b1-428e-98b4-e67c8acdd794")
                            },
                            IdEmployee = demoIdEmployee2,
                            Date = childCareDate,
                            Day = childCareDate.Day,
                            Month = childCareDate.Month,
                            Year = childCareDate.Year,
                            BackColor = "MistyRose",
                            TextColor = "#00FFFF",
                            Observations = "Assistencia a filhos - 08:00",
                            AbsenceDescription = "Assistencia a filhos - 08:00",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day switch
                            {
                                1 => Guid.Parse("f964ff4c-edaa-4dd4-89d1-544c1ccdb1f7"),
                                2 => Guid.Parse("7203ad97-487d-4dc4-9c4c-15efff68bf1f"),
                                3 => Guid.Parse("cd165b4d-2a38-4db7-ba0f-b41748a8e554"),
                                4 => Guid.Parse("9212ab7b-8d51-43ea-8b9d-270505dacfc2"),
                                _ => Guid.Parse("56c0590c-9eec-4134-beb1-2c48c2acc832")
                            },
                            IdEmployee = demoIdEmployee2,
                            Date = childCareDate,
                            Day = childCareDate.Day,
                            Month = childCareDate.Month,
                            Year = childCareDate.Year,
                            Total = 0f,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1001,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Weekend 06-07/02
                for (int day = 6; day <= 7; day++)
                {
                    // Builds the weekend date for the second employee.
                    var weekendDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Plain weekend row for the second employee. On these same two days the first
                    // employee has stored sick-leave records, so the two employees show different
                    // colors and different IsNew values for the same dates.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = demoIdEmployee2,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = demoIdEmployee2,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1001,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Segunda-feira 08/02/2021 - Horas Extra
                var employee2WorkDate8 = DateTime.Parse("2021-02-08");
                // 04:58-13:30 is 512 minutes, 32 over the minimum. The package Total takes all 32.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("8323d74e-a6eb-49e9-b0a9-66f688f9da73"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate8,
                        Day = employee2WorkDate8.Day,
                        Month = employee2WorkDate8.Month,
                        Year = employee2WorkDate8.Year,
                        M1 = ParseTime("04:58", employee2WorkDate8),
                        M2 = ParseTime("13:30", employee2WorkDate8),
                        StartOfDay = employee2WorkDate8.Date,
                        EndOfDay = employee2WorkDate8.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(512)), // 512 minutes
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(32)), // 32 minutes
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("b728a22f-78d1-4a76-951a-c753eda52a8e"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate8,
                        Day = employee2WorkDate8.Day,
                        Month = employee2WorkDate8.Month,
                        Year = employee2WorkDate8.Year,
                        Total = ParseMinutesFromTime("00:32"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Terça-feira 09/02/2021 - Horas Extra
                var employee2WorkDate9 = DateTime.Parse("2021-02-09");
                // 04:57-09:01 (244) + 09:32-13:29 (237) = 481, one minute over. The package Total
                // is 0, so that minute is not counted as package time.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("96a4425d-ab13-4024-aac9-17752cf68c3a"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate9,
                        Day = employee2WorkDate9.Day,
                        Month = employee2WorkDate9.Month,
                        Year = employee2WorkDate9.Year,
                        M1 = ParseTime("04:57", employee2WorkDate9),
                        M2 = ParseTime("09:01", employee2WorkDate9),
                        M3 = ParseTime("09:32", employee2WorkDate9),
                        M4 = ParseTime("13:29", employee2WorkDate9),
                        StartOfDay = employee2WorkDate9.Date,
                        EndOfDay = employee2WorkDate9.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(481)), // 481 minutes
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(1)), // 1 minute
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("555d66d0-cd23-46a8-8b41-671b9756c8c8"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate9,
                        Day = employee2WorkDate9.Day,
                        Month = employee2WorkDate9.Month,
                        Year = employee2WorkDate9.Year,
                        Total = ParseMinutesFromTime("00:00"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Quarta-feira 10/02/2021 - Falta Injustificada
                var employee2WorkDate10 = DateTime.Parse("2021-02-10");
                // 04:59-09:15 (256) + 09:51-13:30 (219) = 475, five short of 480, which is the
                // "00:05" absence. No LateTime is set on this day.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("f7e4c298-3fd7-4276-b75a-c82c2755826f"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate10,
                        Day = employee2WorkDate10.Day,
                        Month = employee2WorkDate10.Month,
                        Year = employee2WorkDate10.Year,
                        M1 = ParseTime("04:59", employee2WorkDate10),
                        M2 = ParseTime("09:15", employee2WorkDate10),
                        M3 = ParseTime("09:51", employee2WorkDate10),
                        M4 = ParseTime("13:30", employee2WorkDate10),
                        StartOfDay = employee2WorkDate10.Date,
                        EndOfDay = employee2WorkDate10.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(475)), // 475 minutes
                        BackColor = "#FF0000", // Fundo vermelho
                        TextColor = "#000000", // Texto preto
                        Observations = "Falta Injustificada - 00:05",
                        AbsenceDescription = "Falta Injustificada - 00:05",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("0d8daae5-9a0b-42bf-b569-81033ae5c39d"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate10,
                        Day = employee2WorkDate10.Day,
                        Month = employee2WorkDate10.Month,
                        Year = employee2WorkDate10.Year,
                        Total = 0f, // Sem pacote de horas
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Quinta-feira 11/02/2021 - Falta Injustificada
                var employee2WorkDate11 = DateTime.Parse("2021-02-11");
                // 08:58-09:35 (37) + 13:29-18:00 (271) = 308 effective minutes. 480 - 308 = 172
                // minutes, the "02:52" in the absence text.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("b85543e7-416e-418e-9889-6f773c98a24e"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate11,
                        Day = employee2WorkDate11.Day,
                        Month = employee2WorkDate11.Month,
                        Year = employee2WorkDate11.Year,
                        M1 = ParseTime("08:58", employee2WorkDate11),
                        M2 = ParseTime("09:35", employee2WorkDate11),
                        M3 = ParseTime("13:29", employee2WorkDate11),
                        M4 = ParseTime("18:00", employee2WorkDate11),
                        StartOfDay = employee2WorkDate11.Date,
                        EndOfDay = employee2WorkDate11.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(308)), // 308 minutes
                        LateTime = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(178)), // 178 minutes late
                        BackColor = "#FF0000", // Fundo vermelho
                        TextColor = "#000000", // Texto preto
                        Observations = "Falta Injustificada - 02:52",
                        AbsenceDescription = "Falta Injustificada - 02:52",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("ae2514d9-92c9-4ac9-926d-41698823dd8a"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate11,
                        Day = employee2WorkDate11.Day,
                        Month = employee2WorkDate11.Month,
                        Year = employee2WorkDate11.Year,
                        Total = 0f,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Sexta-feira 12/02/2021 - Horas Extra
                var employee2WorkDate12 = DateTime.Parse("2021-02-12");
                // 05:00-13:30 is 510 minutes, 30 over the minimum, all of them in the package.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("eefe4e0a-5347-4186-ae6c-64ebb8dbaebc"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate12,
                        Day = employee2WorkDate12.Day,
                        Month = employee2WorkDate12.Month,
                        Year = employee2WorkDate12.Year,
                        M1 = ParseTime("05:00", employee2WorkDate12),
                        M2 = ParseTime("13:30", employee2WorkDate12),
                        StartOfDay = employee2WorkDate12.Date,
                        EndOfDay = employee2WorkDate12.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(510)), // 510 minutes
                        ExtraHoursOriginalValue = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(30)), // 30 minutes
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("b52672fd-0d10-4bc2-999d-670c8c29a973"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2WorkDate12,
                        Day = employee2WorkDate12.Day,
                        Month = employee2WorkDate12.Month,
                        Year = employee2WorkDate12.Year,
                        Total = ParseMinutesFromTime("00:30"),
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Weekend 13-14/02
                for (int day = 13; day <= 14; day++)
                {
                    // Builds the weekend date for the second employee's middle weekend of the
                    // month.
                    var weekendDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Plain weekend row, with IsNew true and no package id. The same record-less
                    // shape appears for the first employee on these days.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = demoIdEmployee2,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = demoIdEmployee2,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1001,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Segunda-feira 15/02/2021 - Férias
                var employee2VacationDate15 = DateTime.Parse("2021-02-15");
                // Vacation for employee 1001 as a stored record, with a package Total of 0 and no
                // work-hour fields.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("13b53c08-1352-47e1-9ea4-ad69a2c21bc9"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2VacationDate15,
                        Day = employee2VacationDate15.Day,
                        Month = employee2VacationDate15.Month,
                        Year = employee2VacationDate15.Year,
                        BackColor = "#FF8000",
                        TextColor = "#000000",
                        Observations = "Férias",
                        AbsenceDescription = "Férias",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("e853640f-6e10-4f2d-bc2c-e74a96cca2e9"),
                        IdEmployee = demoIdEmployee2,
                        Date = employee2VacationDate15,
                        Day = employee2VacationDate15.Day,
                        Month = employee2VacationDate15.Month,
                        Year = employee2VacationDate15.Year,
                        Total = 0f, // Sem pacote de horas
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Terça-feira 16/02/2021 - Feriado
                var employee2HolidayDate16 = DateTime.Parse("2021-02-16");
                // Holiday with no stored record, the same shape as employee 1001's 01/01.
                demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = demoIdEmployee2,
                        Date = employee2HolidayDate16,
                        Day = employee2HolidayDate16.Day,
                        Month = employee2HolidayDate16.Month,
                        Year = employee2HolidayDate16.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = demoIdEmployee2,
                        Date = employee2HolidayDate16,
                        Day = employee2HolidayDate16.Day,
                        Month = employee2HolidayDate16.Month,
                        Year = employee2HolidayDate16.Year,
                        Approved = true,
                        IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1001,
                    Name = "Carlos Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });

                // Dias 17-26/02 - Faltas injustificadas e atrasos
                var absenceData2 = new (DateTime, Guid, Guid, string, string, string, string, string, int)[]
                {
                    (DateTime.Parse("2021-02-17"), Guid.Parse("5630513e-e66f-41c0-b658-e2f09be03c20"), Guid.Parse("377c3115-77b0-4e32-ad15-2238ee98b289"), "04:59", "09:50", "", "", "Falta Injustificada - 00:10 | Falta Injustificada - 02:59", 291),
                    (DateTime.Parse("2021-02-18"), Guid.Parse("df3f81db-e0ce-4aaa-bb0d-34fa60214021"), Guid.Parse("d9c12537-fe2b-46bc-9e3a-665ee4db35f4"), "04:58", "09:19", "09:52", "13:29", "Falta Injustificada - 00:02", 478),
                    (DateTime.Parse("2021-02-19"), Guid.Parse("62fb99e3-c44f-499c-b8ae-aa4403bd9910"), Guid.Parse("307a5faf-040c-4188-9c56-94939dbb0255"), "04:59", "09:17", "09:53", "13:30", "Falta Injustificada - 00:05", 475),
                    (DateTime.Parse("2021-02-20"), Guid.Empty, Guid.Empty, "", "", "", "", "", 0), // Weekend
                    (DateTime.Parse("2021-02-21"), Guid.Empty, Guid.Empty, "", "", "", "", "", 0), // Weekend
                    (DateTime.Parse("2021-02-22"), Guid.Parse("7a477826-3452-4670-96ed-548dba1c220c"), Guid.Parse("37293d95-be34-4e57-903f-db1765645d62"), "04:57", "09:15", "09:53", "13:31", "Falta Injustificada - 00:04", 476),
                    (DateTime.Parse("2021-02-23"), Guid.Parse("a9e9f822-70f8-4277-8373-586b7f79f672"), Guid.Parse("38270b33-280e-4e77-9f1c-23ba9c886790"), "04:59", "09:11", "09:45", "13:30", "Falta Injustificada - 00:03", 477),
                    (DateTime.Parse("2021-02-24"), Guid.Parse("64d37b62-4ba9-4f46-92e4-cd4874d6e34d"), Guid.Parse("6394e288-4c8b-419d-bc71-2fbc4c6baa6d"), "04:58", "09:23", "09:59", "", "Falta Injustificada - 00:37", 265),
                    (DateTime.Parse("2021-02-25"), Guid.Parse("58553b5a-f17d-44be-a978-a18d7723d027"), Guid.Parse("a2bfbd90-05c3-4886-8d5b-3d555c8562bf"), "04:58", "09:18", "13:30", "", "Falta Injustificada - 00:42 | Falta Injustificada - 02:58", 260),
                    (DateTime.Parse("2021-02-26"), Guid.Parse("188b562e-a932-47b2-97a6-0875945e0a72"), Guid.Parse("5a7e6ebe-6060-4350-94bb-e9110f3fd4d8"), "04:59", "09:33", "10:10", "13:29", "Falta Injustificada - 00:07", 473)
                };

                // Same layout as the earlier absence table, but the third and fourth marks may be
                // empty. Several absences on one day are joined with " | " in a single text. In
                // the first row, 04:59 to 09:50 gives 291 effective minutes, and 480 - 291 = 189 =
                // 10 + 179, matching "00:10 | 02:59".
                foreach (var (date, idResume, idPackage, m1, m2, m3, m4, absence, effectiveMinutes) in absenceData2)
                {
                    // The test needs both an empty id and an empty first mark. In this table only
                    // the two weekend tuples meet it. Every working tuple has an id and a first
                    // mark, including those whose third or fourth mark is empty.
                    if (idResume == Guid.Empty && string.IsNullOrEmpty(m1))
                    {
                        // Weekend row for the second absence table. The tuple's 0 effective
                        // minutes and empty text are ignored, as in the first absence table.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1001,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // The DTO is built before the Add so that M3 and M4 can be set only when
                        // present.
                        var workResume = new WorkResumeDto
                        {
                            IdWorkResume = idResume,
                            IdEmployee = demoIdEmployee2,
                            Date = date,
                            Day = date.Day,
                            Month = date.Month,
                            Year = date.Year,
                            M1 = ParseTime(m1, date),
                            M2 = ParseTime(m2, date),
                            StartOfDay = date.Date,
                            EndOfDay = date.Date.AddDays(1).AddSeconds(-1),
                            MinWorkHours = SharedUtils.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = SharedUtils.GetMinimunDate().Add(TimeSpan.FromMinutes(effectiveMinutes)),
                            BackColor = "#FF0000", // Fundo vermelho
                            TextColor = "#000000", // Texto preto
                            Observations = absence,
                            AbsenceDescription = absence,
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        };

                        // An empty mark leaves M3 or M4 at the DTO's starting value, not at the
                        // GetMinimunDate value that ParseTime would return for an empty string.
                        // Rows with only two or three marks rely on this.
                        if (!string.IsNullOrEmpty(m3))
                            workResume.M3 = ParseTime(m3, date);

                        // The fourth mark is empty in two working rows. In the 265-minute row,
                        // 04:58 to 09:23 is exactly 265, so only the first pair counts and the
                        // lone third mark adds nothing. The 260-minute row works the same way:
                        // 04:58 to 09:18 is 260.
                        if (!string.IsNullOrEmpty(m4))
                            workResume.M4 = ParseTime(m4, date);

                        // The prepared workResume goes into the row as it is, so the M3 and M4
                        // values set just above are the ones the report sees. The package side is
                        // built inline with a Total of 0, as in the first absence table.
                        demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                        {
                            WorkResume = workResume,
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = idPackage,
                                IdEmployee = demoIdEmployee2,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Total = 0f, // Sem pacote de horas
                                Approved = true,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1001,
                            Name = "Carlos Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }

                // Weekend 27-28/02
                for (int day = 27; day <= 28; day++)
                {
                    // Builds the final weekend date for the second employee. This is the last row
                    // of the demo data.
                    var weekendDate = DateTime.Parse($"2021-02-{day:D2}");
                    // Last demo row. After it, the list holds both employees' rows for both months
                    // in insertion order, ready for the merge and the sort below.
                    demoEmployeeTreatmentViewModelList.Add(new EmployeeTreatmentViewModel()
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = demoIdEmployee2,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = demoIdEmployee2,
                            Date = weekendDate,
                            Day = weekendDate.Day,
                            Month = weekendDate.Month,
                            Year = weekendDate.Year,
                            Approved = true,
                            IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1001,
                        Name = "Carlos Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }

                // Runs on the demo rows before the sort, just as the stored path does, using the
                // current EmployeeList.
                EmployeeInfoMerger.MergeEmployeeDisplayInfo(demoEmployeeTreatmentViewModelList, pLogic.EmployeeDetails.EmployeeList);

                // Rows are added out of order. Employee 1000's days 20-31/01 come after employee
                // 1001's January, and 1001's 20-21/01 after both employees' February. This sort
                // groups them by Number and puts each employee's days in date order.
                return demoEmployeeTreatmentViewModelList.OrderBy(x => x.Number).ThenBy(x => x.Date).ToList();
            }

            // Stored rows for the requested ids and the inclusive date range. These are the base
            // that the fill-in step adds to.
            var employeeTreatmentViewModelList = pLogic.Database.GetWorkResumeEmployeeTreatmentViewModel(idEmployeeList, startDate,endDate);

            // Only with this parameter on does the report list every day of the range. With it
            // off, only days that have a stored row come back.
            if (pLogic.Parameters.ParametersDto.AllDaysInReports)
            {
                // Keys are employee id plus calendar day. Date.Date drops the time part, so a
                // stored row at any time of day blocks a filled row for that day. ValueTuple
                // compares by content, so a freshly built key finds a stored one with the same id
                // and day.
                var existingEmployeeDates = new HashSet<(Guid, DateTime)>(employeeTreatmentViewModelList.Select(x => (x.IdEmployee, x.Date.Date)));

                // A repeated id in idEmployeeList is walked once per occurrence. The keys added at
                // the end of the inner loop keep the second pass from producing another row for
                // the same day.
                foreach (var idEmployee in idEmployeeList)
                {
                    // Ids with no match in AuxiliarTables.Employees get no filled days. Any stored
                    // rows they have are still in the result.
                    var employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    // The continue skips only the fill-in for this id. The stored rows already
                    // loaded from the database for it stay in the list and still go through the
                    // merge and sort, so the employee appears only on days with a stored row.
                    if (employee == null) continue;

                    // Resolved once per employee and reused for every day of the range.
                    var employeeParameterSettings = pLogic.Core.GetEmployeeParametersDto(employee);

                    // Runs from startDate through endDate inclusive. It does nothing when
                    // startDate is after endDate. The loop variable keeps any time of day that
                    // startDate carries. The key below uses only date.Date, while the row's Date
                    // gets the full value.
                    for (DateTime date = startDate; date <= endDate; date = date.AddDays(1.0))
                    {
                        // Same shape as the keys built from the stored rows, so the lookup and the
                        // later Add match them.
                        var employeeDate = (idEmployee, date.Date);
                        // Skips the day if it has a stored row, or if it was already filled for
                        // this employee earlier in the loop.
                        if (existingEmployeeDates.Contains(employeeDate)) continue;

                        // A filled row has no IdWorkResume or IdHoursPackageResume and is marked
                        // IsNew. Package approval comes from the employee's
                        // HoursPackageAutomaticallyApproved. JustificationByEmployee is the
                        // inverse of HourPackageNeedEmployeeJustification, so an employee who
                        // needs a justification gets false here. No colors are set at this point.
                        // A weekday that is neither holiday nor weekend keeps whatever colors the
                        // DTO starts with.
                        var newWorkResume = new EmployeeTreatmentViewModel()
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdEmployee = idEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                                IsNew = true
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = idEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved =  employeeParameterSettings.HoursPackageAutomaticallyApproved,
                                IdTypeHourPackageReal = Oids.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = !employeeParameterSettings.HourPackageNeedEmployeeJustification,
                                IsNew = true
                            }
                        };

                        // dateModel and newWorkResume refer to the same object. The Observations
                        // and color changes below therefore change the object that may be added to
                        // the list. No copy is made, so later edits through either name affect the
                        // same row.
                        var dateModel = newWorkResume;

                        // Every filled day starts with this text, including ordinary weekdays that
                        // are neither holiday nor weekend.
                        dateModel.WorkResume.Observations = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;

                        // The holiday test runs first. A holiday that falls on a Saturday or
                        // Sunday takes the holiday colors and text, and the weekend branch is
                        // skipped for it.
                        if (pLogic.Core.VerifyHolidays(date, idEmployee))
                        {
                            // The background comes straight from the parameters, with no default.
                            // Whatever HolidaysBackColor holds, including null, becomes the row's
                            // BackColor.
                            dateModel.WorkResume.BackColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                            // The text color is taken from HolidaysTextColor the same way, so the
                            // pair of holiday colors always comes from one parameter set.
                            dateModel.WorkResume.TextColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                            // Appends " - " and the localized holiday word to the description set
                            // above. If that description is null, C# concatenation treats it as
                            // empty, so the text begins with " - ".
                            dateModel.WorkResume.Observations += $" - {Resx.Holiday}";
                        }
                        else if (Utils.IsWeekend(date))
                        {
                            // Weekends only get colors. Their Observations stays the plain
                            // no-schedule description, with no suffix.
                            dateModel.WorkResume.BackColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                            // Paired with WeekendsBackColor above. A filled weekend row therefore
                            // takes both colors from the parameters, unlike the demo weekend rows,
                            // which use fixed color names.
                            dateModel.WorkResume.TextColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                        }
                        // The filled row is dropped only when both the role's OnlyIsDataBool and
                        // OnlyShowToRolesOnlyIsDataDaysWithErrors are true. In that case no
                        // filled-in day reaches the report, whatever its colors or text.
                        if(!pLogic.EmployeeDetails.Role.OnlyIsDataBool || !pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors)
                            employeeTreatmentViewModelList.Add(dateModel);

                        // The key is recorded even when the role filter above dropped the row.
                        // Without it, an employee id that appears twice in idEmployeeList would
                        // try every missing day a second time. It would then either add a
                        // duplicate row or repeat the holiday lookup for nothing.
                        existingEmployeeDates.Add(employeeDate);
                    }
                }
            }

            // Runs before the sort. Filled rows are given no Number or Name in this method, so for
            // them any Number used by the ordering below comes from this call.
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(employeeTreatmentViewModelList, pLogic.EmployeeDetails.EmployeeList);

            // Enumerable.OrderBy and ThenBy are stable. Rows with the same Number and Date stay in
            // the order they were added: stored rows first, then filled rows.
            return employeeTreatmentViewModelList.OrderBy(x => x.Number).ThenBy(x => x.Date).ToList();

            // Local function. It is declared after the returns but callable from the demo block
            // above. A string is a time of day on baseDate: "04:51" on 2021-01-04 gives 2021-01-04
            // 04:51. Empty or unparseable input returns SharedUtils.GetMinimunDate(), not an
            // exception. That is the same base value the durations in this method are built on, so
            // an unreadable mark and a zero duration look alike.
            DateTime ParseTime(string timeStr, DateTime baseDate)
            {
                // Empty or null input returns the base date before any parsing is attempted, so an
                // empty mark never reaches TimeSpan.TryParse.
                if (string.IsNullOrEmpty(timeStr))
                    return SharedUtils.GetMinimunDate();

                // The parsed span is added to baseDate.Date, so any time part of baseDate is
                // dropped first. TimeSpan.TryParse also accepts a day count, so a value such as
                // "1.02:00" lands two hours into the following day.
                if (TimeSpan.TryParse(timeStr, out var time))
                    return baseDate.Date.Add(time);

                // Text that TimeSpan.TryParse rejects ends here and gets the same base date as
                // empty input. A caller cannot tell an unreadable mark from a missing one.
                return SharedUtils.GetMinimunDate();
            }

            // Minutes in an "hh:mm" string: "02:00" gives 120 and "00:34" gives 34. Empty input,
            // "00:00" and unparseable input all give 0. This never throws, so a malformed extra
            // value quietly counts as no extra time. The int cast drops any seconds.
            int ParseMinutesFromTime(string timeStr)
            {
                // The "00:00" shortcut returns the same 0 that parsing would.
                if (string.IsNullOrEmpty(timeStr) || timeStr == "00:00")
                    return 0;

                // TotalMinutes counts the whole span. "01:30" gives 90. Because TimeSpan.TryParse
                // reads a bare number as days, "5" gives 7200 rather than 5, which would inflate
                // both effective minutes and Total.
                if (TimeSpan.TryParse(timeStr, out var time))
                    return (int)time.TotalMinutes;

                // Rejected text gives 0, the same as empty input or "00:00", so the callers treat
                // it as no extra time and compute 480 effective minutes.
                return 0;
            }
        }
    }
}
