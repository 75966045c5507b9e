/*
 * Records a decimal Quantity of extra hours an employee worked between StartDate and EndDate, of
 * one extra-hour type and tied to a work resume. Unlike most tables here, it has no UpdatedAt.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ExtraHours")]
    public class ExtraHourDto
    {
        [Key]
        public Guid IdExtraHours { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        public Guid IdWorkResume { get; set; }
        public decimal Quantity { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? DeletedAt { get; set; }
    }
}
