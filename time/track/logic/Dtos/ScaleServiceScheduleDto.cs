/*
 * Maps the ScalesServicesSchedules table, tying a schedule (IdSchedules) to the service scale
 * whose key is held in the other part of this partial class. Each row carries an employee count,
 * compensation hours and eight independent bools: Dom, Fer, Qua, Qui, Sab, Seg, Sex and Ter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ScalesServicesSchedules")]
    public partial class ScaleServiceScheduleDto
    {
        [Key]
        public Guid IdScalesServicesSchedules { get; set; }
        /// <summary>
        /// These bools are set one by one; nothing here requires any of them to be true.
        /// </summary>
        public bool Dom { get; set; }
        public bool Fer { get; set; }
        public Guid IdSchedules { get; set; }
        public int NumberOfEmpl { get; set; }
        public int NumberOfHoursCompensation { get; set; }
        public bool Qua { get; set; }
        public bool Qui { get; set; }
        public bool Sab { get; set; }
        public bool Seg { get; set; }
        public bool Sex { get; set; }
        public bool Ter { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
