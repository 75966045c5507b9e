/*
 * Links one employee to one document type through a row with its own Guid key, the two ids and
 * nullable created, updated and deleted timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesDocumentTypes")]
    public class EmployeeDocumentTypeDto
    {
        [Key]
        public Guid IdEmployeesDocumentTypes { get; set; }
        public Guid IdDocumentsType { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
