/*
 * Defines a contingent by code, name and description, with a FixedValue amount. Its three int
 * codes, CalcValues, DaysOrHours and Period, take the values listed by the GetData methods of the
 * classes named after them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Contingent")]
    public class ContingentDto
    {
        [Key]
        public Guid IdContingent { get; set; }
        public int CalcValues { get; set; }
        public string Code { get; set; }
        public int DaysOrHours { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Stored as a double, so a fractional amount such as 1.5 fits.
        /// </summary>
        public double FixedValue { get; set; }
        public string Name { get; set; }
        public int Period { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
