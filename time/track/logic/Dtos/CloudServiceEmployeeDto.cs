/*
 * Links one employee to one cloud service through IdCloudService and IdEmployees. Nothing in this
 * class stops the same pair from being created twice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("CloudServiceEmployees")]
    public class CloudServiceEmployeeDto
    {
        [Key]
        public Guid IdCloudServiceEmployees { get; set; }
        public Guid IdCloudService { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
