using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        public bool AddVacationConfigurationDto(VacationConfigurationDto dto) => GenericRepository.Insert(dto);
        public bool UpdateVacationConfigurationDto(VacationConfigurationDto dto) => GenericRepository.Update(dto);
        public bool DeleteVacationConfigurationDto(Guid id) => GenericRepository.Delete<VacationConfigurationDto>(id);

        public List<HourPackageReasonConfigurationDto> GetAllHourPackageReasonConfigurationDto() => GenericRepository.GetAll<HourPackageReasonConfigurationDto>().ToList();
        public bool AddHourPackageReasonConfigurationDto(HourPackageReasonConfigurationDto dto) => GenericRepository.Insert(dto);
        public bool UpdateHourPackageReasonConfigurationDto(HourPackageReasonConfigurationDto dto) => GenericRepository.Update(dto);
        public bool DeleteHourPackageReasonConfigurationDto(Guid id) => GenericRepository.Delete<HourPackageReasonConfigurationDto>(id);

        public bool AddVacationEnhancementRuleDto(VacationEnhancementRuleDto dto) => GenericRepository.Insert(dto);
        public bool UpdateVacationEnhancementRuleDto(VacationEnhancementRuleDto dto) => GenericRepository.Update(dto);
        public bool DeleteVacationEnhancementRuleDto(Guid id) => GenericRepository.Delete<VacationEnhancementRuleDto>(id);

        public bool AddEmployeePictureDto(EmployeePictureDto dto) => GenericRepository.Insert(dto);
        public bool UpdateEmployeePictureDto(EmployeePictureDto dto) => GenericRepository.Update(dto);
    }
}
