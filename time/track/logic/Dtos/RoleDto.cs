/*
 * Maps the Roles table: a named role with a description, a System flag, and both an int OnlyIsData
 * and a separate bool OnlyIsDataBool that nothing here keeps in step.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Roles")]
    public class RoleDto
    {
        [Key]
        public Guid IdRoles { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public int OnlyIsData { get; set; }
        public bool OnlyIsDataBool { get; set; }
        public bool System { get; set; }
        /// <summary>
        /// IsAdmin compares IdRoles with Oids.idRolesAdmin on each read, and NotMapped keeps it out
        /// of the Roles table.
        /// </summary>
        [NotMapped]
        public bool IsAdmin => IdRoles == Oids.idRolesAdmin;
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
