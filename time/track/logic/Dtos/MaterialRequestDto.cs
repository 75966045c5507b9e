/*
 * A material request made by an employee: description, quantity, size, an optional option id and
 * an integer Status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace time.track.logic.Dtos
{
    [TableName("MaterialRequest")]
    public class MaterialRequestDto
    {
        /// <summary>
        /// Each new object gets a fresh Guid at construction, so it has a key before saving;
        /// loading or assigning a value overwrites it.
        /// </summary>
        [Key]
        public Guid IdMaterialRequest { get; set; } = Guid.NewGuid();
        public string Description { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid? IdMaterialRequestOptions { get; set; }
        [NotMapped]
        public bool IsNew { get; set; }
        /// <summary>
        /// Quantity and Size are strings, so nothing here forces a numeric quantity.
        /// </summary>
        public string Quantity { get; set; }
        public string Size { get; set; }
        public int Status { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
