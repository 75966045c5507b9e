/*
 * Links an employee (IdEmployees) to a superior (IdEmployeesSuperior), both employee ids, with an
 * integer Level and a free-text TypeOfLevel. Nothing here stops a row naming the same employee
 * twice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesSuperiors")]
    public class EmployeeSuperiorDto
    {
        [Key]
        public Guid IdEmployeesSuperiors { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesSuperior { get; set; }
        public int Level { get; set; }
        public string TypeOfLevel { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
