/*
 * Presents one VacationDto for approval: every vacation field, from dates and day count to the two
 * approval flags, reads and writes the wrapped DTO directly, so a change here is a change to that
 * DTO. Name, photo URL, number, department and WhoApproved exist only on the view model and start
 * empty or zero; the first four belong to IHasEmployeeDisplayInfo and can be filled by
 * MergeEmployeeDisplayInfo.
 */
using System;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    public class VacationViewModel : IHasEmployeeDisplayInfo
    {
        /// <summary>
        /// Starts as a new DTO so the wrapped properties do not meet null on a fresh instance;
        /// ViewModelFactory.CreateMany overwrites it with each source row.
        /// </summary>
        public VacationDto Vacation { get; set; } = new VacationDto();

        public Guid IdVacations
        {
            get { return Vacation.IdVacations; }
            set { Vacation.IdVacations = value; }
        }

        public Guid IdEmployee
        {
            // Maps onto the DTO's IdEmployees, the key MergeEmployeeDisplayInfo matches on.
            get { return Vacation.IdEmployees; }
            set { Vacation.IdEmployees = value; }
        }

        public DateTime StartDate
        {
            get { return Vacation.StartDate; }
            set { Vacation.StartDate = value; }
        }

        public DateTime EndDate
        {
            get { return Vacation.EndDate; }
            set { Vacation.EndDate = value; }
        }

        public float NumberDays
        {
            get { return Vacation.NumberDays; }
            set { Vacation.NumberDays = value; }
        }

        public Guid TypeVacation
        {
            get { return Vacation.TypeVacation; }
            set { Vacation.TypeVacation = value; }
        }

        public string Observations
        {
            get { return Vacation.Observations; }
            set { Vacation.Observations = value; }
        }

        public DateTime DateOfProccess
        {
            get { return Vacation.DateOfProccess; }
            set { Vacation.DateOfProccess = value; }
        }

        public bool Approved
        {
            get { return Vacation.Approved; }
            set { Vacation.Approved = value; }
        }

        public bool ApprovedBySuperior
        {
            get { return Vacation.ApprovedBySuperior; }
            set { Vacation.ApprovedBySuperior = value; }
        }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public int Number { get; set; }

        public string DepartmentName { get; set; } = string.Empty;

        public string WhoApproved { get; set; } = string.Empty;
    }
}
