/*
 * Maps the ProfileDepartments table, each row linking one profile to one department by their Guid
 * keys; nothing in this class prevents the same pair appearing twice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ProfileDepartments")]
    public class ProfileDepartmentDto
    {
        [Key]
        public Guid IdProfileDepartments { get; set; }
        public Guid IdDepartment { get; set; }
        public Guid IdProfile { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
