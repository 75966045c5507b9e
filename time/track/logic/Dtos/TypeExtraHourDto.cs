/*
 * A TypeExtraHours row with a code, a description, a decimal Factor, a StartTime to EndTime
 * window, NumberHours, an IsByPeriod flag and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TypeExtraHours")]
    public class TypeExtraHourDto
    {
        [Key]
        public Guid IdTypeExtraHours { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EndTime { get; set; }
        public decimal Factor { get; set; }
        /// <summary>
        /// IdTypeExtraHoursByCountry is nullable, so a type can exist without any country variant
        /// linked to it.
        /// </summary>
        public Guid? IdTypeExtraHoursByCountry { get; set; }
        public bool IsByPeriod { get; set; }
        public int NumberHours { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
