/*
 * Carries the visitor, card requisition and card number for one card return.
 */
using System;

namespace time.track.logic.Dtos
{
    public class ReturnCardDto
    {
        public Guid IdVisitor { get; set; }
        public Guid IdVisitorCardRequisition { get; set; }
        public int Number { get; set; }
    }
}
