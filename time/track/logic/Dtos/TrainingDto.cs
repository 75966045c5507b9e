/*
 * A Training row describing one training of the employee IdEmployee, with its date, hours, several
 * text fields, two boolean flags and the usual timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Training")]
    public class TrainingDto
    {
        [Key]
        public Guid IdTraining { get; set; }
        public string Area { get; set; }
        /// <summary>
        /// Certified and ValueTraining are strings, so whatever they carry is stored as text.
        /// </summary>
        public string Certified { get; set; }
        public DateTime DateTraining { get; set; }
        public string Description { get; set; }
        public bool Efficiency { get; set; }
        public string Entity { get; set; }
        public string EntityName { get; set; }
        public Guid IdEmployee { get; set; }
        public string Initiative { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// NumberOfHours is a whole number, so a course of 1.5 hours cannot be stored exactly.
        /// </summary>
        public int NumberOfHours { get; set; }
        public bool Presence { get; set; }
        /// <summary>
        /// Schedule here is free text, not a Guid link to a schedule.
        /// </summary>
        public string Schedule { get; set; }
        public string Theme { get; set; }
        public string ValueTraining { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
