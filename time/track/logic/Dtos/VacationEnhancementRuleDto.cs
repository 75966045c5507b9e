/*
 * A VacationEnhancementRules row with an IsActive flag, a decimal MaxAbsences, an int
 * NumberDaysToAdd and timestamps; its key is named plainly Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("VacationEnhancementRules")]
    public class VacationEnhancementRuleDto
    {
        [Key]
        public Guid Id { get; set; }
        public bool IsActive { get; set; }
        public decimal MaxAbsences { get; set; }
        public int NumberDaysToAdd { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
