using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public List<MovementDto> GetAllMovementDto() => GenericRepository.GetAll<MovementDto>().ToList();
        public bool AddVacationDto(VacationDto dto) => GenericRepository.Insert(dto);

        #region Employees data assignment

        public bool AddEmployeeSkillDto(EmployeeSkillDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeProofOfLifeDto(EmployeeProofOfLifeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeeProofOfLifeDto(EmployeeProofOfLifeDto dto) => GenericRepository.Update(dto);
        public List<EmployeeProofOfLifeDto> GetAllEmployeeProofOfLifeDto() => GenericRepository.GetAll<EmployeeProofOfLifeDto>().ToList();
        public bool AddEmployeeScaleServiceDto(EmployeeScaleServiceDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeProfileDto(EmployeeProfileDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeCareerFunctionDto(EmployeeCareerFunctionDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeNotAllowVacationDto(EmployeeNotAllowVacationDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeSuperiorDto(EmployeeSuperiorDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeTaskManagementDto(EmployeeTaskManagementDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeZoneDto(EmployeeZoneDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeDocumentTypeDto(EmployeeDocumentTypeDto dto) => GenericRepository.Insert(dto);
        public bool AddEmployeeTypeExtraHourDto(EmployeeTypeExtraHourDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeeTypeExtraHourDto(EmployeeTypeExtraHourDto dto) => GenericRepository.Update(dto);
        public bool AddTrainingDto(TrainingDto dto) => GenericRepository.Insert(dto);
        public bool AddAiEmployeeParameterDto(AiEmployeeParameterDto dto) => GenericRepository.Insert(dto);
        public bool AddAiEmployeeAllowedScheduleDto(AiEmployeeAllowedScheduleDto dto) => GenericRepository.Insert(dto);

        public List<EmployeeSuperiorDto> GetEmployeeSuperiorListDto(List<Guid> idEmployees) => ByEmployees<EmployeeSuperiorDto>(idEmployees);
        public List<EmployeeTaskManagementDto> GetEmployeeTaskManagementListDto(List<Guid> idEmployees) => ByEmployees<EmployeeTaskManagementDto>(idEmployees);
        public List<EmployeeZoneDto> GetEmployeeZoneListDto(List<Guid> idEmployees) => ByEmployees<EmployeeZoneDto>(idEmployees);
        public List<EmployeeDocumentTypeDto> GetEmployeeDocumentTypeListDto(List<Guid> idEmployees) => ByEmployees<EmployeeDocumentTypeDto>(idEmployees);
        public List<EmployeeTypeExtraHourDto> GetEmployeeTypeExtraHourListDto(List<Guid> idEmployees) => ByEmployees<EmployeeTypeExtraHourDto>(idEmployees);

        private List<T> ByEmployees<T>(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<T>($"SELECT * FROM {Table<T>()} WHERE deletedAt IS NULL AND IdEmployees IN @Ids", new { Ids = idEmployees }).ToList();

        /// <summary>The rule has no key of its own: one row per rule in EmployeesAutomaticInOut.</summary>
        public bool AddEmployeeAutomaticInOutDto(EmployeeAutomaticInOutDto dto) =>
            GenericRepository.Execute(@"INSERT INTO EmployeesAutomaticInOut (IdEmployeesAutomaticInOut, IdEmployee, AccordingToSchedule, MovimentType, Time, BeginDate, EndDate, DaysToRepeat, LastRun, OnlyAddIfHaveMovements, RandomTime, AddBreakMovements, AddEntryExitMovements, CreatedAt)
                VALUES (@Id, @IdEmployee, @AccordingToSchedule, @MovimentType, @Time, @BeginDate, @EndDate, @DaysToRepeat, @LastRun, @OnlyAddIfHaveMovements, @RandomTime, @AddBreakMovements, @AddEntryExitMovements, GETDATE())",
                new { Id = Guid.NewGuid(), dto.IdEmployee, dto.AccordingToSchedule, dto.MovimentType, dto.Time, dto.BeginDate, dto.EndDate, dto.DaysToRepeat, dto.LastRun, dto.OnlyAddIfHaveMovements, dto.RandomTime, dto.AddBreakMovements, dto.AddEntryExitMovements }) > 0;

        #endregion
    }
}
