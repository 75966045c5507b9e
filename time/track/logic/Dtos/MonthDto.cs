/*
 * Supplies the twelve months as key and name pairs for selection lists, with names read from the
 * Resx localization resources.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using time.track.resources.Resources.Localization;

namespace time.track.logic.Dtos
{
    public class MonthDto
    {
        /// <summary>
        /// Month runs from 1 to 12, as DateTime.Month does, so it can go straight into a DateTime
        /// constructor. The default of 1 is January.
        /// </summary>
        [Key]
        public int Month { get; set; } = 1;
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Builds a new list on every call, so a caller can change its copy without affecting other
        /// callers. The names are read from Resx each time the method runs, not once. The months
        /// are in calendar order, so the entry at index i holds month i + 1; for example, index 0
        /// is January and index 11 is December.
        /// </summary>
        public static List<MonthDto> GetData()
        {
            List<MonthDto> data = new()
            {
                new MonthDto()
                {
                    Month = 1,
                    Name = Resx.January
                },
                 new MonthDto()
                 {
                     Month = 2,
                     Name = Resx.February
                 },
                  new MonthDto()
                  {
                      Month = 3,
                      Name = Resx.March
                  },
                   new MonthDto()
                   {
                        Month = 4,
                        Name = Resx.April
                   },
                    new MonthDto()
                    {
                        Month = 5,
                        Name = Resx.May
                    },
                     new MonthDto()
                     {
                         Month = 6,
                         Name = Resx.June
                     },
                      new MonthDto()
                      {
                          Month = 7,
                          Name = Resx.July
                      },
                       new MonthDto()
                       {
                           Month = 8,
                           Name = Resx.August
                       },
                        new MonthDto()
                        {
                            Month = 9,
                            Name = Resx.September
                        },
                         new MonthDto()
                         {
                             Month = 10,
                             Name = Resx.October
                         },
                          new MonthDto()
                          {
                              Month = 11,
                              Name = Resx.November
                          },
                           new MonthDto()
                           {
                               Month = 12,
                               Name = Resx.December
                           }
            };

            return data;
        }
    }
}
