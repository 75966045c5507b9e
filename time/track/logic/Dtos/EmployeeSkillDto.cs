/*
 * Records that an employee has a skill until DateEnd. There is no start date, and DateEnd, being
 * non-nullable, holds DateTime.MinValue when left unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesSkills")]
    public class EmployeeSkillDto
    {
        [Key]
        public Guid IdEmployeesSkills { get; set; }
        public DateTime DateEnd { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdSkill { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
