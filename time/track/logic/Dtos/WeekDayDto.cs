/*
 * Supplies weekday names from Resx in Sunday-first order with ids 1 to 7, and can add a Holiday
 * entry with id 8. They come either as lists or as one string joined with "; ". Both list methods
 * build on GetData, but the two string methods write out the names again. A change to the order or
 * names must therefore be made in GetData and in both string methods.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using time.track.resources.Resources.Localization;

namespace time.track.logic.Dtos
{
    public partial class WeekDayDto
    {
        /// <summary>
        /// Id equals DayOfWeek plus one, so Sunday is 1 and Saturday is 7. Converting from
        /// DayOfWeek, where Sunday is 0, needs +1.
        /// </summary>
        [Key]
        public int Id { get; set; } = 1;
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Creates a new list on every call, so callers can change their copy freely.
        /// </summary>
        public static List<WeekDayDto> GetData()
        {
            List<WeekDayDto> data = new()
            {
                new WeekDayDto()
                {
                    Id = 1,
                    Name = Resx.Sunday
                },
                 new WeekDayDto()
                 {
                     Id = 2,
                     Name = Resx.Monday
                 },
                  new WeekDayDto()
                  {
                      Id = 3,
                      Name = Resx.Tuesday
                  },
                   new WeekDayDto()
                   {
                        Id = 4,
                        Name = Resx.Wednesday
                   },
                    new WeekDayDto()
                    {
                        Id = 5,
                        Name = Resx.Thursday
                    },
                     new WeekDayDto()
                     {
                         Id = 6,
                         Name = Resx.Friday
                     },
                      new WeekDayDto()
                      {
                          Id = 7,
                          Name = Resx.Saturday
                      }
            };

            return data;
        }

        /// <summary>
        /// Starts from a new GetData list, so adding Holiday never changes a list that another
        /// caller holds. Holiday takes id 8, right after Saturday.
        /// </summary>
        public static List<WeekDayDto> GetDataWithHoliday()
        {
            var result = GetData();
            result.Add(new WeekDayDto()
            {
                Id = 8,
                Name = Resx.Holiday
            });

            return result;
        }

        /// <summary>
        /// Joins the seven names with "; " between them and no separator after the last one, giving
        /// the shape Sunday; Monday; …; Saturday.
        /// </summary>
        public static string GetDataString()
        {
            return (Resx.Sunday + "; " +
                    Resx.Monday + "; " +
                    Resx.Tuesday + "; " +
                    Resx.Wednesday + "; " +
                    Resx.Thursday + "; " +
                    Resx.Friday + "; " +
                    Resx.Saturday);
        }

        /// <summary>
        /// Same as GetDataString with Holiday added last, which matches id 8 in GetDataWithHoliday.
        /// </summary>
        public static string GetDataStringWithHoliday()
        {
            return (Resx.Sunday + "; " +
                    Resx.Monday + "; " +
                    Resx.Tuesday + "; " +
                    Resx.Wednesday + "; " +
                    Resx.Thursday + "; " +
                    Resx.Friday + "; " +
                    Resx.Saturday + "; " +
                    Resx.Holiday);
        }
    }
}
