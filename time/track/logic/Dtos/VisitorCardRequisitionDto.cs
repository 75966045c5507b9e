/*
 * A VisitorCardRequisitions row with a card number as text, an optional ReturnDate and the
 * created, updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("VisitorCardRequisitions")]
    public class VisitorCardRequisitionDto
    {
        [Key]
        public Guid IdVisitorCardRequisition { get; set; }
        public string CardNumber { get; set; }
        /// <summary>
        /// ReturnDate stays null until it is set, unlike the non-nullable ReturnDate on VisitorDto.
        /// </summary>
        public DateTime? ReturnDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
