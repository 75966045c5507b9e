/*
 * Maps a named row of the Skills table, keyed by IdSkills.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Skills")]
    public class SkillDto
    {
        [Key]
        public Guid IdSkills { get; set; }
        /// <summary>
        /// IdSkill is a read-only alias that always returns IdSkills.
        /// </summary>
        public Guid IdSkill => IdSkills;
        public string Name { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
