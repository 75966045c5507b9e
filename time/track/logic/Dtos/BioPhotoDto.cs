/*
 * Holds only the IdBioPhoto [Key] and audit timestamps under TableName("BioPhoto").
 * EmployeeBioPhotoDto links it to an employee through IdBioPhoto.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("BioPhoto")]
    public class BioPhotoDto
    {
        [Key]
        public Guid IdBioPhoto { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
