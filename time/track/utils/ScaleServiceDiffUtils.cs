using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.utils
{
    /// <summary>
    /// Compares the schedules and rules of a service scale as stored with those edited on the page, to save only the
    /// difference: the new rows (id not stored), the stored rows whose values changed, and the stored rows no longer there.
    /// </summary>
    public static class ScaleServiceDiffUtils
    {
        public class DiffResult<T>
        {
            public List<T> ToInsert { get; } = new List<T>();
            public List<T> ToUpdate { get; } = new List<T>();
            public List<T> ToDelete { get; } = new List<T>();
        }

        public static DiffResult<ScaleServiceScheduleDto> DiffSchedules(List<ScaleServiceScheduleDto> current, List<ScaleServiceScheduleDto> edited) =>
            Diff(current, edited, x => x.IdScalesServicesSchedules,
                x => new object[] { x.IdSchedules, x.Seg, x.Ter, x.Qua, x.Qui, x.Sex, x.Sab, x.Dom, x.Fer, x.NumberOfEmpl, x.NumberOfHoursCompensation });

        public static DiffResult<ScaleServiceRuleDto> DiffRules(List<ScaleServiceRuleDto> current, List<ScaleServiceRuleDto> edited) =>
            Diff(current, edited, x => x.IdScalesServicesRules, x => new object[] { x.IdScalesRules, x.BackColor, x.TextColor, x.Restriction1, x.Restriction2 });

        static DiffResult<T> Diff<T>(List<T> current, List<T> edited, Func<T, Guid> id, Func<T, object[]> values)
        {
            var result = new DiffResult<T>();
            var stored = current.ToDictionary(id);
            foreach (var item in edited)
            {
                if (!stored.TryGetValue(id(item), out T before))
                    result.ToInsert.Add(item);
                else if (!values(before).SequenceEqual(values(item)))
                    result.ToUpdate.Add(item);
            }
            var kept = new HashSet<Guid>(edited.Select(id));
            result.ToDelete.AddRange(current.Where(x => !kept.Contains(id(x))));
            return result;
        }
    }
}
