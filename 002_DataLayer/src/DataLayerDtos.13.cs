using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>The vacations of the period with approvedFilter as a number (1 = approved, 2 = not approved, else all) when the dates are given.</summary>
        public List<VacationDto> GetVacationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int approvedFilter) =>
            GetVacationListDto(idEmployeesList, (DateTime?)startDate, (DateTime?)endDate, approvedFilter);

        /// <summary>The employees' package hours of the period not approved yet.</summary>
        public List<HourPackageResumeDto> GetHourPackageResumeListDtoNotApproved(List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<HourPackageResumeDto>("SELECT * FROM HoursPackageResume WHERE deletedAt IS NULL AND idEmployee IN @Ids AND Approved = 0 AND Date BETWEEN @Start AND @End ORDER BY Date",
                new { Ids = idEmployees, Start = startDate, End = endDate }).ToList();

        public bool DeleteAbsencesJustificationDto(Guid idAbsencesJustification) => GenericRepository.Delete<AbsencesJustificationDto>(idAbsencesJustification);
    }
}
