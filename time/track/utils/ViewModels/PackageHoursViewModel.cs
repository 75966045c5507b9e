/*
 * Wraps an HourPackageResumeDto for display: the resume id, employee, date and employee notes read
 * and write straight through to the DTO, so edits through them land on it. Name, photo URL, number
 * and department live only here and start empty or zero.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    public class PackageHoursViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Created per instance so the pass-through properties work before any DTO is assigned;
        /// ViewModelFactory.CreateMany replaces it with each source row.
        /// </summary>
        public HourPackageResumeDto HourPackageResume { get; set; } = new HourPackageResumeDto();

        public Guid IdHoursPackageResume
        {
            get { return HourPackageResume.IdHoursPackageResume; }
            set { HourPackageResume.IdHoursPackageResume = value; }
        }

        public Guid IdEmployee
        {
            get { return HourPackageResume.IdEmployee; }
            set { HourPackageResume.IdEmployee = value; }
        }

        public DateTime Date
        {
            get { return HourPackageResume.Date; }
            set { HourPackageResume.Date = value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;

        public string NotesByEmployee
        {
            get { return HourPackageResume.NotesByEmployee; }
            set { HourPackageResume.NotesByEmployee = value; }
        }
    }
}
