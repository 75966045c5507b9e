/*
 * A Warnings row with a title, a description and a publish date tied to an employee id, plus the
 * created, updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Warnings")]
    public class WarningDto
    {
        [Key]
        public Guid IdWarnings { get; set; }
        public string Description { get; set; }
        public DateTime PublishDate { get; set; }
        public string Title { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
