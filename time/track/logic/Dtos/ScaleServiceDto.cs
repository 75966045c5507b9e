/*
 * Maps the ScalesServices table, keyed by Id_ScalesServices: a named scale with a description,
 * minimum and maximum employee counts and hours per working day. Nothing here checks MinEmpQuant
 * against MaxEmpQuant or that the hours are positive.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("ScalesServices")]
    public class ScaleServiceDto
    {
        [Key]
        public Guid Id_ScalesServices { get; set; }
        public string Description { get; set; }
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public string Name { get; set; }
        public int NumberOfHoursPerWorkingDay { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
