/*
 * Assigns an employee to a scale service for a StartDate to EndDate period, under its own Guid
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesScaleServices")]
    public class EmployeeScaleServiceDto
    {
        [Key]
        public Guid IdEmployeesScaleServices { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// Spelled with an underscore, Id_ScalesServices, unlike the other id properties here.
        /// </summary>
        public Guid Id_ScalesServices { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
