/*
 * One mailbox entry per employee. Readed is an int rather than a bool, so values other than 0 and
 * 1 are accepted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("MailBox")]
    public class MailBoxDto
    {
        [Key]
        public Guid IdMailBox { get; set; }
        public int Readed { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
