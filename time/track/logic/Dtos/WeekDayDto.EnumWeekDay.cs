
namespace time.track.logic.Dtos
{
    public partial class WeekDayDto
    {
        /// <summary>The ids of GetDataWithHoliday: Sunday 1 to Saturday 7, and Holiday 8.</summary>
        public enum enumWeekDay
        {
            Sun = 1,
            Mon = 2,
            Tue = 3,
            Wed = 4,
            Thu = 5,
            Fri = 6,
            Sat = 7,
            Holiday = 8
        }
    }
}
