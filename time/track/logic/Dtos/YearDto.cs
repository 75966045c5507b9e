/*
 * Lists years for selection, one entry per year, with the number as its display text.
 */
using System.Collections.Generic;

namespace time.track.logic.Dtos
{
    public class YearDto
    {
        public int Year { get; set; }
        public string DisplayName { get; set; } = string.Empty;

        /// <summary>
        /// Both bounds are inclusive, so the defaults give 41 years. If startYear is greater than
        /// endYear, the list is empty.
        /// </summary>
        public static List<YearDto> GetData(int startYear = 2010, int endYear = 2050)
        {
            List<YearDto> years = new();
            for (int i = startYear; i <= endYear; i++)
            {
                years.Add(new YearDto { Year = i, DisplayName = i.ToString() });
            }
            return years;
        }
    }
}
