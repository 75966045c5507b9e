/*
 * A SportTeamClassesSportClasses row that ties one SportTeamClasses id to an optional Guid for
 * each weekday. It also holds the created, updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("SportTeamClassesSportClasses")]
    public class SportTeamClassSportClassDto
    {
        [Key]
        public Guid IdSportTeamClassesSportClasses { get; set; }
        /// <summary>
        /// Each weekday slot is nullable, so a day can be left without any id.
        /// </summary>
        public Guid? Fri { get; set; }
        public Guid IdSportTeamClasses { get; set; }
        public Guid? Mon { get; set; }
        public Guid? Sat { get; set; }
        public Guid? Sun { get; set; }
        public Guid? Thu { get; set; }
        public Guid? Tue { get; set; }
        public Guid? Wed { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
