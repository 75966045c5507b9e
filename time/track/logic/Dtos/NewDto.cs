/*
 * Maps the News table: a named item with a description, a Start to Stop period, and both an
 * IdNewsType reference and a separate NewTypeName string. Nothing here checks that Stop follows
 * Start or keeps NewTypeName in step with IdNewsType.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("News")]
    public class NewDto
    {
        [Key]
        public Guid IdNews { get; set; }
        public string Description { get; set; }
        public Guid IdNewsType { get; set; }
        public string Name { get; set; }
        public string NewTypeName { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
