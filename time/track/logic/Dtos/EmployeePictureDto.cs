/*
 * Holds an employee's image as raw bytes plus a file name. The employee link here is named
 * IdEmployee, singular, unlike the IdEmployees used by most sibling link rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesPicture")]
    public class EmployeePictureDto
    {
        [Key]
        public Guid IdEmployeesPictures { get; set; }
        public Guid IdEmployee { get; set; }
        public byte[] ImageBytes { get; set; }
        public string ImageName { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
