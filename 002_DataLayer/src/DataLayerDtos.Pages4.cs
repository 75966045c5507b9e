using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public bool UpdateHourPackageResumeDto(HourPackageResumeDto dto) => GenericRepository.Update(dto);
        public bool UpdateVacationDto(VacationDto dto) => GenericRepository.Update(dto);
        public bool UpdateAbsenceDto(AbsenceDto dto) => GenericRepository.Update(dto);
        public bool DeleteAbsenceDto(Guid idAbsences) => GenericRepository.Delete<AbsenceDto>(idAbsences);

        /// <summary>The employees' absences in the given state, whatever their dates.</summary>
        public List<AbsenceWithReasonDto> GetAbsencesWithReasonListDto(List<Guid> idEmployeesList, AbsenceStatus status) =>
            GetAbsencesWithReasonListDto(idEmployeesList, new DateTime(1900, 1, 1), new DateTime(9999, 12, 31), approvedFilter: 2);
        public bool DeleteVacationDto(Guid idVacations) => GenericRepository.Delete<VacationDto>(idVacations);

        /// <summary>A day is locked once the employee's work resume of that day is closed.</summary>
        public bool CheckIfDayIsLocked(Guid idEmployee, DateTime date) =>
            GetWorkResumeListDto(new List<Guid> { idEmployee }, date.Date, date.Date.AddDays(1).AddSeconds(-1)).Any(x => x.Closed);

        /// <summary>A day is locked to the employee himself once his work resume of that day is closed to employees.</summary>
        public bool CheckIfDayIsLockedToEmployees(Guid idEmployee, DateTime date) =>
            GetWorkResumeListDto(new List<Guid> { idEmployee }, date.Date, date.Date.AddDays(1).AddSeconds(-1)).Any(x => x.ClosedToEmployees);

        public List<VacationResumeDto> GetVacationResumeListDtoByEmployeeAndYear(List<Guid> idEmployees, int year) =>
            GenericRepository.QueryCustom<VacationResumeDto>($"SELECT * FROM {Table<VacationResumeDto>()} WHERE deletedAt IS NULL AND IdEmployee IN @Ids AND Year = @Year",
                new { Ids = idEmployees, Year = year }).ToList();

        /// <summary>The package resumes not approved yet; the deleted ones too when asked.</summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToApproveByEmployees(List<Guid> idEmployees, bool showDeleted) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE idEmployee IN @Ids AND Approved = 0" +
                (showDeleted ? "" : " AND deletedAt IS NULL") + " ORDER BY Date", new { Ids = idEmployees }).ToList();

        /// <summary>The package resumes the employees have neither justified nor had rejected (locked).</summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoToJustificationByEmployee(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee IN @Ids AND JustificationByEmployee = 0 AND Locked = 0 ORDER BY Date",
                new { Ids = idEmployees }).ToList();

        /// <summary>The employee's messages, the read ones too when asked.</summary>
        public List<MailBoxDto> GetMailBoxListDtoByEmployee(Guid idEmployee, bool showReaded) =>
            GenericRepository.QueryCustom<MailBoxDto>("SELECT * FROM MailBox WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee" +
                (showReaded ? "" : " AND (Readed IS NULL OR Readed <> 1)") + " ORDER BY CreatedAt DESC", new { IdEmployee = idEmployee }).ToList();
    }
}
