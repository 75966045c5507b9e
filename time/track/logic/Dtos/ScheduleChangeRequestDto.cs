/*
 * Maps SchedulesChangesRequests rows naming two employees, IdEmployees1 and IdEmployees2, and a
 * date; nothing in this class stops both ids from being equal.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("SchedulesChangesRequests")]
    public class ScheduleChangeRequestDto
    {
        [Key]
        public Guid IdSchedulesChangesRequests { get; set; }
        public Guid IdEmployees1 { get; set; }
        public Guid IdEmployees2 { get; set; }
        public DateTime Date { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
