/*
 * Offers the two Period options of a contingent: 0 named Resx.Month and 1 named Resx.Year.
 */
using System.Collections.Generic;
using time.track.resources.Resources.Localization;

namespace time.track.logic.Dtos
{
    public class ContingentPeriodDto
    {
        public int Period { get; set; }
        public string Name { get; set; }
        public static List<ContingentPeriodDto> GetData()
        {
            // A new list is built per call. A stored Period other than 0 or 1 has no entry here.
            return new List<ContingentPeriodDto>
            {
                new ContingentPeriodDto { Period = 0, Name = Resx.Month },
                new ContingentPeriodDto { Period = 1, Name = Resx.Year }
            };
        }
    }
}
