using System;
using System.Collections.Generic;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>The vacations of the period with approvedFilter as a number (1 = approved, 2 = not approved, else all) when the dates are given.</summary>
        public List<VacationDto> GetVacationListDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int approvedFilter) =>
            GetVacationListDto(idEmployeesList, (DateTime?)startDate, (DateTime?)endDate, approvedFilter);
    }
}
