/*
 * Adds the AiScheduleDto overload to the partial factory, delegating to the generic
 * reflection-based CreateMany.
 */
using System.Collections.Generic;
using time.track.logic.Dtos;

namespace time.track.utils.ViewModels
{
    public static partial class ViewModelFactory
    {
        public static List<AiScheduleListViewModel> CreateMany(IEnumerable<AiScheduleDto> dtos) => CreateMany<AiScheduleDto, AiScheduleListViewModel>(dtos);
    }
}
