using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils.ReportViewModel;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region News

        public NewDto GetNewDto(Guid idNews) => GenericRepository.Get<NewDto>(idNews);
        public bool AddNewDto(NewDto dto) => GenericRepository.Insert(dto);
        public bool UpdateNewDto(NewDto dto) => GenericRepository.Update(dto);
        public bool DeleteNewDto(Guid idNews) => GenericRepository.Delete<NewDto>(idNews);

        #endregion

        #region Employees

        public bool UpdateEmployeeDto(EmployeeDto dto) => GenericRepository.Update(dto);
        public bool DeleteEmployeeDto(Guid idEmployees) => GenericRepository.Delete<EmployeeDto>(idEmployees);

        public List<EmployeeDataChangedDto> GetEmployeeDataChangedListDto() => GenericRepository.GetAll<EmployeeDataChangedDto>().ToList();
        public bool UpdateEmployeeDataChangedDto(EmployeeDataChangedDto dto) => GenericRepository.Update(dto);
        public bool DeleteEmployeeDataChangedDto(Guid idEmployeesDataChanged) => GenericRepository.Delete<EmployeeDataChangedDto>(idEmployeesDataChanged);

        #endregion

        #region Material requests

        public MaterialRequestDto GetMaterialRequestDto(Guid idMaterialRequest) => GenericRepository.Get<MaterialRequestDto>(idMaterialRequest);
        public bool AddMaterialRequestDto(MaterialRequestDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMaterialRequestDto(MaterialRequestDto dto) => GenericRepository.Update(dto);
        public bool AddMaterialRequestFileDto(MaterialRequestFileDto dto) => GenericRepository.Insert(dto);
        public bool AddMaterialRequestMessageDto(MaterialRequestMessageDto dto) => GenericRepository.Insert(dto);

        /// <summary>The employees' requests created in the range; status -1 is every status.</summary>
        public List<MaterialRequestDto> GetMaterialRequestListDtoByEmployees(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate, int status)
        {
            if (idEmployeesList == null || !idEmployeesList.Any())
                return new List<MaterialRequestDto>();
            string query = $@"SELECT * FROM {Table<MaterialRequestDto>()} WHERE DeletedAt IS NULL AND IdEmployees IN @Ids
                AND CreatedAt >= @StartDate AND CreatedAt <= @EndDate AND (@Status = -1 OR Status = @Status) ORDER BY CreatedAt DESC";
            return GenericRepository.QueryCustom<MaterialRequestDto>(query, new { Ids = idEmployeesList, StartDate = startDate, EndDate = endDate, Status = status }).ToList();
        }

        public List<MaterialRequestFileDto> GetMaterialRequestFileListDtoByMaterialRequest(Guid idMaterialRequest) =>
            GenericRepository.QueryCustom<MaterialRequestFileDto>($"SELECT * FROM {Table<MaterialRequestFileDto>()} WHERE DeletedAt IS NULL AND IdMaterialRequest = @Id", new { Id = idMaterialRequest }).ToList();

        public List<MaterialRequestMessageDto> GetMaterialRequestMessageListDtoByMaterialRequest(Guid idMaterialRequest) =>
            GenericRepository.QueryCustom<MaterialRequestMessageDto>($"SELECT * FROM {Table<MaterialRequestMessageDto>()} WHERE DeletedAt IS NULL AND IdMaterialRequest = @Id ORDER BY CreatedAt", new { Id = idMaterialRequest }).ToList();

        #endregion

        #region Warnings

        public WarningDto GetWarningDto(Guid idWarnings) => GenericRepository.Get<WarningDto>(idWarnings);
        public List<WarningDto> GetAllWarningDto() => GenericRepository.GetAll<WarningDto>().ToList();
        public bool AddWarningDto(WarningDto dto) => GenericRepository.Insert(dto);
        public bool UpdateWarningDto(WarningDto dto) => GenericRepository.Update(dto);
        public bool DeleteWarningDto(Guid idWarnings) => GenericRepository.Delete<WarningDto>(idWarnings);

        /// <summary>The warnings the employee created or was sent.</summary>
        public List<WarningDto> GetWarningListDtoByEmployee(Guid idEmployees) =>
            GenericRepository.QueryCustom<WarningDto>($@"SELECT * FROM {Table<WarningDto>()} WHERE DeletedAt IS NULL AND (IdEmployees = @Id
                OR IdWarnings IN (SELECT IdWarnings FROM {Table<EmployeeWarningDto>()} WHERE DeletedAt IS NULL AND IdEmployees = @Id))", new { Id = idEmployees }).ToList();

        public List<EmployeeWarningDto> GetEmployeeWarningListDtoByWarning(Guid idWarnings) =>
            GenericRepository.QueryCustom<EmployeeWarningDto>($"SELECT * FROM {Table<EmployeeWarningDto>()} WHERE DeletedAt IS NULL AND IdWarnings = @Id", new { Id = idWarnings }).ToList();
        public bool AddEmployeeWarningDto(EmployeeWarningDto dto) => GenericRepository.Insert(dto);
        public bool DeleteEmployeeWarningDto(Guid idEmployeeWarnings) => GenericRepository.Delete<EmployeeWarningDto>(idEmployeeWarnings);

        public List<WarningDocumentDto> GetWarningDocumentListDtoByWarning(Guid idWarnings) =>
            GenericRepository.QueryCustom<WarningDocumentDto>($"SELECT * FROM {Table<WarningDocumentDto>()} WHERE DeletedAt IS NULL AND IdWarnings = @Id", new { Id = idWarnings }).ToList();
        public bool AddWarningDocumentDto(WarningDocumentDto dto) => GenericRepository.Insert(dto);
        public bool UpdateWarningDocumentDto(WarningDocumentDto dto) => GenericRepository.Update(dto);
        public bool DeleteWarningDocumentDto(Guid idWarningsDocuments) => GenericRepository.Delete<WarningDocumentDto>(idWarningsDocuments);

        public List<WarningDocumentEmployeeDto> GetWarningDocumentEmployeeListDtoByWarningDocument(Guid idWarningsDocuments) =>
            GenericRepository.QueryCustom<WarningDocumentEmployeeDto>($"SELECT * FROM {Table<WarningDocumentEmployeeDto>()} WHERE DeletedAt IS NULL AND IdWarningsDocuments = @Id", new { Id = idWarningsDocuments }).ToList();
        public bool AddWarningDocumentEmployeeDto(WarningDocumentEmployeeDto dto) => GenericRepository.Insert(dto);
        public bool DeleteWarningDocumentEmployeeDto(Guid id) => GenericRepository.Delete<WarningDocumentEmployeeDto>(id);

        #endregion

        #region Superiors

        /// <summary>The employees with their superiors (one row per superior); without superior too unless onlyWithSuperior.</summary>
        public List<EmployeesSuperiorReportViewModel> GetEmployeesSuperiorReportViewModelList(List<Guid> idEmployees, bool onlyWithSuperior) =>
            GenericRepository.QueryCustom<EmployeesSuperiorReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS Department, s.Name AS SuperiorName, es.Level
                FROM Employees e LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                LEFT JOIN EmployeesSuperiors es ON es.IdEmployees = e.IdEmployees AND es.DeletedAt IS NULL
                LEFT JOIN Employees s ON s.IdEmployees = es.IdEmployeesSuperior
                WHERE e.IdEmployees IN @Ids" + (onlyWithSuperior ? " AND s.IdEmployees IS NOT NULL" : "") + " ORDER BY e.Name, es.Level", new { Ids = idEmployees }).ToList();

        /// <summary>The subordinates of the given employees, by level.</summary>
        public List<EmployeesSubordinateReportViewModel> GetEmployeesSubordinateReportViewModelList(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<EmployeesSubordinateReportViewModel>(@"SELECT e.Number, e.Name, s.Number AS SubordinateNumber, s.Name AS SubordinateName, es.Level
                FROM EmployeesSuperiors es INNER JOIN Employees e ON e.IdEmployees = es.IdEmployeesSuperior
                INNER JOIN Employees s ON s.IdEmployees = es.IdEmployees
                WHERE es.DeletedAt IS NULL AND es.IdEmployeesSuperior IN @Ids ORDER BY e.Name, es.Level, s.Name", new { Ids = idEmployees }).ToList();

        #endregion

        /// <summary>Who read / downloaded the documents of the warnings published in the range (only the given employees when any).</summary>
        public List<WarningDocumentEmployeeReportViewModel> GetWarningsDocumentsEmployeesByWarnings(List<Guid> idWarnings, List<Guid> idEmployees, DateTime startDate, DateTime endDate) =>
            GenericRepository.QueryCustom<WarningDocumentEmployeeReportViewModel>(@"SELECT w.Title, d.DocumentName, e.Number, e.Name, de.Readed, de.DateReaded, de.Download, de.DateDownload
                FROM WarningsDocumentsEmployees de INNER JOIN WarningsDocuments d ON d.IdWarningsDocuments = de.IdWarningsDocuments
                INNER JOIN Warnings w ON w.IdWarnings = d.IdWarnings INNER JOIN Employees e ON e.IdEmployees = de.IdEmployees
                WHERE de.DeletedAt IS NULL AND d.DeletedAt IS NULL AND w.IdWarnings IN @Warnings AND w.PublishDate BETWEEN @Start AND @End"
                + (idEmployees.Count > 0 ? " AND de.IdEmployees IN @Employees" : "") + " ORDER BY w.Title, d.DocumentName, e.Name",
                new { Warnings = idWarnings, Employees = idEmployees, Start = startDate, End = endDate }).ToList();

        /// <summary>Per employee, the trainings of the year and their hours added up.</summary>
        public List<TrainingReportViewModel> GetTrainingAccumulatedByYear(List<Guid> idEmployees, int year) =>
            GenericRepository.QueryCustom<TrainingReportViewModel>(@"SELECT e.Number, e.Name, d.Name AS DepartmentName, COUNT(*) AS Trainings, SUM(COALESCE(t.NumberOfHours, 0)) AS NumberOfHours
                FROM Training t INNER JOIN Employees e ON e.IdEmployees = t.IdEmployee LEFT JOIN Department d ON d.IdDepartment = e.IdDepartment
                WHERE t.DeletedAt IS NULL AND t.IdEmployee IN @Ids AND t.DateTraining >= @Start AND t.DateTraining < @End
                GROUP BY e.Number, e.Name, d.Name ORDER BY e.Name", new { Ids = idEmployees, Start = new DateTime(year, 1, 1), End = new DateTime(year + 1, 1, 1) }).ToList();
    }
}
