using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Auxiliary tables

        public bool AddAcademicDegreeDto(AcademicDegreeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAcademicDegreeDto(AcademicDegreeDto dto) => GenericRepository.Update(dto);
        public bool DeleteAcademicDegreeDto(Guid id) => GenericRepository.Delete<AcademicDegreeDto>(id);
        public bool AddAptitudeExamDto(AptitudeExamDto dto) => GenericRepository.Insert(dto);
        public bool UpdateAptitudeExamDto(AptitudeExamDto dto) => GenericRepository.Update(dto);
        public bool DeleteAptitudeExamDto(Guid id) => GenericRepository.Delete<AptitudeExamDto>(id);
        public bool AddCareerFunctionDto(CareerFunctionDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCareerFunctionDto(CareerFunctionDto dto) => GenericRepository.Update(dto);
        public bool DeleteCareerFunctionDto(Guid id) => GenericRepository.Delete<CareerFunctionDto>(id);
        public bool AddCityDto(CityDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCityDto(CityDto dto) => GenericRepository.Update(dto);
        public bool DeleteCityDto(Guid id) => GenericRepository.Delete<CityDto>(id);
        public bool AddContingentDto(ContingentDto dto) => GenericRepository.Insert(dto);
        public bool UpdateContingentDto(ContingentDto dto) => GenericRepository.Update(dto);
        public bool DeleteContingentDto(Guid id) => GenericRepository.Delete<ContingentDto>(id);
        public bool AddContractDto(ContractDto dto) => GenericRepository.Insert(dto);
        public bool UpdateContractDto(ContractDto dto) => GenericRepository.Update(dto);
        public bool DeleteContractDto(Guid id) => GenericRepository.Delete<ContractDto>(id);
        public bool AddCostCenterDto(CostCenterDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCostCenterDto(CostCenterDto dto) => GenericRepository.Update(dto);
        public bool DeleteCostCenterDto(Guid id) => GenericRepository.Delete<CostCenterDto>(id);
        public bool AddCountryDto(CountryDto dto) => GenericRepository.Insert(dto);
        public bool UpdateCountryDto(CountryDto dto) => GenericRepository.Update(dto);
        public bool DeleteCountryDto(Guid id) => GenericRepository.Delete<CountryDto>(id);
        public bool AddDeviceDto(DeviceDto dto) => GenericRepository.Insert(dto);
        public bool UpdateDeviceDto(DeviceDto dto) => GenericRepository.Update(dto);
        public bool AddDocumentTypeDto(DocumentTypeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateDocumentTypeDto(DocumentTypeDto dto) => GenericRepository.Update(dto);
        public bool DeleteDocumentTypeDto(Guid id) => GenericRepository.Delete<DocumentTypeDto>(id);
        public bool AddMaterialRequestOptionDto(MaterialRequestOptionDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMaterialRequestOptionDto(MaterialRequestOptionDto dto) => GenericRepository.Update(dto);
        public bool DeleteMaterialRequestOptionDto(Guid id) => GenericRepository.Delete<MaterialRequestOptionDto>(id);
        public bool AddMovimentReasonDto(MovimentReasonDto dto) => GenericRepository.Insert(dto);
        public bool UpdateMovimentReasonDto(MovimentReasonDto dto) => GenericRepository.Update(dto);
        public bool DeleteMovimentReasonDto(Guid id) => GenericRepository.Delete<MovimentReasonDto>(id);
        public bool AddNationalityDto(NationalityDto dto) => GenericRepository.Insert(dto);
        public bool UpdateNationalityDto(NationalityDto dto) => GenericRepository.Update(dto);
        public bool DeleteNationalityDto(Guid id) => GenericRepository.Delete<NationalityDto>(id);
        public bool AddOperationalRequirementDto(OperationalRequirementDto dto) => GenericRepository.Insert(dto);
        public bool UpdateOperationalRequirementDto(OperationalRequirementDto dto) => GenericRepository.Update(dto);
        public bool DeleteOperationalRequirementDto(Guid id) => GenericRepository.Delete<OperationalRequirementDto>(id);
        public bool AddSkillDto(SkillDto dto) => GenericRepository.Insert(dto);
        public bool UpdateSkillDto(SkillDto dto) => GenericRepository.Update(dto);
        public bool DeleteSkillDto(Guid id) => GenericRepository.Delete<SkillDto>(id);

        public List<AuthenticationPathDto> GetAllAuthenticationPathDto() => GenericRepository.GetAll<AuthenticationPathDto>().ToList();
        public bool DeleteAuthenticationPathDto(Guid id) => GenericRepository.Delete<AuthenticationPathDto>(id);

        #endregion

        #region Monthly plans (profiles)

        public bool AddProfileDto(ProfileDto dto) => GenericRepository.Insert(dto);
        public bool UpdateProfileDto(ProfileDto dto) => GenericRepository.Update(dto);
        public bool DeleteProfileDto(Guid id) => GenericRepository.Delete<ProfileDto>(id);
        public bool AddProfileDepartmentDto(ProfileDepartmentDto dto) => GenericRepository.Insert(dto);
        public bool DeleteProfileDepartmentDto(Guid id) => GenericRepository.Delete<ProfileDepartmentDto>(id);

        public List<ProfileDepartmentDto> GetProfileDepartmentListDtoByProfile(Guid idProfile)
        {
            string query = $@"SELECT * FROM {Table<ProfileDepartmentDto>()} WHERE DeletedAt IS NULL AND IdProfile = @IdProfile";
            return GenericRepository.QueryCustom<ProfileDepartmentDto>(query, new { IdProfile = idProfile }).ToList();
        }

        #endregion

        #region SMS sent

        public List<AlertsSMSDto> GetAllAlertsSMSDto() => GenericRepository.GetAll<AlertsSMSDto>().ToList();
        public List<ManualSmsDto> GetAllManualSmsDto() => GenericRepository.GetAll<ManualSmsDto>().ToList();

        #endregion

        #region Users' passwords

        public bool AddUserPasswordRequestChangeDto(UserPasswordRequestChangeDto dto) => GenericRepository.Insert(dto);
        public bool UpdateUserPasswordRequestChangeDto(UserPasswordRequestChangeDto dto) => GenericRepository.Update(dto);
        public UserPasswordRequestChangeDto GetUserPasswordRequestChangeDto(Guid id) => GenericRepository.Get<UserPasswordRequestChangeDto>(id);

        #endregion
    }
}
