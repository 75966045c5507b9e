/*
 * Records an employee's exam date and expiration date under TableName("AptitudeExamsEmployees").
 * Both dates are non-nullable, so an unset one reads as DateTime.MinValue rather than null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AptitudeExamsEmployees")]
    public class AptitudeExamEmployeeDto
    {
        [Key]
        public Guid IdAptitudeExamsEmployees { get; set; }
        public Guid IdEmployees { get; set; }
        public DateTime ExameDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
