/*
 * A UsersPasswordRequestChange row for one password change request of the user IdUsers, with a
 * PasswordChanged flag and the created, updated and deleted times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersPasswordRequestChange")]
    public class UserPasswordRequestChangeDto
    {
        [Key]
        public Guid IdUsersPasswordRequestChange { get; set; }
        public Guid IdUsers { get; set; }
        public bool PasswordChanged { get; set; }
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
