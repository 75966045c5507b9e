/*
 * A WarningsDocumentsEmployees row recording whether and when one employee downloaded and read one
 * warning document, plus timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("WarningsDocumentsEmployees")]
    public class WarningDocumentEmployeeDto
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// DateDownload and DateReaded are not nullable, so when unset they hold DateTime.MinValue.
        /// </summary>
        public DateTime DateDownload { get; set; }
        public DateTime DateReaded { get; set; }
        public bool Download { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdWarningsDocuments { get; set; }
        public bool Readed { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
