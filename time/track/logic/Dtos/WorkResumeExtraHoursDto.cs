/*
 * A WorkResumeExtraHours row for one type of extra hours within one work resume. It holds the
 * extra time, a double Quantity, an approval flag and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("WorkResumeExtraHours")]
    public class WorkResumeExtraHoursDto
    {
        [Key]
        public Guid IdWorkResumeExtraHours { get; set; }
        public Guid IdWorkResume { get; set; }
        public Guid IdTypeExtraHours { get; set; }
        public DateTime ExtraHours { get; set; }
        public bool ExtraHoursApproved { get; set; }
        /// <summary>
        /// Quantity is a double, so fractions such as 1.5 fit exactly.
        /// </summary>
        public double Quantity { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
