/*
 * A row made only of a Guid key and timestamps; employees are linked to it through
 * EmployeeFaceDto.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Face")]
    public class FaceDto
    {
        [Key]
        public Guid IdFace { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
