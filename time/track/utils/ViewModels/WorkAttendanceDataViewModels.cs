/*
 * Defines two name-and-total rows for entries counted by zone and by device, plus the view model
 * used to edit one employee's day in the approvals inbox. EmployeeTreatmentViewModel wraps a
 * WorkResumeDto for the day and an optional HourPackageResumeDto. Its string properties turn the
 * DTO's DateTime-based times into text through SharedUtils. In the editable setters, they parse
 * text back into DateTimes offset from SharedUtils.GetMinimunDate() or into signed minutes.
 * Several formatted getters return empty while WorkResume.IsNew is true.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>
    /// DTO para TotalDistinctEntriesByZones - retorna nome e total
    /// </summary>
    public class TotalDistinctEntriesByZonesViewModel
    {
        /// <summary>
        /// Name labels the zone and Total is its count.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        public int Total { get; set; }
    }

    /// <summary>
    /// DTO para TotalDistinctEntriesByDevices - retorna nome e total
    /// </summary>
    public class TotalDistinctEntriesByDevicesViewModel
    {
        /// <summary>
        /// Same shape as the zone row, but counting by device.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        public int Total { get; set; }
    }

    /// <summary>
    /// DTO para tratamento de funcionários na Caixa de Entrada de Aprovações
    /// Contém apenas os campos necessários para edição de pontos (sem os pesados campos JSON)
    /// </summary>
    public class EmployeeTreatmentViewModel : IHasEmployeeDisplayInfo
    {
        // Campos do WorkResume
        public WorkResumeDto WorkResume { get; set; }
        /// <summary>
        /// WorkResume has no initializer. Every delegating and formatted property dereferences it,
        /// so it must be assigned first.
        /// </summary>
        public Guid IdWorkResume
        {
            get { return WorkResume.IdWorkResume; }
            set { WorkResume.IdWorkResume = value; }
        }
        public Guid IdEmployee
        {
            get { return WorkResume.IdEmployee; }
            set { WorkResume.IdEmployee = value; }
        }
        public DateTime Date
        {
            get { return WorkResume.Date; }
            set { WorkResume.Date = value; }
        }

        // Campos formatados (String)
        public string MovEntry1
        {
            // MovEntryN and MovExitN map M1 to M10 in order, with odd fields as entries and even
            // fields as exits. Any timestamp dated in 2007 or earlier is shown as empty; otherwise
            // SharedUtils formats it as an abbreviated hour. For example, an M1 dated in 2007
            // gives "", while a later one gives its formatted time.
            get
            {
                if (WorkResume.M1.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M1);
            }
            // The setter discards the assigned value, so the movement times can change only
            // through WorkResume.
            set { /* Read-only */ }
        }
        public string MovExit1
        {
            get
            {
                if (WorkResume.M2.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M2);
            }
            set { /* Read-only */ }
        }
        public string MovEntry2
        {
            get
            {
                if (WorkResume.M3.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M3);
            }
            set { /* Read-only */ }
        }
        public string MovExit2
        {
            get
            {
                if (WorkResume.M4.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M4);
            }
            set { /* Read-only */ }
        }
        public string MovEntry3
        {
            get
            {
                if (WorkResume.M5.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M5);
            }
            set { /* Read-only */ }
        }
        public string MovExit3
        {
            get
            {
                if (WorkResume.M6.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M6);
            }
            set { /* Read-only */ }
        }
        public string MovEntry4
        {
            get
            {
                if (WorkResume.M7.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M7);
            }
            set { /* Read-only */ }
        }
        public string MovExit4
        {
            get
            {
                if (WorkResume.M8.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M8);
            }
            set { /* Read-only */ }
        }
        public string MovEntry5
        {
            get
            {
                if (WorkResume.M9.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M9);
            }
            set { /* Read-only */ }
        }
        public string MovExit5
        {
            get
            {
                if (WorkResume.M10.Year <= 2007) return string.Empty;
                return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M10);
            }
            set { /* Read-only */ }
        }
        public string ExpectedHours
        {
            get
            {
                // ExpectedHours shows the DTO's MinWorkHours, not a field of the same name, and is
                // empty for a new WorkResume.
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.MinWorkHours);
                }
                return string.Empty;
            }
        }
        public string EfectiveWorkHours
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.EfectiveWorkHours);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// FullEfectiveWorkHours formats its own DTO field, separate from EfectiveWorkHours, and is
        /// empty for a new WorkResume.
        /// </summary>
        public string FullEfectiveWorkHours
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.FullEfectiveWorkHours);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// This flag is independent: the EfectiveWorkHoursManualValue setter below does not change
        /// it, unlike ExtraHoursManualValue, which sets ExtraHoursManual itself.
        /// </summary>
        public bool EfectiveWorkHoursManual
        {
            get { return WorkResume.EfectiveWorkHoursManual; }
            set { WorkResume.EfectiveWorkHoursManual = value; }
        }
        public string EfectiveWorkHoursManualValue
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.EfectiveWorkHoursManualValue);
                }
                return string.Empty;
            }
            set
            {
                // Null, empty or "00:00" stores the base date from GetMinimunDate. Any other text
                // is parsed into a TimeSpan and added to that base, so "07:30" stores the base
                // plus 7 h 30 min. Other zero spellings, such as "0:00", take the parsing path.
                if (string.IsNullOrEmpty(value) || value == "00:00")
                {
                    WorkResume.EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate();
                }
                else
                {
                    TimeSpan time = SharedUtils.GetTimeSpanFromString(value);
                    WorkResume.EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate().Add(time);
                }
            }
        }
        public string LateTime
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.LateTime);
                }
                return string.Empty;
            }
        }
        public string ExtraHoursOriginalValue
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.ExtraHoursOriginalValue);
                }
                return string.Empty;
            }
        }
        public string ExtraHoursManualValue
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.ExtraHoursManualValue);
                }
                return string.Empty;
            }
            set
            {
                // Uses the same zero handling as the effective-hours setter, but also switches
                // ExtraHoursManual off on zero and on for any other value, keeping the flag in
                // step with the stored value.
                if (string.IsNullOrEmpty(value) || value == "00:00")
                {
                    WorkResume.ExtraHoursManual = false;
                    WorkResume.ExtraHoursManualValue = SharedUtils.GetMinimunDate();
                }
                else
                {
                    WorkResume.ExtraHoursManual = true;
                    TimeSpan time = SharedUtils.GetTimeSpanFromString(value);
                    WorkResume.ExtraHoursManualValue = SharedUtils.GetMinimunDate().Add(time);
                }
            }
        }
        public string PackageHoursBalanceDayOriginal
        {
            get
            {
                // Total is truncated to whole minutes before formatting, and a missing
                // HourPackageResume counts as 0.
                return SharedUtils.MinutesToHourFormat((int)(HourPackageResume?.Total ?? 0f));
            }
        }
        public string PackageHoursBalanceDayManual
        {
            get
            {
                return SharedUtils.MinutesToHourFormat((int)(HourPackageResume?.TotalManual ?? 0f));
            }
            set
            {
                // Without an HourPackageResume, the assignment is ignored.
                if (HourPackageResume != null)
                {
                    // Blank or zero, including "-00:00", clears the manual override: Manual and
                    // Locked turn off and TotalManual becomes 0.
                    if (string.IsNullOrEmpty(value) || value == "00:00" || value == "-00:00")
                    {
                        HourPackageResume.Manual = false;
                        HourPackageResume.TotalManual = 0;
                        HourPackageResume.Locked = false;
                    }
                    else
                    {
                        string[] parts = value.Split(':');
                        // Minus signs are stripped before conversion and the sign is reapplied
                        // afterward, so "-01:30" gives 1*60+30 = 90 and then -90. A value without
                        // ':' makes parts[1] throw IndexOutOfRangeException, and non-numeric parts
                        // make Convert.ToInt32 throw FormatException.
                        int minutes = Convert.ToInt32(parts[0].Replace("-", "")) * 60 + Convert.ToInt32(parts[1].Replace("-", ""));
                        // A '-' anywhere negates the total, so "01:-30" also yields -90.
                        if (value.Contains("-"))
                        {
                            minutes *= -1;
                        }
                        // A nonzero manual total sets Manual and Locked together.
                        HourPackageResume.Manual = true;
                        HourPackageResume.TotalManual = minutes;
                        HourPackageResume.Locked = true;
                    }
                }
            }
        }
        public string AbsenceInfo
        {
            get
            {
                // AbsenceInfo is read-only and passes WorkResume.AbsenceDescription through
                // unformatted.
                if (WorkResume.IsNew == false)
                {
                    return WorkResume.AbsenceDescription;
                }
                return string.Empty;
            }
        }
        public string Observations
        {
            get
            {
                if (WorkResume.IsNew == false)
                {
                    return WorkResume.Observations;
                }
                return string.Empty;
            }
            set
            {
                // Null is stored as an empty string. Unlike the getter, the setter writes even
                // when IsNew is true.
                WorkResume.Observations = value ?? string.Empty;
            }
        }
        public string ExtraHoursToDisplay
        {
            // ExtraHoursToDisplay is a raw string passed straight through, not formatted here.
            get { return WorkResume.ExtraHoursToDisplay; }
            set { WorkResume.ExtraHoursToDisplay = value; }
        }
        public bool Closed
        {
            get { return WorkResume.Closed; }
            set { WorkResume.Closed = value; }
        }
        public bool ClosedToEmployees
        {
            get { return WorkResume.ClosedToEmployees; }
            set { WorkResume.ClosedToEmployees = value; }
        }
        public bool ExtraHoursAproved
        {
            get { return WorkResume.ExtraHoursAproved; }
            set { WorkResume.ExtraHoursAproved = value; }
        }

        // Campos do HourPackageResume
        public HourPackageResumeDto HourPackageResume { get; set; }
        /// <summary>
        /// Returns null when there is no HourPackageResume. Assigning null to an existing one
        /// stores Guid.Empty, and assignments made with no HourPackageResume are dropped.
        /// </summary>
        public Guid? IdHoursPackageResume
        {
            get { return HourPackageResume?.IdHoursPackageResume; }
            set { if (HourPackageResume != null) HourPackageResume.IdHoursPackageResume = value ?? Guid.Empty; }
        }
        public bool HourPackageApproved
        {
            // Reads false and ignores writes while HourPackageResume is null.
            get { return HourPackageResume?.Approved ?? false; }
            set { if (HourPackageResume != null) HourPackageResume.Approved = value; }
        }
        /// <summary>
        /// These display fields are kept on this object, not in either DTO.
        /// </summary>
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;

        public string DepartmentName { get; set; } = string.Empty;
    }
}
