/*
 * Describes a department with code, name, description and a Css string, and links it to a parent
 * through IdFather. IdFather is a non-nullable Guid, so it reads Guid.Empty until set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Department")]
    public class DepartmentDto
    {
        [Key]
        public Guid IdDepartment { get; set; }
        public string Code { get; set; }
        public string Css { get; set; }
        public string Description { get; set; }
        public Guid IdFather { get; set; }
        public string Name { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
