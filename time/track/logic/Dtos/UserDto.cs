/*
 * The Users row holds a Guid key, a username, an email, a password, the linked employee id,
 * approval and password-change flags, and timestamps. The sector flags are declared in the other
 * part of this partial class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Users")]
    public partial class UserDto
    {
        [Key]
        public Guid IdUsers { get; set; }
        public bool ChangePasswordNextLogin { get; set; }
        public string Email { get; set; }
        public Guid IdEmployees { get; set; }
        public string Password { get; set; }
        public string Username { get; set; }
        public bool AutomaticApproval { get; set; }
        public bool AdminApprovalBool { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
