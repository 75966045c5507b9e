using System.Data;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The departments of the name (idDepartment, code, idFather ...), the imports' way to find a department a file names.</summary>
        public DataTable GetDepartmentDataTableByName(string name) =>
            repository.QueryDataTable("SELECT * FROM Department WHERE deletedAt IS NULL AND name = @Name", new { Name = name });
    }
}
