/*
 * Tracks the approval of an item referenced by IdGeneral: the level reached, the number of
 * approvals, and whether it is approved.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Approvals")]
    public class ApprovalDto
    {
        [Key]
        public Guid IdApprovals { get; set; }
        public bool Approved { get; set; }
        /// <summary>
        /// All approvers share this one string, so adding or checking an approver means editing the
        /// string rather than a list.
        /// </summary>
        public string IdEmployeesWhoApproved { get; set; }
        public Guid IdGeneral { get; set; }
        public int LevelOfApproval { get; set; }
        public int NumberOfApprovals { get; set; }
        public string TypeOfApproval { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
