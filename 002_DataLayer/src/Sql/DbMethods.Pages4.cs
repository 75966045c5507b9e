using System;
using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>Every exception type: idExceptionType, name.</summary>
        public DataTable GetAllExceptionType() =>
            repository.QueryDataTable("SELECT IdExceptionType AS idExceptionType, Name AS name FROM ExceptionType WHERE DeletedAt IS NULL ORDER BY Name");

        /// <summary>The employee's exceptions dated within the range (whole days), oldest first.</summary>
        public DataTable GetEmployeeExceptionFromDateInterval(string idEmployee, DateTime startDate, DateTime endDate) =>
            repository.QueryDataTable("SELECT IdException AS idException, Day AS day, Month AS month, Year AS year, Date AS date, IdEmployee AS idEmployee, IdMoviment AS idMoviment, ExceptionType AS exceptionType, Priority AS priority, Comments AS comments, Trated AS trated, Ignored AS ignored FROM Exceptions WHERE IdEmployee = @IdEmployee AND Date >= @StartDate AND Date < @EndDate AND DeletedAt IS NULL ORDER BY Date",
                new { IdEmployee = Guid.Parse(idEmployee), StartDate = startDate.Date, EndDate = endDate.Date.AddDays(1) });
    }
}
