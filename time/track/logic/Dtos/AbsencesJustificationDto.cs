/*
 * One row of AbsencesJustification: a file, given by name and content, attached to one absence of
 * one employee.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AbsencesJustification")]
    public class AbsencesJustificationDto
    {
        [Key]
        public Guid IdAbsencesJustification { get; set; }
        public Guid IdAbsences { get; set; }
        public Guid IdEmployees { get; set; }
        public bool IsNew { get; set; }
        /// <summary>
        /// The whole file content is held in memory as raw bytes.
        /// </summary>
        public byte[] JustificationBytes { get; set; }
        public string JustificationName { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
