using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        private static Guid IdOf(string id) => Guid.TryParse(id, out Guid guid) ? guid : Guid.Empty;

        /// <summary>The absence (its id) with its employee (idEmployee), period, reason, justification and comments.</summary>
        public DataTable GetAbsence(string idAbsence) =>
            repository.QueryDataTable(@"SELECT idAbsences, idEmployees AS idEmployee, startDate, endDate, reason, justify, comments, approved, approvedBySuperior
                FROM Absences WHERE deletedAt IS NULL AND idAbsences = @Id", new { Id = IdOf(idAbsence) });

        /// <summary>The employee's absences that overlap the period.</summary>
        public DataTable GetEmployeeDatePeriodAbsences(string idEmployee, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable(@"SELECT idAbsences, startDate, endDate, reason FROM Absences
                WHERE deletedAt IS NULL AND idEmployees = @Id AND startDate < @End AND endDate > @Start ORDER BY startDate",
                new { Id = IdOf(idEmployee), Start = startDate, End = endDate });

        /// <summary>The justification documents of the absence, in the columns idAbsencesJustification, idAbsences, idEmployees, justificationName, justificationBytes.</summary>
        public DataTable getJustificationNameFromDatabase(string idAbsence) =>
            repository.QueryDataTable(@"SELECT idAbsencesJustification, idAbsences, idEmployees, justificationName, justificationBytes
                FROM AbsencesJustification WHERE deletedAt IS NULL AND idAbsences = @Id", new { Id = IdOf(idAbsence) });

        public int deleteJustificationFromDatabase(string idAbsencesJustification) =>
            repository.Execute("UPDATE AbsencesJustification SET deletedAt = GETDATE() WHERE idAbsencesJustification = @Id", new { Id = IdOf(idAbsencesJustification) });

        public int DeleteApprovals(string idApprovals) =>
            repository.Execute("UPDATE Approvals SET deletedAt = GETDATE() WHERE idApprovals = @Id", new { Id = IdOf(idApprovals) });

        /// <summary>What hangs on an employee's deleted absence: its justification documents and its approval record.</summary>
        public int delEmployeeAbsences(string idEmployee, string idAbsence) =>
            repository.Execute(@"UPDATE AbsencesJustification SET deletedAt = GETDATE() WHERE deletedAt IS NULL AND idAbsences = @Id AND idEmployees = @IdEmployee;
                UPDATE Approvals SET deletedAt = GETDATE() WHERE deletedAt IS NULL AND idGeneral = @Id",
                new { Id = IdOf(idAbsence), IdEmployee = IdOf(idEmployee) });
    }
}
