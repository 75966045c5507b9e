/*
 * Maps the SportClasses table: a coded, named class tied to an access zone, with a description,
 * enable flag, a user limit in MaxUsers and a Start to Stop period.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("SportClasses")]
    public class SportClassDto
    {
        [Key]
        public Guid IdSportClasses { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// DaysWeek is a free string; its format is not parsed or checked here.
        /// </summary>
        public string DaysWeek { get; set; }
        public string Description { get; set; }
        public bool Enable { get; set; }
        public Guid IdAccessZones { get; set; }
        /// <summary>
        /// IdEmployees is nullable, so a class may have no employee set, while IdAccessZones holds
        /// Guid.Empty when unset.
        /// </summary>
        public Guid? IdEmployees { get; set; }
        public int MaxUsers { get; set; }
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
