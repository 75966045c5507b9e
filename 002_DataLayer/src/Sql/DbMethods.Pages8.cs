using System;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The ids of the document types the employee may see, as "'id1','id2'".</summary>
        public string GetListOfIdsEmployeesDocumentsType(string idEmployee) =>
            string.Join(",", repository.QueryCustom<Guid>($"SELECT IdDocumentsType FROM {Table<EmployeeDocumentTypeDto>()} WHERE deletedAt IS NULL AND IdEmployees = @IdEmployee",
                new { IdEmployee = Guid.Parse(idEmployee) }).Select(x => $"'{x}'"));

        /// <summary>Document types (id, name): all when ids is empty, else those of the list "'id1','id2'".</summary>
        public DataTable GetAllDocumentsType(string ids)
        {
            var list = ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Guid.Parse(x.Trim().Trim('\''))).ToList();
            return repository.QueryDataTable($"SELECT Id, Name FROM DocumentsType WHERE deletedAt IS NULL{(ids == "" ? "" : " AND Id IN @Ids")} ORDER BY Name", new { Ids = list });
        }
    }
}
