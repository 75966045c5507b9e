/*
 * A message written by an employee on a material request, linked through IdMaterialRequest and
 * IdEmployees.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("MaterialRequestMessages")]
    public class MaterialRequestMessageDto
    {
        [Key]
        public Guid IdMaterialRequestMessages { get; set; } = Guid.NewGuid();
        public Guid IdEmployees { get; set; }
        public Guid IdMaterialRequest { get; set; }
        [NotMapped]
        public bool IsNew { get; set; }
        public string Message { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
