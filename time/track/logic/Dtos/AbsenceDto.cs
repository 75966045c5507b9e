/*
 * One row of the Absences table: an employee's absence over a period, with its reason, approval
 * flags and a length in hours and minutes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Absences")]
    public class AbsenceDto
    {
        [Key]
        public Guid IdAbsences { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public string Comments { get; set; }
        public DateTime DateOfProccess { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Hours and Minutes together give the absence length; the hour package counts it as Hours
        /// * 60 + Minutes minutes.
        /// </summary>
        public int Hours { get; set; }
        public Guid IdEmployees { get; set; }
        public bool IsNew { get; set; }
        public string Justify { get; set; }
        public int Minutes { get; set; }
        /// <summary>
        /// Id of the reason row, exposed as IdReasons by AbsenceWithReasonDto.
        /// </summary>
        public Guid Reason { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
