/*
 * A WarningsDocuments row holding a file's bytes and name attached to one warning. It also has
 * in-memory change flags and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("WarningsDocuments")]
    public class WarningDocumentDto
    {
        /// <summary>
        /// Unlike most rows here, the key starts as a fresh Guid, so each new object already has
        /// its own id.
        /// </summary>
        [Key]
        public Guid IdWarningsDocuments { get; set; } = Guid.NewGuid();
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public Guid IdWarnings { get; set; }
        /// <summary>
        /// IsDeleted, IsEdited and IsNew are not mapped, so they track changes in memory only.
        /// </summary>
        [NotMapped]
        public bool IsDeleted { get; set; }
        [NotMapped]
        public bool IsEdited { get; set; }
        [NotMapped]
        public bool IsNew { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
