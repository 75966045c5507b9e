using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The user's row (table Users), none when the id is not a user's.</summary>
        public DataTable GetUserData(string idUsers) =>
            repository.QueryDataTable("SELECT * FROM Users WHERE deletedAt IS NULL AND idUsers = @IdUsers",
                new { IdUsers = Guid.TryParse(idUsers, out Guid id) ? id : Guid.Empty });
    }
}
