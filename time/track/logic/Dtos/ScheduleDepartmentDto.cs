/*
 * Maps the SchedulesDepartments table, each row linking one schedule to one department by Guid
 * keys; duplicate pairs are not prevented here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("SchedulesDepartments")]
    public class ScheduleDepartmentDto
    {
        [Key]
        public Guid IdSchedulesDepartments { get; set; }
        public Guid IdDepartment { get; set; }
        public Guid IdSchedules { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
