/*
 * Maps the ReasonsContingent table, each row linking a reason (IdReasons) to a contingent
 * (IdContingent); duplicate pairs are not prevented by this class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ReasonsContingent")]
    public class ReasonContingentDto
    {
        [Key]
        public Guid IdReasonsContingent { get; set; }
        public Guid IdContingent { get; set; }
        public Guid IdReasons { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
