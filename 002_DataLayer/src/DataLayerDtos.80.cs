using System;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>Inserts the unit; an empty id gets a new one, so the caller's object holds the stored id.</summary>
        public bool AddTaskManagementUnitDto(TaskManagementUnitDto dto) => GenericRepository.Insert(dto);
        public bool UpdateTaskManagementUnitDto(TaskManagementUnitDto dto) => GenericRepository.Update(dto);
        public bool DeleteTaskManagementUnitDto(Guid id) => GenericRepository.Delete<TaskManagementUnitDto>(id);
    }
}
