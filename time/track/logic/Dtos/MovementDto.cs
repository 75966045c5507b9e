/*
 * Maps one row of the table named Moviments: a recorded movement of an employee, with approval
 * flags, date parts, device and zone references, location, justification text and export markers.
 * The key is IdMoviments. MovementSource is excluded from mapping by NotMapped, so it lives only
 * on the object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using time.track.utils.Enums;

namespace time.track.logic.Dtos
{
    [TableName("Moviments")]
    public class MovementDto
    {
        [Key]
        public Guid IdMoviments { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public int AprovmentLevel { get; set; }
        public int AutomaticInOut { get; set; }
        /// <summary>
        /// Date, EffectiveWorkDay, Day, Month and Year are each set on their own; nothing in this
        /// class derives the parts from Date.
        /// </summary>
        public DateTime Date { get; set; }
        public DateTime EffectiveWorkDay { get; set; }
        public int Day { get; set; }
        public string DescriptionA { get; set; }
        public string DescriptionB { get; set; }
        public string DescriptionC { get; set; }
        public string DescriptionD { get; set; }
        public string DescriptionE { get; set; }
        public Guid Device { get; set; }
        public int DoorID { get; set; }
        public bool DriveMovement { get; set; }
        public int EventType { get; set; }
        public bool Exported { get; set; }
        public Guid IdDoor { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdMovimentsDirection { get; set; }
        public Guid IdTaskManagement { get; set; }
        public Guid IdUser { get; set; }
        /// <summary>
        /// IdUserJust and IdZones are nullable, while the other Guid references hold Guid.Empty
        /// when never set.
        /// </summary>
        public Guid? IdUserJust { get; set; }
        public Guid? IdZones { get; set; }
        public bool IgnoreToBreakTime { get; set; }
        public bool Ignored { get; set; }
        public string InfoString { get; set; }
        public int InsertType { get; set; }
        public bool IsAccessMoviment { get; set; }
        public bool IsTimeMoviment { get; set; }
        /// <summary>
        /// Justification starts as an empty string rather than null, unlike JustificationObs and
        /// the description fields.
        /// </summary>
        public string Justification { get; set; } = string.Empty;
        public string JustificationObs { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a movement can carry no position.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public bool ManualyClassified { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// NotMapped keeps MovementSource out of the table mapping, so it is not stored with the
        /// row.
        /// </summary>
        [NotMapped]
        public MovementSource MovementSource { get; set; }
        public Guid MovimentType { get; set; }
        public string Photo { get; set; }
        public bool SentToEticadata { get; set; }
        public string StreetName { get; set; }
        public string WorkCode { get; set; }
        public int Year { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
