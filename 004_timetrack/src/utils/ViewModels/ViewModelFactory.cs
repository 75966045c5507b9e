using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    /// <summary>Wraps DTOs in the view models that hold them (the view model's property of the DTO's type).</summary>
    public static partial class ViewModelFactory
    {
        public static List<TViewModel> CreateMany<TDto, TViewModel>(List<TDto> dtos) where TViewModel : new()
        {
            var property = typeof(TViewModel).GetProperties().First(p => p.PropertyType == typeof(TDto) && p.CanWrite);
            return (dtos ?? new List<TDto>()).Select(dto =>
            {
                var viewModel = new TViewModel();
                property.SetValue(viewModel, dto);
                return viewModel;
            }).ToList();
        }

        public static List<MovementsViewModel> CreateMany(List<MovementDto> dtos) => CreateMany<MovementDto, MovementsViewModel>(dtos);
        public static List<ApproveEmployeesDataChangedViewModel> CreateMany(List<EmployeeDataChangedDto> dtos) => CreateMany<EmployeeDataChangedDto, ApproveEmployeesDataChangedViewModel>(dtos);
    }
}
