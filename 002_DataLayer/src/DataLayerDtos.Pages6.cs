using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        // With onlyEnabled the disabled rows are left out.
        private List<T> GetAllByName<T>(bool onlyEnabled) =>
            GenericRepository.QueryCustom<T>($"SELECT * FROM {Table<T>()} WHERE deletedAt IS NULL{(onlyEnabled ? " AND Enable = 1" : "")} ORDER BY Name").ToList();

        #region Groups

        // With onlyLive the deleted groups are left out.
        public List<GroupDto> GetAllGroupDto(bool onlyLive) =>
            GenericRepository.QueryCustom<GroupDto>($"SELECT * FROM {Table<GroupDto>()}{(onlyLive ? " WHERE deletedAt IS NULL" : "")} ORDER BY Name").ToList();
        public List<GroupEmployeeDto> GetGroupEmployeeListDto(List<Guid> idEmployees) =>
            GenericRepository.QueryCustom<GroupEmployeeDto>($"SELECT * FROM {Table<GroupEmployeeDto>()} WHERE deletedAt IS NULL AND IdEmployees IN @idEmployees", new { idEmployees }).ToList();
        public bool AddGroupEmployeeDto(GroupEmployeeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateGroupEmployeeDto(GroupEmployeeDto dto) => GenericRepository.Update(dto);
        public List<GroupVisitorDto> GetGroupVisitorListDto(List<Guid> idVisitors) =>
            GenericRepository.QueryCustom<GroupVisitorDto>($"SELECT * FROM {Table<GroupVisitorDto>()} WHERE deletedAt IS NULL AND IdVisitors IN @idVisitors", new { idVisitors }).ToList();
        public bool AddGroupVisitorDto(GroupVisitorDto dto) => GenericRepository.Insert(dto);
        public bool UpdateGroupVisitorDto(GroupVisitorDto dto) => GenericRepository.Update(dto);

        #endregion

        #region Sport

        public List<SportClassDto> GetAllSportClassDto(bool onlyEnabled) => GetAllByName<SportClassDto>(onlyEnabled);
        public SportClassDto GetSportClassDto(Guid idSportClasses) => GenericRepository.Get<SportClassDto>(idSportClasses);
        public bool AddSportClassDto(SportClassDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSportClassDto(SportClassDto dto) => GenericRepository.Update(dto);
        public bool DeleteSportClassDto(Guid idSportClasses) => GenericRepository.Delete<SportClassDto>(idSportClasses);

        public List<SportTeamClassDto> GetAllSportTeamClassDto(bool onlyEnabled) => GetAllByName<SportTeamClassDto>(onlyEnabled);
        public SportTeamClassDto GetSportTeamClassDto(Guid idSportTeamClasses) => GenericRepository.Get<SportTeamClassDto>(idSportTeamClasses);
        public bool AddSportTeamClassDto(SportTeamClassDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSportTeamClassDto(SportTeamClassDto dto) => GenericRepository.Update(dto);
        public bool DeleteSportTeamClassDto(Guid idSportTeamClasses) => GenericRepository.Delete<SportTeamClassDto>(idSportTeamClasses);

        public List<SportTeamClassSportClassDto> GetSportTeamClassSportClassListDtoBySportTeamClass(Guid idSportTeamClasses) =>
            GenericRepository.QueryCustom<SportTeamClassSportClassDto>($"SELECT * FROM {Table<SportTeamClassSportClassDto>()} WHERE deletedAt IS NULL AND IdSportTeamClasses = @IdSportTeamClasses", new { IdSportTeamClasses = idSportTeamClasses }).ToList();
        public bool AddSportTeamClassSportClassDto(SportTeamClassSportClassDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSportTeamClassSportClassDto(SportTeamClassSportClassDto dto) => GenericRepository.Update(dto);
        public bool DeleteSportTeamClassSportClassDto(Guid idSportTeamClassesSportClasses) => GenericRepository.Delete<SportTeamClassSportClassDto>(idSportTeamClassesSportClasses);

        public List<AccessZoneDto> GetAllAccessZoneDto(bool onlyEnabled) => GetAllByName<AccessZoneDto>(onlyEnabled);

        public List<AccessScheduleDto> GetAllAccessScheduleDto(bool onlyEnabled) => GetAllByName<AccessScheduleDto>(onlyEnabled);
        public bool AddAccessScheduleDto(AccessScheduleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAccessScheduleDto(AccessScheduleDto dto) => GenericRepository.Update(dto);
        public bool DeleteAccessScheduleDto(Guid idAccessSchedules) => GenericRepository.Delete<AccessScheduleDto>(idAccessSchedules);

        // The access schedules are the time zones the zones and groups name (IdTimeZones).
        public List<AccessScheduleDto> GetAllTimeZoneDto(bool onlyEnabled) => GetAllAccessScheduleDto(onlyEnabled);

        public AccessZoneDto GetAccessZoneDto(Guid idAccessZones) => GenericRepository.Get<AccessZoneDto>(idAccessZones);
        public bool AddAccessZoneDto(AccessZoneDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAccessZoneDto(AccessZoneDto dto) => GenericRepository.Update(dto);
        public bool DeleteAccessZoneDto(Guid idAccessZones) => GenericRepository.Delete<AccessZoneDto>(idAccessZones);

        public List<AccessZoneDeviceDto> GetAccessZoneDeviceListDtoByAccessZone(Guid idAccessZones) =>
            GenericRepository.QueryCustom<AccessZoneDeviceDto>($"SELECT * FROM {Table<AccessZoneDeviceDto>()} WHERE deletedAt IS NULL AND IdAccessZones = @IdAccessZones", new { IdAccessZones = idAccessZones }).ToList();
        public bool AddAccessZoneDeviceDto(AccessZoneDeviceDto dto) => GenericRepository.Insert(dto);

        #endregion

        #region Visitors and device commands

        // With onlyActive the inactive visitors are left out.
        public List<VisitorDto> GetAllVisitorDto(bool onlyActive) =>
            GenericRepository.QueryCustom<VisitorDto>($"SELECT * FROM {Table<VisitorDto>()} WHERE deletedAt IS NULL{(onlyActive ? " AND Active = 1" : "")} ORDER BY Number").ToList();
        public VisitorDto GetVisitorDto(Guid idVisitors) => GenericRepository.Get<VisitorDto>(idVisitors);
        public bool UpdateVisitorDto(VisitorDto dto) => GenericRepository.Update(dto);

        public bool AddCommandsDeviceDto(CommandsDeviceDto dto) => GenericRepository.Insert(dto);

        // The visitors holding this card whose requisition is not returned yet.
        public List<ReturnCardDto> GetVisitorUnreturnedCard(string cardNumber) =>
            GenericRepository.QueryCustom<ReturnCardDto>($@"SELECT v.IdVisitors AS IdVisitor, r.IdVisitorCardRequisition, v.Number FROM {Table<VisitorDto>()} v
                JOIN {Table<VisitorCardRequisitionDto>()} r ON r.IdVisitorCardRequisition = v.IdVisitorCardRequisition
                WHERE v.DeletedAt IS NULL AND r.DeletedAt IS NULL AND r.ReturnDate IS NULL AND r.CardNumber = @CardNumber", new { CardNumber = cardNumber }).ToList();
        public VisitorCardRequisitionDto GetVisitorCardRequisitionDto(Guid idVisitorCardRequisition) => GenericRepository.Get<VisitorCardRequisitionDto>(idVisitorCardRequisition);
        public bool UpdateVisitorCardRequisitionDto(VisitorCardRequisitionDto dto) => GenericRepository.Update(dto);
        public List<VisitorInDeviceDto> GetVisitorInDeviceListDtoByVisitor(Guid idVisitors) =>
            GenericRepository.QueryCustom<VisitorInDeviceDto>($"SELECT * FROM {Table<VisitorInDeviceDto>()} WHERE deletedAt IS NULL AND IdVisitors = @IdVisitors", new { IdVisitors = idVisitors }).ToList();

        #endregion
    }
}
