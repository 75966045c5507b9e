/*
 * A VacationsResume row holding one employee's vacation figures for a Year: float Total, Used and
 * Older, with approval and manual-classification flags, a code and notes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("VacationsResume")]
    public class VacationResumeDto
    {
        [Key]
        public Guid IdVacationsResume { get; set; }
        public string Code { get; set; }
        public Guid IdEmployee { get; set; }
        /// <summary>
        /// IsNew is not mapped to any column and only flags the object in memory.
        /// </summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public bool ManualyClassified { get; set; }
        public string Notes { get; set; }
        public float Older { get; set; }
        public bool OlderApproved { get; set; }
        public float Total { get; set; }
        public float Used { get; set; }
        public int Year { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
