/*
 * A TrackingRequests row recording who made a request, for which employee, when and for what kind
 * of tracking. It also records the approve-or-reject and delete outcomes and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TrackingRequests")]
    public class TrackingRequestDto
    {
        [Key]
        public Guid IdTrackingRequests { get; set; }
        public DateTime DateRequest { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesWhoMadeTheRequest { get; set; }
        public Guid IdGeneral { get; set; }
        public string TypeOfTracking { get; set; }
        /// <summary>
        /// ApprovedRejected and Deleted are strings, not booleans, and the approving and deleting
        /// employee ids are strings too, unlike the Guid ids above.
        /// </summary>
        public string ApprovedRejected { get; set; }
        public DateTime? DateApprovedRejected { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string Deleted { get; set; }
        public string IdEmployeesApprovedRejected { get; set; }
        public string IdEmployeesDeleted { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
