/*
 * Joins an employee to a Face row by holding both Guids beside its own key; CreatedAt takes the
 * local time when the object is built.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesFace")]
    public class EmployeeFaceDto
    {
        [Key]
        public Guid IdEmployeesFace { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFace { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
