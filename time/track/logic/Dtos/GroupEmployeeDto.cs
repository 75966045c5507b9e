/*
 * Puts one employee into one group: the row holds both Guids under its own key, with nullable
 * created, updated and deleted timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("GroupsEmployees")]
    public class GroupEmployeeDto
    {
        [Key]
        public Guid IdGroupsEmployees { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdGroups { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
