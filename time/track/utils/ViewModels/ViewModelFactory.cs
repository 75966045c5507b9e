/*
 * Builds lists of view models from DTO sequences by reflection: the generic CreateMany finds a
 * writable property of the DTO's type and sets it on a fresh view model for each DTO. The typed
 * overloads fix each DTO and view model pair, so callers pass only the sequence.
 */
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>Wraps DTO rows in their view models (the view model's property of the DTO's type holds the row).</summary>
    public static partial class ViewModelFactory
    {
        public static List<TViewModel> CreateMany<TDto, TViewModel>(IEnumerable<TDto> dtos) where TViewModel : new()
        {
            // Looked up once per call, not per row; First throws when TViewModel has no writable
            // property of exactly TDto's type, and if several match the pick follows GetProperties
            // order.
            var property = typeof(TViewModel).GetProperties().First(p => p.PropertyType == typeof(TDto) && p.CanWrite);
            // A null sequence yields an empty list; ToList runs the projection at once, giving one
            // new view model per DTO in source order.
            return (dtos ?? Enumerable.Empty<TDto>()).Select(dto =>
            {
                var viewModel = new TViewModel();
                property.SetValue(viewModel, dto);
                return viewModel;
            }).ToList();
        }

        public static List<MovementsViewModel> CreateMany(IEnumerable<MovementDto> dtos) => CreateMany<MovementDto, MovementsViewModel>(dtos);
        public static List<ApproveEmployeesDataChangedViewModel> CreateMany(IEnumerable<EmployeeDataChangedDto> dtos) => CreateMany<EmployeeDataChangedDto, ApproveEmployeesDataChangedViewModel>(dtos);
        public static List<AbsencesViewModel> CreateMany(IEnumerable<AbsenceWithReasonDto> dtos) => CreateMany<AbsenceWithReasonDto, AbsencesViewModel>(dtos);
        public static List<VacationViewModel> CreateMany(IEnumerable<VacationDto> dtos) => CreateMany<VacationDto, VacationViewModel>(dtos);
        public static List<VacationResumeViewModel> CreateMany(IEnumerable<VacationResumeDto> dtos) => CreateMany<VacationResumeDto, VacationResumeViewModel>(dtos);
        public static List<PackageHoursViewModel> CreateMany(IEnumerable<HourPackageResumeDto> dtos) => CreateMany<HourPackageResumeDto, PackageHoursViewModel>(dtos);
        public static List<PackageHourAvailableViewModel> CreateMany(IEnumerable<HourPackageDto> dtos) => CreateMany<HourPackageDto, PackageHourAvailableViewModel>(dtos);
    }
}
