/*
 * Turns employees, employee aggregates, visitors and groups into one id, code and name row shape,
 * so a single grid can list any of them. Each Map method projects its source at once into a new
 * list. Null names become empty strings. Employee and visitor numbers become text through
 * ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace time.track.logic.Dtos
{
    public sealed class GridRowDto
    {
        public Guid Id { get; set; } = Guid.Empty;
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";

        public static List<GridRowDto> MapEmployees(IEnumerable<EmployeeDto> source) =>
            source.Select(x => new GridRowDto { Id = x.IdEmployees, Code = x.Number.ToString(), Name = x.Name ?? "" }).ToList();

        public static List<GridRowDto> MapEmployeesAggregate(IEnumerable<EmployeeAggregateDto> source) =>
            source.Select(x => new GridRowDto { Id = x.IdEmployees, Code = x.Number.ToString(), Name = x.Name ?? "" }).ToList();

        public static List<GridRowDto> MapVisitors(IEnumerable<VisitorDto> source) =>
            source.Select(x => new GridRowDto { Id = x.IdVisitors, Code = x.Number.ToString(), Name = x.Name ?? "" }).ToList();

        /// <summary>
        /// Groups take their own Code instead of a number, and a null code becomes an empty string.
        /// </summary>
        public static List<GridRowDto> MapGroups(IEnumerable<GroupDto> source) =>
            source.Select(x => new GridRowDto { Id = x.IdGroups, Code = x.Code ?? "", Name = x.Name ?? "" }).ToList();
    }
}
