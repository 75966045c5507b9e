/*
 * Names a contract type under TableName("Contract"), keyed by IdContract. The creation time is set
 * at construction and the update and delete times start null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Contract")]
    public class ContractDto
    {
        [Key]
        public Guid IdContract { get; set; }
        public string Name { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
