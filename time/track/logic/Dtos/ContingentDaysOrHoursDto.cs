/*
 * Lists the two options for the int field DaysOrHours, which ContingentDto also has: 0 is named
 * Resx.Days and 1 is named Resx.Hours.
 */
using System.Collections.Generic;
using time.track.resources.Resources.Localization;

namespace time.track.logic.Dtos
{
    public class ContingentDaysOrHoursDto
    {
        public int DaysOrHours { get; set; }
        public string Name { get; set; }
        public static List<ContingentDaysOrHoursDto> GetData()
        {
            // Each call builds a new list and reads both names from Resx again, so a caller may
            // change the list it gets without affecting later calls.
            return new List<ContingentDaysOrHoursDto>
            {
                new ContingentDaysOrHoursDto { DaysOrHours = 0, Name = Resx.Days },
                new ContingentDaysOrHoursDto { DaysOrHours = 1, Name = Resx.Hours }
            };
        }
    }
}
