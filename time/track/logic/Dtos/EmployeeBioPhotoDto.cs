/*
 * Links an employee to a BioPhotoDto row through IdEmployees and IdBioPhoto under
 * TableName("EmployeesBioPhoto"), with its own IdEmployeesBioPhoto as the [Key].
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesBioPhoto")]
    public class EmployeeBioPhotoDto
    {
        [Key]
        public Guid IdEmployeesBioPhoto { get; set; }
        public Guid IdBioPhoto { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
