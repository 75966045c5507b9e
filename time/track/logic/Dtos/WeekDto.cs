/*
 * Splits a month into Monday-to-Sunday weeks for selection, numbered from 1. Each week is labelled
 * with its first and last day numbers and pt-PT month names. The first week can start in the
 * previous month and the last can end in the next, so neighbouring months can share a week.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace time.track.logic.Dtos
{
    public class WeekDto
    {
        [Key]
        public int Id { get; set; } = 1;
        public string Name { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public static List<WeekDto> GetData(int year, int month)
        {
            // Month names always use the pt-PT culture, whatever the current culture is.
            var culture = new CultureInfo("pt-PT"); 

            var firstDayOfMonth = new DateTime(year, month, 1);
            var lastDayOfMonth = new DateTime(year, month, DateTime.DaysInMonth(year, month));

            var startDayOfWeek = (int)firstDayOfMonth.DayOfWeek;
            // Converts DayOfWeek, where Sunday is 0, into days since Monday: Sunday gives 6,
            // Monday 0 and Wednesday 2. For example, if the 1st is a Wednesday, the first week
            // starts two days earlier, on Monday.
            var adjustedStart = (startDayOfWeek == 0 ? 6 : startDayOfWeek - 1); // Ajusta para começar na segunda-feira

            var currentDate = firstDayOfMonth.AddDays(-adjustedStart);
            List<WeekDto> weeks = new();
            var weekNumber = 1;

            // Keeps looping while a week's Monday is on or before the month's last day. A 28-day
            // month starting on Monday gives 4 weeks, and a 31-day month starting on Sunday spans
            // 37 days and gives 6.
            while (currentDate <= lastDayOfMonth)
            {
                // EndDate is Sunday at 00:00, because the dates carry no time part. A time later
                // on that Sunday fails an <= EndDate check.
                var weekEndDate = currentDate.AddDays(6);

                var startMonthName = GetMonthName(currentDate, culture);
                var endMonthName = GetMonthName(weekEndDate, culture);

                var weekName = $"{currentDate.Day} {startMonthName} a {weekEndDate.Day} {endMonthName}";
                weeks.Add(new WeekDto
                {
                    Id = weekNumber,
                    Name = weekName,
                    StartDate = currentDate,
                    EndDate = weekEndDate
                });

                currentDate = currentDate.AddDays(7);
                weekNumber++;
            }
            return weeks;
        }
        private static string GetMonthName(DateTime date, CultureInfo culture)
        {
            var monthName = date.ToString("MMMM", culture);
            // Capitalizes only the first letter, so a lowercase month name starts with a capital.
            // An empty name is returned unchanged.
            return string.IsNullOrEmpty(monthName) ? monthName : char.ToUpper(monthName[0], culture) + monthName.Substring(1);
        }
    }
}
