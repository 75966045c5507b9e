/*
 * A Visitors row with a name, a number, an active flag, a return date, an optional link to a card
 * requisition and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Visitors")]
    public class VisitorDto
    {
        [Key]
        public Guid IdVisitors { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// IdVisitorCardRequisition is nullable, so a visitor can be stored with no card
        /// requisition.
        /// </summary>
        public Guid? IdVisitorCardRequisition { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public DateTime ReturnDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
