using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>
        /// Every plan (profile) the employee was given, for SAP's change of scale: rhEmployeeNumber, emplName, dataInit, dataEnd,
        /// profileCode, profileName, by start.
        /// </summary>
        public DataTable GetEmployeeAllProfilesSAP(string idEmployee)
        {
            return repository.QueryDataTable(@"
                SELECT e.rhEmployeeNumber, e.name AS emplName, ep.dataInit, ep.dataEnd, p.code AS profileCode, p.name AS profileName
                FROM EmployeeProfile ep
                INNER JOIN Employees e ON e.idEmployees = ep.idEmployee
                INNER JOIN Profile p ON p.idProfile = ep.idProfile
                WHERE ep.deletedAt IS NULL AND ep.idEmployee = @IdEmployee
                ORDER BY ep.dataInit", new { IdEmployee = Guid.Parse(idEmployee) });
        }
    }
}
