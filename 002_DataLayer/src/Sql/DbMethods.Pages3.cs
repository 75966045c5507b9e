using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>
        /// Audit rows in the range with the user's employee name, usernameAD (nameUser), username and source (app);
        /// only those of the listed employees' users unless idEmployees ("'id1','id2'") is empty.
        /// </summary>
        public DataTable GetSystemAuditByDate(DateTime startDate, DateTime endDate, string idEmployees)
        {
            return repository.QueryDataTable(@"
                SET DATEFORMAT ymd;
                SELECT s.date, s.descriptionPT, s.descriptionEN, s.descriptionFR, s.descriptionES, s.source AS app,
                       e.name, u.usernameAD AS nameUser, u.username
                FROM SystemAudit s
                LEFT JOIN Users u ON u.idUsers = s.idUser
                LEFT JOIN Employees e ON e.idEmployees = u.idEmployees
                WHERE s.deletedAt IS NULL AND s.date BETWEEN @Start AND @End" +
                (string.IsNullOrEmpty(idEmployees) ? "" : " AND u.idEmployees IN @Ids") + @"
                ORDER BY s.date", new { Start = startDate, End = endDate, Ids = IdList(idEmployees) });
        }
    }
}
