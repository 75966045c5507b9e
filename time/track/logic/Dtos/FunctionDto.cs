/*
 * Maps one row of the Functions table, with a name, a description and timestamps. IsSelected is
 * marked NotMapped, so it is left out of column mapping and only carries selection state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("Functions")]   
    public class FunctionDto
    {
        [Key]
        public Guid IdFunctions{ get; set; }        
        public string Name { get; set; } 
        public string Description { get; set;}
        /// <summary>
        /// CreatedAt defaults to local time at construction, not UTC.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        [NotMapped]
        public bool IsSelected { get; set; }        
    }
}
