/*
 * Holds one employee's scheduling limits over a date range: allowed days, the most days off in a
 * row, and the least and most work days in a row. It carries TableName("AiEmployeeParameters") and
 * uses IdAiEmployeeParameters as its DataAnnotations [Key].
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AiEmployeeParameters")]
    public class AiEmployeeParameterDto
    {
        [Key]
        public Guid IdAiEmployeeParameters { get; set; }
        public string AllowedDays { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public int MaxConsecutiveOffDays { get; set; }
        public int MaxConsecutiveWorkDays { get; set; }
        public int MinConsecutiveWorkDays { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Filled from the local clock when an instance is constructed. UpdatedAt and DeletedAt
        /// start null.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
