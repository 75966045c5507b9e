/*
 * Sets a number of minutes per reason. Its key is named plain Id, not after the table as in the
 * sibling classes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("HoursPackageReasonConfiguration")]
    public class HourPackageReasonConfigurationDto
    {
        [Key]
        public Guid Id { get; set; }
        public Guid IdReasons { get; set; }
        public int NumberMinutes { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
