/*
 * One row of Accounts mapping a client id to its connection string, with a deletion time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Accounts")]
    public class AccountDto
    {
        [Key]
        public Guid IdAccounts { get; set; }
        public string ClientId { get; set; }
        public string ConnectionString { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
