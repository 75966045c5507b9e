/*
 * Maps the Profile table: a coded, named profile with a description, an enabled flag and a flag
 * for availability to all departments.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Profile")]
    public class ProfileDto
    {
        [Key]
        public Guid IdProfile { get; set; }
        public bool AvailableToAllDepartments { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// IsNew is NotMapped, so it is an in-memory flag that is never stored in the Profile table
        /// and starts false on each new object.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public string Name { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
