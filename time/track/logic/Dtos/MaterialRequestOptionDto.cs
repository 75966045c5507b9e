/*
 * Maps one row of the MaterialRequestOptions table, named by the TableName attribute and keyed by
 * IdMaterialRequestOptions, with an enable flag, a name and nullable timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("MaterialRequestOptions")]
    public class MaterialRequestOptionDto
    {
        [Key]
        public Guid IdMaterialRequestOptions { get; set; }
        /// <summary>
        /// Id is a read-only alias that always returns IdMaterialRequestOptions.
        /// </summary>
        public Guid Id => IdMaterialRequestOptions;
        public bool Enable { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// CreatedAt defaults to the local time at which the object is constructed, not the time it
        /// is stored.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
