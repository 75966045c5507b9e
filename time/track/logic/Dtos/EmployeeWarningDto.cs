/*
 * Records that an employee received a warning and whether it was read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeeWarnings")]
    public class EmployeeWarningDto
    {
        [Key]
        public Guid IdEmployeeWarnings { get; set; }
        /// <summary>
        /// Non-nullable, so an unread warning still holds a date, DateTime.MinValue unless set.
        /// Check Readed rather than this value.
        /// </summary>
        public DateTime DateReaded { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdWarnings { get; set; }
        public bool Readed { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
