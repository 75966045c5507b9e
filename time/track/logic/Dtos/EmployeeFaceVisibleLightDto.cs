/*
 * Pairs an employee with a FaceVisibleLight record through a link row with its own Guid key; each
 * new instance stamps CreatedAt with its local construction time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesFaceVisibleLight")]
    public class EmployeeFaceVisibleLightDto
    {
        [Key]
        public Guid IdEmployeesFaceVisibleLight { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdFaceVisibleLight { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
