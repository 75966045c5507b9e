/*
 * Puts a visitor into a group. The class name reads GroupVisitor, but its table and key use the
 * VisitorsGroups order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("VisitorsGroups")]
    public class GroupVisitorDto
    {
        [Key]
        public Guid IdVisitorsGroups { get; set; }
        public Guid IdGroups { get; set; }
        public Guid IdVisitors { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
