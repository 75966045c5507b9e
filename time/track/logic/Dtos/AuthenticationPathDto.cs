/*
 * Holds only a key and audit timestamps under TableName("AuthenticationPaths").
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AuthenticationPaths")]
    public class AuthenticationPathDto
    {
        [Key]
        public Guid IdAuthenticationPaths { get; set; }
        /// <summary>
        /// This is a getter-only alias that returns IdAuthenticationPaths, so setting the key
        /// changes it too.
        /// </summary>
        public Guid IdAuthenticationPath => IdAuthenticationPaths;
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
