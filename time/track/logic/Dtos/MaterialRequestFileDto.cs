/*
 * Attaches one file, as raw bytes and a name, to a material request through IdMaterialRequest.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("MaterialRequestFiles")]
    public class MaterialRequestFileDto
    {
        [Key]
        public Guid IdMaterialRequestFiles { get; set; } = Guid.NewGuid();
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
        public Guid IdMaterialRequest { get; set; }
        [NotMapped]
        public bool IsNew { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
